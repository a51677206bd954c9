// SQL Server stand-in (not part of the library): TDS 7.4 packets, tokens, types and values.
using System.Buffers.Binary;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

// A SQL Server TYPE_INFO: Code is the TDS type byte, Len the length byte or maximum length
// (0xFFFF for the (max) types, sent as PLP), Prec/Scale for decimal and the time types.
sealed class TdsType
{
    public byte Code; public int Len; public byte Prec, Scale; public uint UserType; public byte[] Coll; public bool Fixed;
    public bool Plp => Len == 0xFFFF;
    public static TdsType Int(int n) => new() { Code = 0x26, Len = n };
    public static TdsType Dec(int p, int s) => new() { Code = 0x6C, Len = 17, Prec = (byte)p, Scale = (byte)s };
    public static TdsType NVar(int chars) => new() { Code = 0xE7, Len = chars > 4000 ? 0xFFFF : chars * 2, Coll = Tds.Collation };
    public static TdsType Bin(int n, byte code = 0xA5) => new() { Code = code, Len = n > 8000 ? 0xFFFF : n };

    // A SQL Server type name (as in a column hint "name::decimal(18,3)"); null when unknown.
    public static TdsType FromSqlName(string name)
    {
        var m = System.Text.RegularExpressions.Regex.Match(name.Trim().ToLowerInvariant(), @"^(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+))?\))?$");
        if (!m.Success) return null;
        string a = m.Groups[2].Value; int n = a == "" ? 0 : a == "max" ? 0xFFFF : int.Parse(a);
        int s = m.Groups[3].Value == "" ? 0 : int.Parse(m.Groups[3].Value);
        return m.Groups[1].Value switch
        {
            "tinyint" => Int(1), "smallint" => Int(2), "int" => Int(4), "bigint" => Int(8),
            "bit" => new() { Code = 0x68, Len = 1 },
            "decimal" or "numeric" => Dec(n == 0 ? 18 : n, s),
            "nvarchar" or "varchar" or "nchar" or "char" => NVar(n == 0 ? 4000 : n),
            "datetime" => new() { Code = 0x6F, Len = 8 },
            "datetime2" => new() { Code = 0x2A, Scale = (byte)(a == "" ? 7 : n) },
            "date" => new() { Code = 0x28 },
            "uniqueidentifier" => new() { Code = 0x24, Len = 16 },
            "varbinary" or "binary" => Bin(n == 0 ? 8000 : n),
            "rowversion" or "timestamp" => new() { Code = 0xAD, Len = 8, UserType = 0x50 },
            "float" => new() { Code = 0x6D, Len = 8 }, "real" => new() { Code = 0x6D, Len = 4 },
            _ => null
        };
    }
}

