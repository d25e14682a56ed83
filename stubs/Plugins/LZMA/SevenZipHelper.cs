// Stand-in for the LZMA SDK helper SevenZipHelper: .lzma streams (5 property bytes, 8-byte size, data) coded by SharpCompress.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public static class SevenZipHelper
    {
        // Fills outputBytes (grown when too small) and reports the compressed length.
        public static void Compress(byte[] inputBytes, int inputLength, ref byte[] outputBytes, out int outputLength)
        {
            byte[] packed = Compress(inputBytes, inputLength);
            if (outputBytes == null || outputBytes.Length < packed.Length)
                outputBytes = new byte[packed.Length];
            Buffer.BlockCopy(packed, 0, outputBytes, 0, packed.Length);
            outputLength = packed.Length;
        }

        private static byte[] Compress(byte[] inputBytes, int inputLength)
        {
            MemoryStream body = new MemoryStream();
            byte[] properties;
            using (LzmaStream encoder = new LzmaStream(new LzmaEncoderProperties(), false, body))
            {
                encoder.Write(inputBytes, 0, inputLength);
                properties = encoder.Properties;
            }
            MemoryStream output = new MemoryStream();
            output.Write(properties, 0, properties.Length);
            output.Write(BitConverter.GetBytes((long)inputLength), 0, 8);
            output.Write(body.ToArray(), 0, (int)body.Length);
            return output.ToArray();
        }

        public static byte[] Decompress(byte[] inputBytes)
        {
            MemoryStream input = new MemoryStream(inputBytes);
            MemoryStream output = new MemoryStream();
            Decompress(input, output);
            return output.ToArray();
        }

        public static void DecompressFile(string inFile, string outFile)
        {
            using (FileStream input = File.OpenRead(inFile))
            using (FileStream output = File.Create(outFile))
            {
                Decompress(input, output);
            }
        }

        private static void Decompress(Stream input, Stream output)
        {
            byte[] properties = new byte[5];
            byte[] size = new byte[8];
            input.ReadExactly(properties, 0, 5);
            input.ReadExactly(size, 0, 8);
            long outSize = BitConverter.ToInt64(size, 0);
            using (LzmaStream decoder = new LzmaStream(properties, input, input.Length - input.Position, outSize))
            {
                decoder.CopyTo(output);
            }
        }
    }
}
