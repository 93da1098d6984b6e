// Part of the imaging SDK replacement (see AtalaImage.cs): CCITT fax coding of bilevel TIFF
// strips: modified Huffman (TIFF compression 2), Group 3 one-dimensional (3), Group 4 (4).
using System.IO;

namespace Atalasoft.Imaging.Codec
{
    internal static class Fax
    {
        private static readonly string[] WhiteTerm =
        {
            "00110101", "000111", "0111", "1000", "1011", "1100", "1110", "1111", "10011", "10100",
            "00111", "01000", "001000", "000011", "110100", "110101", "101010", "101011", "0100111", "0001100",
            "0001000", "0010111", "0000011", "0000100", "0101000", "0101011", "0010011", "0100100", "0011000", "00000010",
            "00000011", "00011010", "00011011", "00010010", "00010011", "00010100", "00010101", "00010110", "00010111", "00101000",
            "00101001", "00101010", "00101011", "00101100", "00101101", "00000100", "00000101", "00001010", "00001011", "01010010",
            "01010011", "01010100", "01010101", "00100100", "00100101", "01011000", "01011001", "01011010", "01011011", "01001010",
            "01001011", "00110010", "00110011", "00110100"
        };

        private static readonly string[] BlackTerm =
        {
            "0000110111", "010", "11", "10", "011", "0011", "0010", "00011", "000101", "000100",
            "0000100", "0000101", "0000111", "00000100", "00000111", "000011000", "0000010111", "0000011000", "0000001000", "00001100111",
            "00001101000", "00001101100", "00000110111", "00000101000", "00000010111", "00000011000", "000011001010", "000011001011", "000011001100", "000011001101",
            "000001101000", "000001101001", "000001101010", "000001101011", "000011010010", "000011010011", "000011010100", "000011010101", "000011010110", "000011010111",
            "000001101100", "000001101101", "000011011010", "000011011011", "000001010100", "000001010101", "000001010110", "000001010111", "000001100100", "000001100101",
            "000001010010", "000001010011", "000000100100", "000000110111", "000000111000", "000000100111", "000000101000", "000001011000", "000001011001", "000000101011",
            "000000101100", "000001011010", "000001100110", "000001100111"
        };

        // runs of 64, 128, ... 1728
        private static readonly string[] WhiteMakeup =
        {
            "11011", "10010", "010111", "0110111", "00110110", "00110111", "01100100", "01100101", "01101000", "01100111",
            "011001100", "011001101", "011010010", "011010011", "011010100", "011010101", "011010110", "011010111", "011011000", "011011001",
            "011011010", "011011011", "010011000", "010011001", "010011010", "011000", "010011011"
        };

        private static readonly string[] BlackMakeup =
        {
            "0000001111", "000011001000", "000011001001", "000001011011", "000000110011", "000000110100", "000000110101", "0000001101100", "0000001101101", "0000001001010",
            "0000001001011", "0000001001100", "0000001001101", "0000001110010", "0000001110011", "0000001110100", "0000001110101", "0000001110110", "0000001110111", "0000001010010",
            "0000001010011", "0000001010100", "0000001010101", "0000001011010", "0000001011011", "0000001100100", "0000001100101"
        };

        // runs of 1792, 1856, ... 2560, for both colours
        private static readonly string[] ExtendedMakeup =
        {
            "00000001000", "00000001100", "00000001101", "000000010010", "000000010011", "000000010100", "000000010101",
            "000000010110", "000000010111", "000000011100", "000000011101", "000000011110", "000000011111"
        };

        // vertical modes for a1 - b1 = -3 .. 3
        private static readonly string[] Vertical = { "0000010", "000010", "010", "1", "011", "000011", "0000011" };

        private class Bits
        {
            internal readonly MemoryStream Out = new MemoryStream();
            private int acc, count;

            internal void Put(string code)
            {
                foreach (char c in code)
                {
                    acc = acc << 1 | (c - '0');
                    if (++count == 8) { Out.WriteByte((byte)acc); acc = count = 0; }
                }
            }

            internal void Align()
            {
                while (count != 0) Put("0");
            }
        }

        private static void Span(Bits bits, int run, bool black)
        {
            while (run >= 2624)
            {
                bits.Put(ExtendedMakeup[12]);
                run -= 2560;
            }
            if (run >= 1792) bits.Put(ExtendedMakeup[run / 64 - 28]);
            else if (run >= 64) bits.Put((black ? BlackMakeup : WhiteMakeup)[run / 64 - 1]);
            bits.Put((black ? BlackTerm : WhiteTerm)[run % 64]);
        }

        // The first position at or after x whose colour is not c.
        private static int Next(bool[] line, int x, bool c)
        {
            while (x < line.Length && line[x] == c) x++;
            return x;
        }

        // rows: packed, most significant bit first, 1 = black.
        internal static byte[] Encode(byte[] rows, int w, int h, int stride, int scheme)
        {
            Bits bits = new Bits();
            bool[] reference = new bool[w], line = new bool[w];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                    line[x] = (rows[y * stride + x / 8] & (0x80 >> (x % 8))) != 0;
                if (scheme == 3) bits.Put("000000000001");
                if (scheme == 4) Row2D(bits, line, reference);
                else
                {
                    int x = 0;
                    bool black = false;
                    while (true)
                    {
                        int end = Next(line, x, black);
                        Span(bits, end - x, black);
                        x = end;
                        if (x >= w) break;
                        black = !black;
                    }
                    if (scheme == 2) bits.Align();
                }
                bool[] t = reference; reference = line; line = t;
            }
            if (scheme == 4) bits.Put("000000000001000000000001");
            bits.Align();
            return bits.Out.ToArray();
        }

        private static void Row2D(Bits bits, bool[] line, bool[] reference)
        {
            int w = line.Length;
            int a0 = 0;
            int a1 = w > 0 && line[0] ? 0 : Next(line, 0, false);
            int b1 = w > 0 && reference[0] ? 0 : Next(reference, 0, false);
            while (true)
            {
                int b2 = b1 < w ? Next(reference, b1, reference[b1]) : w;
                if (b2 >= a1)
                {
                    int d = a1 - b1;
                    if (d < -3 || d > 3)
                    {
                        int a2 = a1 < w ? Next(line, a1, line[a1]) : w;
                        bits.Put("001");
                        bool black = a0 + a1 != 0 && line[a0];
                        Span(bits, a1 - a0, black);
                        Span(bits, a2 - a1, !black);
                        a0 = a2;
                    }
                    else
                    {
                        bits.Put(Vertical[d + 3]);
                        a0 = a1;
                    }
                }
                else
                {
                    bits.Put("0001");
                    a0 = b2;
                }
                if (a0 >= w) break;
                bool c = line[a0];
                a1 = Next(line, a0, c);
                b1 = Next(reference, a0, !c);
                b1 = Next(reference, b1, c);
            }
        }
    }
}