// Reads a TDS message body (the client's request).
sealed class TdsReader(byte[] b, int pos = 0)
{
    public int Pos = pos;
    public bool End => Pos >= b.Length;
    public byte U8() => b[Pos++];
    public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(b.AsSpan(Pos)); Pos += 2; return v; }
    public uint U32() { var v = BinaryPrimitives.ReadUInt32LittleEndian(b.AsSpan(Pos)); Pos += 4; return v; }
    public ulong U64() { var v = BinaryPrimitives.ReadUInt64LittleEndian(b.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var v = b.AsSpan(Pos, n).ToArray(); Pos += n; return v; }
    public string Ucs2(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string BVarChar() => Ucs2(U8());

    public TdsType TypeInfo()
    {
        var t = new TdsType { Code = U8() };
        switch (t.Code)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24: t.Len = U8(); break;
            case 0x6C: case 0x6A: t.Len = U8(); t.Prec = U8(); t.Scale = U8(); break;
            case 0x2A: case 0x29: case 0x2B: t.Scale = U8(); break;
            case 0x28: break;
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: t.Len = U16(); t.Coll = Bytes(5); break;
            case 0xA5: case 0xAD: t.Len = U16(); break;
            // NTEXT / TEXT (SqlClient sends an sp_executesql statement over 4000 characters as NTEXT)
            case 0x63: case 0x23: t.Len = (int)U32(); t.Coll = Bytes(5); break;
            case 0xF3: BVarChar(); BVarChar(); BVarChar(); break;
            // fixed-length types: TINYINT, BIT, SMALLINT, INT, DATETIME, FLOAT, BIGINT
            case 0x30: case 0x32: case 0x34: case 0x38: case 0x3D: case 0x3E: case 0x7F:
                t.Fixed = true; t.Len = t.Code switch { 0x30 or 0x32 => 1, 0x34 => 2, 0x38 => 4, _ => 8 };
                t.Code = t.Code switch { 0x32 => 0x68, 0x3D => 0x6F, 0x3E => 0x6D, _ => 0x26 };
                break;
            // Only the listed types are read; any other parameter type, such as xml or
            // sql_variant, makes the request fail, though SQL Server accepts them.
            default: throw new NotSupportedException($"TDS type 0x{t.Code:X2}");
        }
        return t;
    }

    // A value of type t: null, or long, bool, decimal, string, DateTime, Guid, byte[], double;
    // a table-valued parameter gives a List<object> of its first column.
    public object Value(TdsType t)
    {
        if (t.Code == 0xF3) return Tvp(t);
        int n;
        if (t.Plp) return Plp(t);
        if (t.Code is 0xE7 or 0xA7 or 0xEF or 0xAF or 0xA5 or 0xAD) { n = U16(); if (n == 0xFFFF) return null; }
        else if (t.Code is 0x63 or 0x23) { n = (int)U32(); if (n == -1) return null; }
        else if (t.Fixed) n = t.Len;
        else { n = U8(); if (n == 0) return null; }
        var d = Bytes(n);
        switch (t.Code)
        {
            case 0x26: return n switch { 1 => (long)d[0], 2 => (long)BitConverter.ToInt16(d), 4 => (long)BitConverter.ToInt32(d), _ => BitConverter.ToInt64(d) };
            case 0x68: return d[0] != 0;
            case 0x6D: return n == 4 ? BitConverter.ToSingle(d) : BitConverter.ToDouble(d);
            case 0x6C: case 0x6A:
                var m = new BigInteger(d.AsSpan(1), isUnsigned: true);
                return (decimal)(d[0] == 1 ? m : -m) / Tds.Pow10(t.Scale);
            case 0x6F:
                return n == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d)).AddMinutes(BitConverter.ToUInt16(d, 2))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d)).AddTicks((long)Math.Round(BitConverter.ToUInt32(d, 4) * 100000m / 3));
            case 0x2A: case 0x28:
                long ticks = 0; int tl = n - 3;
                for (int i = tl - 1; i >= 0; i--) ticks = ticks * 256 + d[i];
                int days = d[tl] | d[tl + 1] << 8 | d[tl + 2] << 16;
                return new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks * (long)Math.Pow(10, 7 - t.Scale));
            case 0x24: return new Guid(d);
            case 0xE7: case 0xEF: case 0x63: return Encoding.Unicode.GetString(d);
            case 0xA7: case 0xAF: case 0x23: return Tds.Ansi.GetString(d);
            default: return d;
        }
    }

    object Plp(TdsType t)
    {
        if (U64() == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (uint n; (n = U32()) != 0;) ms.Write(Bytes((int)n));
        var d = ms.ToArray();
        return t.Code switch { 0xE7 or 0xEF => Encoding.Unicode.GetString(d), 0xA7 or 0xAF => Tds.Ansi.GetString(d), _ => d };
    }

    object Tvp(TdsType t)
    {
        int cols = U16();
        if (cols == 0xFFFF) return null;
        var types = new List<TdsType>();
        for (int i = 0; i < cols; i++) { U32(); U16(); types.Add(TypeInfo()); BVarChar(); }
        while (U8() != 0) U16(); // TVP_ORDER_UNIQUE / TVP_COLUMN_ORDERING tokens are skipped
        var rows = new List<object>();
        while (U8() == 0x01) { var row = types.Select(Value).ToList(); rows.Add(row[0]); }
        return rows;
    }
}

