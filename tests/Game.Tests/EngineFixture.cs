/*
 * Base class for tests that use Engine. xUnit builds a new test-class instance for every test and
 * disposes it afterwards, so resetting in both the constructor and Dispose gives each test, and
 * the one after it, a clean engine. It also provides helpers that build Touch values and small
 * single-colour PNG files in memory.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The engine stand-in is one static world: tests run one after another, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest() { Engine.Reset(); }
        public void Dispose() { Engine.Reset(); }

        /// <summary>
        /// Builds a touch for finger 0 by default, with no movement delta unless dx and dy are
        /// given.
        /// </summary>
        protected static Touch T(TouchPhase phase, float x, float y, int finger = 0, float dx = 0, float dy = 0) =>
            new Touch { fingerId = finger, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };

        // A PNG of one colour (transparent black by default).
        protected static byte[] Png(int w, int h, byte r = 0, byte g = 0, byte b = 0, byte a = 0)
        {
            using var ms = new MemoryStream();
            // Writes one PNG chunk: the big-endian data length, the type, the data, then a CRC-32
            // over type plus data, also big-endian.
            void Chunk(string type, byte[] data)
            {
                byte[] t = Encoding.ASCII.GetBytes(type);
                ms.Write(BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(data.Length)));
                ms.Write(t);
                ms.Write(data);
                ms.Write(BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(Crc(t.Concat(data).ToArray()))));
            }
            // Writes the fixed PNG signature first; every chunk follows it.
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(ihdr, w);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), h);
            // Sets bit depth 8 and colour type 6 (RGBA), so each pixel below takes four bytes.
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk("IHDR", ihdr);
            // Each row starts with a filter byte left at zero, followed by w pixels of four bytes
            // each; the rows are then zlib-compressed into one IDAT chunk.
            var raw = new byte[h * (w * 4 + 1)];
            byte[] pixel = { r, g, b, a };
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++) pixel.CopyTo(raw, y * (w * 4 + 1) + 1 + x * 4);
            using (var z = new MemoryStream())
            {
                using (var d = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) d.Write(raw);
                Chunk("IDAT", z.ToArray());
            }
            Chunk("IEND", new byte[0]);
            return ms.ToArray();
        }

        /// <summary>
        /// Standard bitwise CRC-32 using the reflected polynomial, which PNG chunks require.
        /// </summary>
        static uint Crc(byte[] data)
        {
            uint c = 0xffffffff;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }
    }
}
