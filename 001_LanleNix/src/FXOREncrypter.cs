/*
 * Encodes bytes with a repeating-key XOR: byte i is XORed with the low byte of key character i mod
 * the key length. Applying the same operation twice gives back the input, so Decrypt simply calls
 * Encrypt; the string helpers add UTF-8 conversion.
 */
using System.Text;

public class FXOREncrypter
{
    static string key = "XOR_KEY_PLACEHOLDER";

    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="source">原始数据byte流</param>
    public static byte[] Encrypt(byte[] source)
    {
        // An empty source gives an empty result.
        byte[] result = new byte[source.Length];
        for(int i= 0; i < source.Length; i ++)
        {
            result[i] = (byte)(source[i] ^ (byte)key[i % key.Length]);
        }
        return result;
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="source">加密后的数据byte流</param>
    public static byte[] Decrypt(byte[] source)
    {
        return Encrypt(source);
    }

    /// <summary>
    /// 加密时同时将字符串转化为byte流返回
    /// </summary>
    public static byte[] EncryptToBytes(string source)
    {
        return Encrypt(Encoding.UTF8.GetBytes(source));
    }

    /// <summary>
    /// 解密时，直接返回字符串
    /// </summary>
    public static string DecryptToString(byte[] source)
    {
        return Encoding.UTF8.GetString(Decrypt(source));
    }
}