// Builds the tokens of one reply; Send cuts it into packets.
sealed class TdsWriter
{
    readonly MemoryStream ms = new();
    public void U8(int v) => ms.WriteByte((byte)v);
    public void U16(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, (ushort)v); ms.Write(s); }
    public void U32(uint v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(s, v); ms.Write(s); }
    public void U64(ulong v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(s, v); ms.Write(s); }
    public void Bytes(byte[] b) => ms.Write(b);
    public void BVarChar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public byte[] ToArray() => ms.ToArray();
    public long Length => ms.Length;

    // A token with a u16 length: body is written by f.
    public void Token(byte token, Action<TdsWriter> f) { var w = new TdsWriter(); f(w); U8(token); U16((int)w.Length); Bytes(w.ToArray()); }
    public void EnvChange(int type, string now, string was) => Token(0xE3, w => { w.U8(type); w.BVarChar(now); w.BVarChar(was); });
    public void EnvChange(int type, byte[] now, byte[] was) => Token(0xE3, w => { w.U8(type); w.U8(now.Length); w.Bytes(now); w.U8(was.Length); w.Bytes(was); });
    public void Message(bool error, int number, int cls, string text, string proc = "") => Token(error ? (byte)0xAA : (byte)0xAB, w =>
    {
        w.U32((uint)number); w.U8(1); w.U8(cls); w.UsVarChar(text); w.BVarChar("SQLSTANDIN"); w.BVarChar(proc); w.U32(1);
    });
    // DONE (0xFD), DONEPROC (0xFE), DONEINPROC (0xFF); status 0x01 more, 0x02 error, 0x10 count.
    public void Done(byte token, int status, int cmd = 0, long count = 0) { U8(token); U16(status); U16(cmd); U64((ulong)count); }

    public void TypeInfo(TdsType t)
    {
        U8(t.Code);
        switch (t.Code)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24: U8(t.Len); break;
            case 0x6C: case 0x6A: U8(17); U8(t.Prec); U8(t.Scale); break;
            case 0x2A: case 0x29: case 0x2B: U8(t.Scale); break;
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: U16(t.Len); Bytes(t.Coll ?? Tds.Collation); break;
            case 0xA5: case 0xAD: U16(t.Len); break;
        }
    }

    public void Value(TdsType t, object v)
    {
        if (v is DBNull) v = null;
        switch (t.Code)
        {
            case 0x26:
                if (v == null) { U8(0); break; }
                long l = Convert.ToInt64(v); U8(t.Len);
                if (t.Len == 1) U8((int)l); else if (t.Len == 2) U16((int)l); else if (t.Len == 4) U32((uint)l); else U64((ulong)l);
                break;
            case 0x68: if (v == null) U8(0); else { U8(1); U8(Convert.ToBoolean(v) ? 1 : 0); } break;
            case 0x6D:
                if (v == null) U8(0);
                else if (t.Len == 4) { U8(4); Bytes(BitConverter.GetBytes(Convert.ToSingle(v))); }
                else { U8(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); }
                break;
            case 0x6C: case 0x6A:
                if (v == null) { U8(0); break; }
                var dr = Math.Round(Convert.ToDecimal(v), Math.Min((int)t.Scale, 28));
                var m = new BigInteger(dr * Tds.Pow10(dr.Scale)) * BigInteger.Pow(10, t.Scale - dr.Scale);
                var mb = new byte[16]; BigInteger.Abs(m).TryWriteBytes(mb, out _, isUnsigned: true);
                U8(17); U8(m.Sign < 0 ? 0 : 1); Bytes(mb);
                break;
            case 0x6F:
                if (v == null) { U8(0); break; }
                var dt = Convert.ToDateTime(v); var d0 = new DateTime(1900, 1, 1);
                U8(8); U32((uint)(int)(dt.Date - d0).TotalDays); U32((uint)Math.Round(dt.TimeOfDay.Ticks * 3 / 100000m));
                break;
            case 0x2A: case 0x28:
                if (v == null) { U8(0); break; }
                var t2 = Convert.ToDateTime(v); int tl = t.Code == 0x28 ? 0 : t.Scale <= 2 ? 3 : t.Scale <= 4 ? 4 : 5;
                U8(3 + tl);
                long tk = t2.TimeOfDay.Ticks / (long)Math.Pow(10, 7 - t.Scale);
                for (int i = 0; i < tl; i++) { U8((int)(tk & 0xFF)); tk >>= 8; }
                int days = (int)(t2.Date - DateTime.MinValue).TotalDays; U8(days); U8(days >> 8); U8(days >> 16);
                break;
            case 0x24: if (v == null) U8(0); else { U8(16); Bytes(v is Guid g ? g.ToByteArray() : Guid.Parse(v.ToString()).ToByteArray()); } break;
            default:
                byte[] b = v == null ? null : t.Code is 0xA5 or 0xAD ? (v as byte[] ?? Tds.BigEndian(Convert.ToInt64(v)))
                    : t.Code is 0xA7 or 0xAF ? Tds.Ansi.GetBytes(Tds.Text(v)) : Encoding.Unicode.GetBytes(Tds.Text(v));
                if (t.Plp)
                {
                    if (b == null) { U64(ulong.MaxValue); break; }
                    U64((ulong)b.Length); if (b.Length > 0) { U32((uint)b.Length); Bytes(b); } U32(0);
                }
                else if (b == null) U16(0xFFFF); else { U16(b.Length); Bytes(b); }
                break;
        }
    }
}

