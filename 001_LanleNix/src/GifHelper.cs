/*
 * Decodes GIF data by hand. GifToTexture reads the header and any global palette, then walks the
 * blocks: a graphic control extension sets the transparent index for the next image, and each
 * image descriptor is gathered by ReadSubBlocks, expanded by DecodeLzw, put in row order by
 * RowOrder and painted onto one shared canvas. The transparent index is cleared after every image,
 * so it covers one frame only. When the frame count reaches frameIndex, the canvas is flipped into
 * a bottom-up RGBA32 texture.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Turns one frame of a GIF (87a or 89a) into a texture the size of the GIF's logical screen.
/// Frames are drawn in order onto one canvas, as a viewer would show them, so frame n includes
/// what earlier frames left; a frame's transparent pixels keep what was under them.
/// Returns null when the stream is not a GIF, is cut short, or has fewer frames than asked for.
/// </summary>
public static class GifHelper
{
    public static Texture2D GifToTexture(Stream stream, int frameIndex = 0)
    {
        if (stream == null || frameIndex < 0)
        {
            return null;
        }
        try
        {
            BinaryReader reader = new BinaryReader(stream);
            string signature = new string(reader.ReadChars(6));
            if (signature != "GIF87a" && signature != "GIF89a")
            {
                return null;
            }
            int width = reader.ReadUInt16();
            int height = reader.ReadUInt16();
            byte packed = reader.ReadByte();
            reader.ReadByte(); // background colour index
            reader.ReadByte(); // pixel aspect ratio
            Color32[] globalTable = null;
            if ((packed & 0x80) != 0)
            {
                // The low three bits n give 2 << n entries (n = 7 gives 256 RGB triples), each
                // with alpha 255.
                globalTable = ReadColorTable(reader, 2 << (packed & 7));
            }
            if (width <= 0 || height <= 0)
            {
                return null;
            }

            // Starts all zero and is kept across frames, so later frames build on earlier ones.
            Color32[] canvas = new Color32[width * height];
            int transparentIndex = -1;
            int frame = 0;
            while (true)
            {
                int block = stream.ReadByte();
                if (block < 0 || block == 0x3B)
                {
                    return null; // trailer before the frame asked for
                }
                if (block == 0x21)
                {
                    // Only label 0xF9 is parsed; every other extension is skipped whole.
                    int label = reader.ReadByte();
                    if (label == 0xF9)
                    {
                        reader.ReadByte(); // block size, 4
                        byte flags = reader.ReadByte();
                        reader.ReadUInt16(); // delay
                        int index = reader.ReadByte();
                        // Bit 0 of the flags says whether the index byte names a transparent
                        // colour.
                        transparentIndex = (flags & 1) != 0 ? index : -1;
                    }
                    // Consumes the terminator after the four fields, or all data of other
                    // extensions.
                    SkipSubBlocks(reader);
                    continue;
                }
                if (block != 0x2C)
                {
                    return null;
                }

                int left = reader.ReadUInt16();
                int top = reader.ReadUInt16();
                int frameWidth = reader.ReadUInt16();
                int frameHeight = reader.ReadUInt16();
                byte imagePacked = reader.ReadByte();
                Color32[] table = globalTable;
                if ((imagePacked & 0x80) != 0)
                {
                    table = ReadColorTable(reader, 2 << (imagePacked & 7));
                }
                bool interlaced = (imagePacked & 0x40) != 0;
                int minCodeSize = reader.ReadByte();
                byte[] data = ReadSubBlocks(reader);
                // Always yields frameWidth * frameHeight indices, padded with 0 if data runs
                // short.
                byte[] indices = DecodeLzw(data, minCodeSize, frameWidth * frameHeight);
                // Checked only after the data is read, so the stream is consumed either way.
                if (table == null)
                {
                    return null;
                }

                int[] rows = RowOrder(frameHeight, interlaced);
                for (int i = 0; i < frameHeight; i++)
                {
                    int y = top + rows[i];
                    if (y >= height)
                    {
                        continue;
                    }
                    for (int x = 0; x < frameWidth; x++)
                    {
                        int cx = left + x;
                        if (cx >= width)
                        {
                            continue;
                        }
                        int index = indices[i * frameWidth + x];
                        // Transparent indices keep what earlier frames left; indices past a short
                        // palette are also skipped.
                        if (index == transparentIndex || index >= table.Length)
                        {
                            continue;
                        }
                        canvas[y * width + cx] = table[index];
                    }
                }

                // Frames before the one asked for are still composited, so frame 5 decodes frames
                // 0 to 5.
                if (frame == frameIndex)
                {
                    // Unity's rows run bottom up.
                    Color32[] pixels = new Color32[width * height];
                    for (int y = 0; y < height; y++)
                    {
                        // Canvas row 0 is the GIF's top row; with height 10 it lands in texture
                        // row 9.
                        Array.Copy(canvas, y * width, pixels, (height - 1 - y) * width, width);
                    }
                    Texture2D texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
                    texture.SetPixels32(pixels);
                    texture.Apply();
                    return texture;
                }
                frame++;
                transparentIndex = -1;
            }
        }
        catch (EndOfStreamException)
        {
            return null;
        }
    }

    private static Color32[] ReadColorTable(BinaryReader reader, int count)
    {
        Color32[] table = new Color32[count];
        for (int i = 0; i < count; i++)
        {
            byte r = reader.ReadByte();
            byte g = reader.ReadByte();
            byte b = reader.ReadByte();
            table[i] = new Color32(r, g, b, 255);
        }
        return table;
    }

    private static void SkipSubBlocks(BinaryReader reader)
    {
        int size;
        while ((size = reader.ReadByte()) != 0)
        {
            reader.ReadBytes(size);
        }
    }

    private static byte[] ReadSubBlocks(BinaryReader reader)
    {
        MemoryStream data = new MemoryStream();
        int size;
        while ((size = reader.ReadByte()) != 0)
        {
            byte[] chunk = reader.ReadBytes(size);
            // ReadBytes returns fewer bytes at end of stream, so this turns the short read into
            // the exception GifToTexture catches.
            if (chunk.Length < size)
            {
                throw new EndOfStreamException();
            }
            data.Write(chunk, 0, chunk.Length);
        }
        return data.ToArray();
    }

    /// <summary>
    /// The source row of each output row: in order, or in the four interlace passes.
    /// </summary>
    private static int[] RowOrder(int height, bool interlaced)
    {
        int[] rows = new int[height];
        if (!interlaced)
        {
            for (int i = 0; i < height; i++)
            {
                rows[i] = i;
            }
            return rows;
        }
        int n = 0;
        // For height 8 the passes give rows 0, then 4, then 2 and 6, then 1, 3, 5 and 7.
        int[] starts = { 0, 4, 2, 1 };
        int[] steps = { 8, 8, 4, 2 };
        for (int pass = 0; pass < 4; pass++)
        {
            for (int y = starts[pass]; y < height; y += steps[pass])
            {
                rows[n++] = y;
            }
        }
        return rows;
    }

    /// <summary>
    /// Variable-width LZW as GIF uses it, least significant bit first; a short stream leaves the
    /// rest of the pixels at index 0.
    /// </summary>
    private static byte[] DecodeLzw(byte[] data, int minCodeSize, int pixelCount)
    {
        byte[] output = new byte[pixelCount];
        // A size of 12 would put the clear code past the 4096-entry tables; such frames stay index
        // 0.
        if (minCodeSize < 1 || minCodeSize > 11)
        {
            return output;
        }
        // For minCodeSize 8, clear is 256, end 257, the first free code 258, and codes start 9
        // bits wide.
        int clear = 1 << minCodeSize;
        int end = clear + 1;
        int[] prefix = new int[4096];
        byte[] suffix = new byte[4096];
        byte[] stack = new byte[4097];
        for (int i = 0; i < clear; i++)
        {
            prefix[i] = -1;
            suffix[i] = (byte)i;
        }
        int codeSize = minCodeSize + 1;
        int next = clear + 2;
        int previous = -1;
        byte first = 0;
        int bits = 0;
        int bitCount = 0;
        int position = 0;
        int outIndex = 0;
        while (outIndex < pixelCount)
        {
            while (bitCount < codeSize)
            {
                if (position >= data.Length)
                {
                    return output;
                }
                // New bytes go above the bits already held, so codes come out least significant
                // bit first.
                bits |= data[position++] << bitCount;
                bitCount += 8;
            }
            int code = bits & ((1 << codeSize) - 1);
            bits >>= codeSize;
            bitCount -= codeSize;

            if (code == clear)
            {
                codeSize = minCodeSize + 1;
                next = clear + 2;
                previous = -1;
                continue;
            }
            if (code == end)
            {
                break;
            }
            // The first code after a clear must be a literal and adds no entry.
            if (previous == -1)
            {
                if (code >= clear)
                {
                    break;
                }
                output[outIndex++] = suffix[code];
                previous = code;
                first = suffix[code];
                continue;
            }

            int current = code;
            int top = 0;
            // A code not yet defined stands for the previous string plus its own first byte,
            // pushed first so it comes out last.
            if (code >= next)
            {
                stack[top++] = first;
                current = previous;
            }
            while (current >= clear)
            {
                stack[top++] = suffix[current];
                current = prefix[current];
            }
            // The chain's root literal is the string's first byte and the suffix of the new entry.
            first = suffix[current];
            stack[top++] = first;
            while (top > 0 && outIndex < pixelCount)
            {
                output[outIndex++] = stack[--top];
            }
            // Each new entry is the previous string plus this string's first byte; at 4096 codes
            // the table stops growing until a clear.
            if (next < 4096)
            {
                prefix[next] = previous;
                suffix[next] = first;
                next++;
                // Width grows when next reaches a power of two, such as 9 to 10 bits at 512, up to
                // 12.
                if (next == (1 << codeSize) && codeSize < 12)
                {
                    codeSize++;
                }
            }
            previous = code;
        }
        return output;
    }
}
