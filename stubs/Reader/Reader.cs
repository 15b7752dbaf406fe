// Stand-in for the RFID reader, a device that is not on this machine. It reads the program's
// frames on standard input and answers on standard output (socat links both to a
// pseudo-terminal). Each frame is 01, a count N, N bytes and the BCC, the XOR of the count and
// the N bytes; a frame whose count or BCC is wrong gets no answer. A reply has the same shape:
// 01, count, status, lock flag, data, BCC, and a count of 02 says that no transponder answered.
// The arguments say what is in the field, in order: none, ro, rw, otp, ti, mpt, palfi[-level]
// or hdx<type>[-<configuration>] (type 01, 02, 03, 05 or 06, configuration byte in hex, 0B by
// default). Their memory is kept while the stand-in runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

class Transponder
{
    public string Kind;
    public byte[] Uid;
    public byte[][] Pages;          // MPT pages 1-17 and R/O, R/W, OTP, TI memory as page 0
    public bool[] Locked;
    public byte[] Memory;           // HDX+: 16 blocks of 4 bytes
    public int Frequency = 134200;
    public byte Battery = 3;

    // HDX+: block 03 holds the configuration byte, the type code and the 2 extension bytes.
    public bool HdxLocked { get { return Memory[13] == 0x02 || (Memory[12] & 3) == 0; } }
    public bool BlockLocked(int block) { return HdxLocked && (block == 3 || block >= 14); }
}

static class Reader
{
    static readonly List<Transponder> Field = new List<Transponder>();
    static Stream output;

    static void Main(string[] args)
    {
        int hdx = 0;
        foreach (string arg in args)
        {
            string[] parts = arg.ToLowerInvariant().Split('-');
            Transponder t = new Transponder { Kind = parts[0] };
            if (t.Kind == "none") continue;
            if (t.Kind.StartsWith("hdx"))
            {
                hdx++;
                t.Uid = new byte[] { 0xE0, 0x07, 0x00, 0x00, 0x00, (byte)hdx };
                t.Memory = new byte[64];
                for (int i = 0; i < 56; i++) t.Memory[i] = (byte)(i / 4);
                t.Memory[12] = parts.Length > 1 ? Convert.ToByte(parts[1], 16) : (byte)0x0B;
                t.Memory[13] = Convert.ToByte(t.Kind.Substring(3), 16);
                t.Memory[14] = 0x12;
                t.Memory[15] = (byte)hdx;
                t.Memory[59] = (byte)hdx;   // the ID's last byte, in block 0E
                t.Kind = "hdx";
            }
            else if (t.Kind == "palfi")
            {
                t.Pages = Enumerable.Range(0, 9).Select(p => new byte[6]).ToArray();
                t.Locked = new bool[9];
                t.Locked[3] = true;
                if (parts.Length > 1) t.Battery = Convert.ToByte(parts[1], 16);
            }
            else
            {
                t.Pages = Enumerable.Range(0, 18).Select(p => new byte[] { 0, 0, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, (byte)p }).ToArray();
                foreach (byte[] page in t.Pages) SetCrc(page);
                t.Locked = new bool[18];
            }
            Field.Add(t);
        }

        Stream input = Console.OpenStandardInput();
        output = Console.OpenStandardOutput();
        while (true)
        {
            int start = input.ReadByte();
            if (start < 0) return;
            if (start != 0x01) continue;
            int count = input.ReadByte();
            if (count < 0) return;
            byte[] rest = new byte[count + 1];
            for (int read = 0; read < rest.Length; )
            {
                int n = input.Read(rest, read, rest.Length - read);
                if (n <= 0) return;
                read += n;
            }
            byte bcc = (byte)count;
            for (int i = 0; i < count; i++) bcc ^= rest[i];
            if (bcc != rest[count]) continue;
            Answer(rest.Take(count).ToArray());
        }
    }

    static byte[] Frame(byte status, byte lockFlag, params byte[] data)
    {
        byte[] frame = new byte[data.Length + 5];
        frame[0] = 0x01;
        frame[1] = (byte)(data.Length + 2);
        frame[2] = status;
        frame[3] = lockFlag;
        data.CopyTo(frame, 4);
        for (int i = 1; i < frame.Length - 1; i++) frame[frame.Length - 1] ^= frame[i];
        return frame;
    }

    static void Reply(byte status, byte lockFlag, params byte[] data) { Write(Frame(status, lockFlag, data)); }

    static void Write(byte[] bytes)
    {
        output.Write(bytes, 0, bytes.Length);
        output.Flush();
    }

    static void NoAnswer() { Reply(0x00, 0x00); }

    static Transponder First(params string[] kinds) { return Field.FirstOrDefault(t => kinds.Contains(t.Kind)); }

