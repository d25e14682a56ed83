/// <summary>
/// Stands in for the platform SDK's AES helper of the CDN config and log lines. No key ships with
/// the project, so it ciphers nothing: text passes through as it came.
/// </summary>
public static class GAES
{
    public static string Encrypt(string text, string key, string iv, string mode)
    {
        return text;
    }

    public static string Decrypt(string text, string key)
    {
        return text;
    }
}
