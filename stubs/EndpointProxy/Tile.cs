// Stand-in for the real internet endpoints used in runs and tests: generated map tiles.
//
// Tile.Png(z, x, y) draws a 256x256 RGB PNG: a pale background whose hue comes from x, y and z
// (neighbours differ), a 2-pixel dark grey border, and "z/x/y" written in a small block font at the
// top left, so a map screenshot shows which tile is where. Encoded here (zlib via ZLibStream,
// CRC32 table below); no image package.
using System.IO.Compression;
using System.Text;

static class Tile
{
    const int Size = 256;

    public static byte[] Png(int z, int x, int y)
    {
        var px = new byte[Size * Size * 3];
        double hue = ((x * 47 + y * 89 + z * 131) % 360 + 360) % 360;
        var (br, bg, bb) = Hsl(hue, 0.45, (x + y) % 2 == 0 ? 0.86 : 0.80);
        for (int i = 0; i < Size * Size; i++) { px[i * 3] = br; px[i * 3 + 1] = bg; px[i * 3 + 2] = bb; }
        void Put(int cx, int cy, byte v) { if (cx is >= 0 and < Size && cy is >= 0 and < Size) { int o = (cy * Size + cx) * 3; px[o] = px[o + 1] = px[o + 2] = v; } }
        for (int i = 0; i < Size; i++)
            for (int t = 0; t < 2; t++) { Put(i, t, 60); Put(i, Size - 1 - t, 60); Put(t, i, 60); Put(Size - 1 - t, i, 60); }
        int pen = 8;
        foreach (var ch in $"{z}/{x}/{y}")
        {
            var glyph = Glyph(ch);
            for (int row = 0; row < 5; row++)
                for (int col = 0; col < 3; col++)
                    if (glyph[row * 3 + col] == '#')
                        for (int dy = 0; dy < 3; dy++) for (int dx = 0; dx < 3; dx++) Put(pen + col * 3 + dx, 8 + row * 3 + dy, 30);
            pen += 12;
        }
        return Encode(px);
    }

    static string Glyph(char c) => c switch
    {
        '0' => "####.##.##.####", '1' => ".#.##..#..#.###", '2' => "###..#####..###", '3' => "###..####..####",
        '4' => "#.##.####..#..#", '5' => "####..###..####", '6' => "####..####.####", '7' => "###..#..#..#..#",
        '8' => "####.#####.####", '9' => "####.####..####", '/' => "..#..#.#..#.#..", '-' => "......###......",
        _ => "...............",
    };

    static (byte, byte, byte) Hsl(double h, double s, double l)
    {
        double c = (1 - Math.Abs(2 * l - 1)) * s, hp = h / 60, x = c * (1 - Math.Abs(hp % 2 - 1)), m = l - c / 2;
        var (r, g, b) = hp switch { < 1 => (c, x, 0.0), < 2 => (x, c, 0.0), < 3 => (0.0, c, x), < 4 => (0.0, x, c), < 5 => (x, 0.0, c), _ => (c, 0.0, x) };
        return ((byte)((r + m) * 255), (byte)((g + m) * 255), (byte)((b + m) * 255));
    }

    // PNG: signature, IHDR (8-bit RGB), one IDAT (filter byte 0 per row), IEND.
    static byte[] Encode(byte[] rgb)
    {
        var raw = new MemoryStream();
        using (var zs = new ZLibStream(raw, CompressionLevel.Optimal, true))
            for (int row = 0; row < Size; row++) { zs.WriteByte(0); zs.Write(rgb, row * Size * 3, Size * 3); }
        var png = new MemoryStream();
        png.Write([0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A]);
        var ihdr = new byte[13];
        BE(ihdr, 0, Size); BE(ihdr, 4, Size);
        ihdr[8] = 8; ihdr[9] = 2; // bit depth 8, colour type RGB; compression, filter, interlace 0
        Chunk(png, "IHDR", ihdr);
        Chunk(png, "IDAT", raw.ToArray());
        Chunk(png, "IEND", []);
        return png.ToArray();
    }

    static void BE(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var head = new byte[8];
        BE(head, 0, (uint)data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
        s.Write(head);
        s.Write(data);
        var crc = new byte[4];
        BE(crc, 0, Crc32(head.AsSpan(4), data));
        s.Write(crc);
    }

    static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(n =>
    {
        uint c = (uint)n;
        for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
        return c;
    }).ToArray();

    static uint Crc32(ReadOnlySpan<byte> a, ReadOnlySpan<byte> b)
    {
        uint c = 0xFFFFFFFFu;
        foreach (var x in a) c = CrcTable[(c ^ x) & 0xFF] ^ (c >> 8);
        foreach (var x in b) c = CrcTable[(c ^ x) & 0xFF] ^ (c >> 8);
        return c ^ 0xFFFFFFFFu;
    }
}