    static bool Is(byte[] cmd, params byte[] prefix)
    {
        return cmd.Length >= prefix.Length && prefix.SequenceEqual(cmd.Take(prefix.Length));
    }

    static void Answer(byte[] cmd)
    {
        if (Is(cmd, 0x83, 0x01)) Reply(0x00, 0x00, 0x01, 0x00);               // reader version
        else if (Is(cmd, 0x83, 0x23)) Reply(0x00, 0x00, 0x00);                 // TI write mode
        else if (Is(cmd, 0x88, 0x80)) Detect();
        else if (Is(cmd, 0x80, 0x00, 0x00) || Is(cmd, 0x80, 0x01, 0x00)) ReadSingle();
        else if (Is(cmd, 0x80, 0x01)) ProgramSingle(cmd);
        else if (Is(cmd, 0x80, 0x02)) Mpt(cmd);
        else if (Is(cmd, 0x80, 0x03)) Hdx(cmd);
        else if (Is(cmd, 0x80, 0x07)) Palfi(cmd);
        else NoAnswer();
    }

    static void Detect()
    {
        Transponder t = Field.FirstOrDefault(f => f.Kind != "palfi");
        if (t == null) { NoAnswer(); return; }
        byte header = 0x7E, trailer = 0x7E;
        byte[] ten = new byte[10];
        if (t.Kind == "rw" || t.Kind == "ti") header = trailer = 0xFE;
        else if (t.Kind == "otp") header = trailer = 0xEE;
        else if (t.Kind == "mpt") trailer = 0x00;
        if (t.Pages != null)
        {
            // Data first, then the 2 CRC bytes.
            Array.Copy(t.Pages[t.Kind == "mpt" ? 1 : 0], 2, ten, 0, 8);
            Array.Copy(t.Pages[t.Kind == "mpt" ? 1 : 0], 0, ten, 8, 2);
        }
        else Array.Copy(t.Memory, 56, ten, 0, 8);
        Reply(0x00, 0x00, new[] { header }.Concat(ten).Concat(new[] { trailer }).ToArray());
    }

    // R/O, R/W, OTP and TI: 2 CRC bytes, then 8 data bytes (TI: its 10 bytes in order).
    static void ReadSingle()
    {
        Transponder t = First("ro", "rw", "otp", "ti");
        if (t == null) NoAnswer();
        else Reply(0x00, (byte)(t.Kind == "ro" ? 1 : 0), t.Pages[0]);
    }

    // 80 01 15 type(2) data(8): the reader adds the CRC; 80 01 11 type(2) crc(2) data(8).
    static void ProgramSingle(byte[] cmd)
    {
        Transponder t = First("rw", "otp");
        if (t == null || (cmd[2] != 0x15 && cmd[2] != 0x11)) { NoAnswer(); return; }
        StorePage(t.Pages[0], cmd, 5, cmd[2] == 0x15);
        Reply(0x00, 0x00, t.Pages[0]);
    }

    static void StorePage(byte[] page, byte[] cmd, int at, bool addCrc)
    {
        if (addCrc)
        {
            Array.Copy(cmd, at, page, 2, 8);
            SetCrc(page);
        }
        else Array.Copy(cmd, at, page, 0, 10);
    }