static class Tds
{
    /// <summary>
    /// Every string result column is declared with this one collation, whatever the PostgreSQL
    /// database's collation is, while SQL Server reports each column's own.
    /// </summary>
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34]; // Latin1_General_CI_AS
    public static readonly Encoding Ansi = InitAnsi();
    /// <summary>
    /// Varchar data is always read and written as code page 1252, not by the code page of the
    /// collation sent with it as in SQL Server.
    /// </summary>
    static Encoding InitAnsi() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); return Encoding.GetEncoding(1252); }
    public static decimal Pow10(int n) { decimal p = 1; while (n-- > 0) p *= 10; return p; }
    public static byte[] BigEndian(long v) { var b = new byte[8]; BinaryPrimitives.WriteInt64BigEndian(b, v); return b; }
    public static string Text(object v) => v switch
    {
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", System.Globalization.CultureInfo.InvariantCulture),
        IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
        _ => v.ToString()
    };

    // Reads one message (possibly several packets); returns its type and body, or null at the end.
    public static (byte type, byte status, byte[] body)? Read(Stream s)
    {
        var body = new MemoryStream(); byte type = 0, status = 0;
        var h = new byte[8];
        do
        {
            if (!Fill(s, h)) return null;
            type = h[0]; status = h[1];
            var d = new byte[BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2)) - 8];
            if (!Fill(s, d)) return null;
            body.Write(d);
        } while ((status & 1) == 0);
        return (type, status, body.ToArray());
    }

    static bool Fill(Stream s, byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r) if ((r = s.Read(b, n, b.Length - n)) == 0) return false;
        return true;
    }

    // Sends body as packets of type 0x04 (tabular result) of at most 4096 bytes.
    public static void Send(Stream s, byte[] body, byte type = 0x04)
    {
        byte id = 1;
        for (int off = 0; ;)
        {
            int n = Math.Min(4088, body.Length - off); bool last = off + n >= body.Length;
            var p = new byte[n + 8];
            p[0] = type; p[1] = (byte)(last ? 1 : 0); BinaryPrimitives.WriteUInt16BigEndian(p.AsSpan(2), (ushort)(n + 8));
            // The SPID field holds the same constant for every session, while SQL Server puts each
            // session's own id there.
            p[5] = 0x33; p[6] = id++;
            Array.Copy(body, off, p, 8, n); s.Write(p); off += n;
            if (last) break;
        }
        s.Flush();
    }
}