    // CRC-16 (CCITT, reflected) of the 8 data bytes, low byte first.
    static void SetCrc(byte[] page)
    {
        int crc = 0;
        for (int i = 2; i < 10; i++)
        {
            crc ^= page[i];
            for (int bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;
        }
        page[0] = (byte)crc;
        page[1] = (byte)(crc >> 8);
    }

    static void Mpt(byte[] cmd)
    {
        Transponder t = First("mpt");
        int page = cmd.Length > 3 ? cmd[3] : 0;
        if (t == null || page < 1 || page > 17) { NoAnswer(); return; }
        if (cmd[2] == 0x01) Reply(0x00, (byte)(t.Locked[page] ? 1 : 0), t.Pages[page]);
        else if (cmd[2] == 0x20)
        {
            t.Locked[page] = true;
            Reply(0x00, 0x01, t.Pages[page]);
        }
        else if (t.Locked[page]) Reply(0x80, 0x11);                           // 01 02 80 11 93
        else
        {
            StorePage(t.Pages[page], cmd, 4, cmd[2] == 0x15);
            Reply(0x00, 0x00, t.Pages[page]);
        }
    }

    static void Hdx(byte[] cmd)
    {
        byte sub = cmd[2];
        if (sub == 0x01) { Inventory(); return; }
        Transponder t;
        int at = 3;
        if (sub == 0x02 || sub == 0x12)
        {
            t = Field.FirstOrDefault(f => f.Kind == "hdx" && f.Uid.SequenceEqual(cmd.Skip(3).Take(6)));
            at = 9;
        }
        else if (sub == 0x18) t = First("ti");
        else if (sub == 0x06) t = First("hdx", "ti");
        else t = First("hdx");
        if (t == null) { NoAnswer(); return; }

        if (sub == 0x18)
        {
            Array.Copy(cmd, 3, t.Pages[0], 0, 10);
            Reply(0x00, 0x00, t.Pages[0]);
        }
        else if (t.Kind == "ti")
            Reply(0x00, 0x00, 0x06, 0x40);                                    // configuration: type 06, TI R/W
        else if (sub == 0x06) Reply(0x00, Lock(t), t.Memory[13], t.Memory[12]);
        else if (sub == 0x05) Reply(0x00, Lock(t), t.Uid);
        else if (sub == 0x02 || sub == 0x03)
        {
            int block = cmd[at];
            Reply(0x00, (byte)(t.BlockLocked(block) || t.BlockLocked(block + 1) ? 1 : 0), Blocks(t, block));
        }
        else if (sub == 0x12 || sub == 0x13 || sub == 0x17)
        {
            int block = sub == 0x17 ? 14 : cmd[at];
            byte[] data = cmd.Skip(sub == 0x17 ? 3 : at + 1).Take(8).ToArray();
            // 80 03 17 takes the ID in order; memory keeps its second half in block 0E.
            if (sub == 0x17) data = data.Skip(4).Concat(data.Take(4)).ToArray();
            bool locked = t.BlockLocked(block) || t.BlockLocked(block + 1);
            if (!locked) for (int i = 0; i < 8 && block * 4 + i < 64; i++) t.Memory[block * 4 + i] = data[i];
            // 80 03 17 answers with the 2 extension bytes and the ID in order, written or refused.
            byte[] answer = sub != 0x17 ? Blocks(t, block)
                : new[] { t.Memory[14], t.Memory[15] }.Concat(t.Memory.Skip(60)).Concat(t.Memory.Skip(56).Take(4)).ToArray();
            Reply((byte)(locked ? 0x10 : 0x00), (byte)(locked ? 1 : 0), answer);
        }
        else if (sub == 0x16)
        {
            if (t.HdxLocked) { Reply(0x10, 0x01, t.Memory[13], t.Memory[12]); return; }
            t.Memory[13] = cmd[3];
            t.Memory[12] = cmd[4];
            Reply(0x00, Lock(t), t.Memory[13], t.Memory[12]);
        }
        else if (sub == 0x08) Reply(0x00, Lock(t), Frequency(t));
        else if (sub == 0x09)
        {
            int frequency = (cmd[3] << 16) | (cmd[4] << 8) | cmd[5];
            byte status = t.HdxLocked ? (byte)0x10 : frequency < 120000 || frequency > 150000 ? (byte)0x11 : (byte)0x00;
            if (status == 0x00) t.Frequency = frequency;
            Reply(status, Lock(t), Frequency(t));
        }
        else NoAnswer();
    }

    static byte Lock(Transponder t) { return (byte)(t.HdxLocked ? 1 : 0); }

    static byte[] Frequency(Transponder t) { return new[] { (byte)(t.Frequency >> 16), (byte)(t.Frequency >> 8), (byte)t.Frequency }; }

    // A read gives the block asked for and the next one; past block 0F it gives zeros.
    static byte[] Blocks(Transponder t, int block)
    {
        byte[] data = new byte[8];
        for (int i = 0; i < 8 && block * 4 + i < 64; i++) data[i] = t.Memory[block * 4 + i];
        return data;
    }

    // One 10-byte record for each HDX+ transponder, then the end record, all in one write.
    static void Inventory()
    {
        Write(Field.Where(f => f.Kind == "hdx").SelectMany(t => Frame(0x01, t.Uid[0], t.Uid.Skip(1).ToArray()))
            .Concat(Frame(0x00, 0x00, new byte[5])).ToArray());
    }

    static void Palfi(byte[] cmd)
    {
        Transponder t = First("palfi");
        if (t == null) { NoAnswer(); return; }
        if (cmd[2] == 0x33) { Reply(0x00, 0x00, t.Battery); return; }
        int page = cmd.Length > 3 ? cmd[3] : 0;
        if (page < 1 || page > 8) { NoAnswer(); return; }
        if (cmd[2] == 0x20) t.Locked[page] = true;
        else if (cmd[2] == 0x11 && !t.Locked[page])
        {
            // Pages 1 and 2 hold one byte, in the last place; the others 5 bytes.
            if (page <= 2) t.Pages[page][5] = cmd[4];
            else Array.Copy(cmd, 4, t.Pages[page], 0, 5);
        }
        Reply(0x00, (byte)(t.Locked[page] ? 1 : 0), t.Pages[page]);
    }
}
