// The SQL Server stand-in for this project: the TDS side of one client connection (PRELOGIN, LOGIN7,
// SQL batch, RPC, transaction manager requests, attention) and the tokens written back.
using System.Data.SqlTypes;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

sealed class TdsConn
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    static readonly byte[] None = Array.Empty<byte>();
    readonly TcpClient client;
    readonly NetworkStream ns;
    int packetSize = 4096;
    byte packetId;
    long txId;
    Session ses;

    public TdsConn(TcpClient c) { client = c; ns = c.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = Read();
                if (data == null) break;
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(data); break;
                    case 0x01: case 0x03: case 0x0E: Request(type, status, data); break;
                    case 0x06: var b = new Buf(); Done(b, 0xFD, 0x20, 0, 0); Send(b); break;
                }
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("connection closed: " + e); }
        finally { ses?.Dispose(); client.Dispose(); }
    }

    (byte, byte, byte[]) Read()
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        byte type = 0, status = 0;
        for (bool first = true; ; first = false)
        {
            if (!Fill(h)) return (0, 0, null);
            var body = new byte[((h[2] << 8) | h[3]) - 8];
            if (!Fill(body)) return (0, 0, null);
            if (first) { type = h[0]; status = h[1]; }
            ms.Write(body);
            if ((h[1] & 1) != 0) return (type, status, ms.ToArray());
        }
    }

    bool Fill(byte[] b)
    {
        for (int o = 0; o < b.Length;)
        {
            int n = ns.Read(b, o, b.Length - o);
            if (n <= 0) return false;
            o += n;
        }
        return true;
    }

    void Send(Buf b)
    {
        var data = b.ToArray();
        int off = 0;
        do
        {
            int n = Math.Min(packetSize - 8, data.Length - off);
            var p = new byte[n + 8];
            p[0] = 4; p[1] = (byte)(off + n >= data.Length ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
            p[5] = 0x33; p[6] = ++packetId;
            Buffer.BlockCopy(data, off, p, 8, n);
            ns.Write(p);
            off += n;
        } while (off < data.Length);
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION = NOT_SUP (no TLS ever), INSTOPT, MARS off
        var opts = new (byte, byte[])[] { (0, new byte[] { 11, 0, 0x08, 0x34, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { 0 }) };
        var b = new Buf();
        int off = opts.Length * 5 + 1;
        foreach (var (t, d) in opts) { b.U8(t); b.U8(off >> 8); b.U8(off); b.U8(d.Length >> 8); b.U8(d.Length); off += d.Length; }
        b.U8(0xFF);
        foreach (var (_, d) in opts) b.Bytes(d);
        Send(b);
    }

    void Login(byte[] d)
    {
        uint ver = BitConverter.ToUInt32(d, 4);
        if ((ver >> 24) is not (0x72 or 0x73 or 0x74)) ver = 0x74000004;
        int ps = BitConverter.ToInt32(d, 8);
        packetSize = ps is >= 512 and <= 32767 ? ps : 4096;
        // The database named in LOGIN7 is echoed back in the ENVCHANGE as the current database
        // without any check, where SQL Server rejects a login to a database that does not exist.
        string db = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        var b = new Buf();
        // The user name and password in LOGIN7 are never read, so any credentials are accepted;
        // error 18456 is sent only when the Session constructor throws, whereas SQL Server sends
        // it when authentication fails.
        try { ses = new Session(); }
        catch (Exception e)
        {
            Error(b, e, 18456);
            Done(b, 0xFD, 2, 0, 0);
            Send(b);
            throw new IOException("login failed");
        }
        EnvStr(b, 1, db == "" ? "master" : db, "master");
        EnvBin(b, 7, Collation, None);
        EnvStr(b, 2, "us_english", "");
        const string prog = "Microsoft SQL Server";
        b.U8(0xAD); b.U16(10 + prog.Length * 2);
        b.U8(1); b.U8(ver >> 24); b.U8(ver >> 16); b.U8(ver >> 8); b.U8(ver);
        b.BVar(prog);
        b.U8((ver >> 24) == 0x74 ? 11 : (ver >> 24) == 0x73 ? 10 : 9); b.U8(0); b.U8(0x08); b.U8(0x34);
        EnvStr(b, 4, packetSize.ToString(), "4096");
        Done(b, 0xFD, 0, 0, 0);
        Send(b);
    }

    void Request(byte type, byte status, byte[] d)
    {
        Buf b;
        try { b = Handle(type, status, d); }
        catch (Exception e) when (e is not IOException)
        {
            Console.Error.WriteLine("request failed: " + e);
            b = new Buf();
            Error(b, e);
            Done(b, 0xFD, 2, 0, 0);
        }
        Send(b);
    }

    Buf Handle(byte type, byte status, byte[] d)
    {
        var b = new Buf();
        // On the reset flag this only rolls back an open transaction and acknowledges with
        // ENVCHANGE type 18, while SQL Server also resets the session state, such as temporary
        // tables and SET options.
        if ((status & 0x08) != 0) // pooled connection reused: reset
        {
            try { ses.Rollback(); } catch (Exception) { }
            EnvBin(b, 18, None, None);
        }
        int pos = BitConverter.ToInt32(d, 0); // skip ALL_HEADERS
        if (type == 0x01)
        {
            var rs = new List<Result>();
            Exception err = null;
            try { ses.RunBatch(Encoding.Unicode.GetString(d, pos, d.Length - pos), new(), rs); }
            catch (Exception e) { err = e; }
            Results(b, rs, 0xFD, err != null);
            if (err != null) { Error(b, err); Done(b, 0xFD, 2, 0, 0); }
        }
        else if (type == 0x03)
        {
            var rd = new ParamReader(d, pos);
            while (!rd.End)
            {
                var rs = new List<Result>();
                Exception err = null;
                int ret = 0;
                string name = null;
                try
                {
                    var (n, ps) = rd.Rpc();
                    // Only the last dotted part is kept, so dbo.p, other.p and db.dbo.p all call
                    // the same procedure p, where SQL Server resolves the database and schema.
                    name = n.Split('.')[^1].Trim('[', ']');
                    if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    {
                        var vars = ps.Skip(2).ToDictionary(p => p.Name, p => Session.Lit(p.Value), StringComparer.OrdinalIgnoreCase);
                        ret = ses.RunBatch((string)ps[0].Value, vars, rs);
                    }
                    else
                        ret = ses.CallProc(name, ps.Select(p => (p.Name == "" ? null : p.Name.StartsWith('@') ? p.Name : "@" + p.Name,
                            p.Default ? null : Session.Lit(p.Value))).ToList(), rs);
                }
                catch (Exception e) { err = e; }
                Results(b, rs, 0xFF, true);
                if (err != null) Error(b, err);
                b.U8(0x79); b.I32(ret);
                Done(b, 0xFE, (ushort)((err != null ? 2 : 0) | (rd.End || name == null ? 0 : 1)), 0, 0);
                if (name == null) break; // the request could not be read
            }
        }
        else
        {
            try
            {
                switch (BitConverter.ToUInt16(d, pos))
                {
                    // The transaction descriptor is a counter private to this connection, so the
                    // begin after two earlier ones sends 3.
                    case 5: ses.Begin(); EnvBin(b, 8, BitConverter.GetBytes(++txId), None); break;
                    case 7: ses.Commit(); EnvBin(b, 9, None, BitConverter.GetBytes(txId)); break;
                    case 8: ses.Rollback(); EnvBin(b, 10, None, BitConverter.GetBytes(txId)); break;
                }
                Done(b, 0xFD, 0, 0, 0);
            }
            catch (Exception e) { Error(b, e); Done(b, 0xFD, 2, 0, 0); }
        }
        return b;
    }

    // Each result set or count, closed by a DONE-type token; more: something follows the last one.
    static void Results(Buf b, List<Result> rs, byte tok, bool more)
    {
        for (int i = 0; i < rs.Count; i++)
        {
            var r = rs[i];
            if (r.Cols != null)
            {
                ColMeta(b, r.Cols);
                foreach (var row in r.Rows) Row(b, r.Cols, row);
            }
            int st = (r.Cols != null || r.Count >= 0 ? 0x10 : 0) | (more || i < rs.Count - 1 ? 1 : 0);
            Done(b, tok, (ushort)st, r.Cols != null ? (ushort)0xC1 : r.Cmd, r.Cols != null ? r.Rows.Count : Math.Max(r.Count, 0));
        }
        if (rs.Count == 0 && !more) Done(b, tok, 0, 0, 0);
    }

    static void ColMeta(Buf b, List<Col> cols)
    {
        b.U8(0x81); b.U16(cols.Count);
        foreach (var c in cols)
        {
            b.I32(0); b.U16(0x0001);
            switch (c.T)
            {
                case 'i': b.U8(0x26); b.U8(4); break;
                case 'I': b.U8(0x26); b.U8(8); break;
                case 's': b.U8(0x26); b.U8(2); break;
                case 'b': b.U8(0x68); b.U8(1); break;
                case 'd': b.U8(0x6A); b.U8(17); b.U8(c.Prec); b.U8(c.Scale); break;
                case 'f': b.U8(0x6D); b.U8(8); break;
                case 'r': b.U8(0x6D); b.U8(4); break;
                case 't': b.U8(0x6F); b.U8(8); break;
                case 'x': b.U8(0xA5); b.U16(0xFFFF); break;
                default: b.U8(0xE7); b.U16(c.T == 'N' ? 0xFFFF : 8000); b.Bytes(Collation); break;
            }
            b.BVar(c.Name.Length > 128 ? c.Name[..128] : c.Name);
        }
    }

    static void Row(Buf b, List<Col> cols, object[] row)
    {
        b.U8(0xD1);
        for (int i = 0; i < cols.Count; i++)
        {
            var v = row[i];
            var c = cols[i];
            if (v == null)
            {
                if (c.T is 'n') b.U16(0xFFFF);
                else if (c.T is 'N' or 'x') b.U64(ulong.MaxValue);
                else b.U8(0);
                continue;
            }
            switch (c.T)
            {
                case 'i': b.U8(4); b.I32(Convert.ToInt32(v)); break;
                case 'I': b.U8(8); b.I64(Convert.ToInt64(v)); break;
                case 's': b.U8(2); b.U16((ushort)Convert.ToInt16(v)); break;
                case 'b': b.U8(1); b.U8((bool)v ? 1 : 0); break;
                case 'f': b.U8(8); b.Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                case 'r': b.U8(4); b.Bytes(BitConverter.GetBytes(Convert.ToSingle(v))); break;
                case 'd':
                    var sd = new SqlDecimal((decimal)v);
                    try { sd = SqlDecimal.ConvertToPrecScale(sd, c.Prec, c.Scale); } catch (SqlTypeException) { }
                    b.U8(17); b.U8(sd.IsPositive ? 1 : 0);
                    foreach (int x in sd.Data) b.I32(x);
                    break;
                case 't':
                    var dt = (DateTime)v;
                    int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                    long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    b.U8(8); b.I32(days); b.I32((int)ticks);
                    break;
                case 'n':
                    var s = Encoding.Unicode.GetBytes((string)v);
                    b.U16(s.Length); b.Bytes(s);
                    break;
                default: // PLP: nvarchar(max), varbinary(max)
                    var p = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                    b.U64((ulong)p.Length);
                    if (p.Length > 0) { b.I32(p.Length); b.Bytes(p); }
                    b.I32(0);
                    break;
            }
        }
    }

    static void Done(Buf b, byte tok, ushort status, ushort cmd, long count)
    {
        b.U8(tok); b.U16(status); b.U16(cmd); b.U64((ulong)count);
    }

    static void Error(Buf b, Exception e, int number = 0)
    {
        string msg = Program.Message(e);
        if (msg.Length > 2000) msg = msg[..2000];
        // A unique violation reported by PostgreSQL (23505) becomes 2627 and every other error
        // becomes 50000, with state 1 and class 16, where SQL Server reports a specific number,
        // state and severity for each error.
        if (number == 0) number = e is Npgsql.PostgresException { SqlState: "23505" } ? 2627 : 50000;
        // The same fixed server name is reported in every error, and the procedure name is always
        // empty and the line number always 1.
        const string srv = "STANDIN";
        b.U8(0xAA); b.U16(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + srv.Length * 2 + 1 + 4);
        b.I32(number); b.U8(1); b.U8(16);
        b.U16(msg.Length); b.Bytes(Encoding.Unicode.GetBytes(msg));
        b.BVar(srv); b.BVar(""); b.I32(1);
    }

    static void EnvStr(Buf b, byte type, string nw, string old)
    {
        b.U8(0xE3); b.U16(3 + 2 * (nw.Length + old.Length)); b.U8(type); b.BVar(nw); b.BVar(old);
    }

    static void EnvBin(Buf b, byte type, byte[] nw, byte[] old)
    {
        b.U8(0xE3); b.U16(3 + nw.Length + old.Length); b.U8(type);
        b.U8(nw.Length); b.Bytes(nw); b.U8(old.Length); b.Bytes(old);
    }
}

sealed class Buf
{
    readonly MemoryStream ms = new();
    public void U8(long v) => ms.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) => ms.Write(BitConverter.GetBytes(v));
    public void I64(long v) => ms.Write(BitConverter.GetBytes(v));
    public void U64(ulong v) => ms.Write(BitConverter.GetBytes(v));
    public void Bytes(byte[] v) => ms.Write(v);
    public void BVar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public byte[] ToArray() => ms.ToArray();
}

// Reads the RPC requests of one RPC message: name or ProcID, then typed parameters.
sealed class ParamReader
{
    static readonly Encoding Ansi = Encoding.GetEncoding(1252);
    readonly byte[] d;
    int p;
    public ParamReader(byte[] d, int p) { this.d = d; this.p = p; }
    public bool End => p >= d.Length;

    int U8() => d[p++];
    int U16() { int v = BitConverter.ToUInt16(d, p); p += 2; return v; }
    int I32() { int v = BitConverter.ToInt32(d, p); p += 4; return v; }
    long I64() { long v = BitConverter.ToInt64(d, p); p += 8; return v; }
    byte[] Take(int n) { var r = d[p..(p + n)]; p += n; return r; }

    public (string, List<(string Name, object Value, bool Default)>) Rpc()
    {
        int nl = U16();
        string name = nl == 0xFFFF ? (U16() == 10 ? "sp_executesql" : throw new SqlError("Only sp_executesql is supported among the system procedures."))
            : Encoding.Unicode.GetString(Take(nl * 2));
        U16(); // option flags
        var ps = new List<(string, object, bool)>();
        while (!End && d[p] != 0xFF && d[p] != 0x80)
        {
            string pn = Encoding.Unicode.GetString(Take(U8() * 2));
            int status = U8();
            ps.Add((pn, Value(), (status & 2) != 0));
        }
        if (!End) p++;
        return (name, ps);
    }

    object Value()
    {
        int t = U8();
        switch (t)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                { U8(); int n = U8(); return n == 0 ? null : Fixed(t, n); }
            case 0x30: return U8();
            case 0x32: return U8() != 0;
            case 0x34: return (short)U16();
            case 0x38: return I32();
            case 0x7F: return I64();
            case 0x3B: return Fixed(0x6D, 4);
            case 0x3E: return Fixed(0x6D, 8);
            case 0x3A: return Fixed(0x6F, 4);
            case 0x3D: return Fixed(0x6F, 8);
            case 0x7A: return Fixed(0x6E, 4);
            case 0x3C: return Fixed(0x6E, 8);
            case 0x6A: case 0x6C:
                {
                    U8(); byte prec = (byte)U8(), scale = (byte)U8();
                    int n = U8();
                    if (n == 0) return null;
                    bool pos = U8() == 1;
                    var bits = new int[4];
                    for (int i = 0; i < (n - 1) / 4; i++) bits[i] = I32();
                    return new SqlDecimal(Math.Max(prec, (byte)1), scale, pos, bits).Value;
                }
            case 0x28:
                {
                    if (U8() == 0) return null;
                    int days = d[p] | d[p + 1] << 8 | d[p + 2] << 16; p += 3;
                    return DateTime.MinValue.AddDays(days);
                }
            case 0x2A:
                {
                    int scale = U8(), n = U8();
                    if (n == 0) return null;
                    long t100 = 0;
                    for (int i = 0; i < n - 3; i++) t100 |= (long)d[p + i] << (8 * i);
                    p += n - 3;
                    for (int i = scale; i < 7; i++) t100 *= 10;
                    int days = d[p] | d[p + 1] << 8 | d[p + 2] << 16; p += 3;
                    return DateTime.MinValue.AddDays(days).AddTicks(t100);
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    int max = U16();
                    if (t is not (0xA5 or 0xAD)) p += 5; // collation
                    byte[] raw;
                    if (max == 0xFFFF)
                    {
                        if ((ulong)I64() == ulong.MaxValue) return null;
                        var ms = new MemoryStream();
                        for (int n; (n = I32()) != 0;) ms.Write(Take(n));
                        raw = ms.ToArray();
                    }
                    else
                    {
                        int n = U16();
                        if (n == 0xFFFF) return null;
                        raw = Take(n);
                    }
                    return t is 0xE7 or 0xEF ? Encoding.Unicode.GetString(raw) : t is 0xA7 or 0xAF ? Ansi.GetString(raw) : raw;
                }
            case 0x23: case 0x63: case 0x22:
                {
                    I32();
                    if (t != 0x22) p += 5;
                    int n = I32();
                    if (n == -1) return null;
                    var raw = Take(n);
                    return t == 0x63 ? Encoding.Unicode.GetString(raw) : t == 0x23 ? Ansi.GetString(raw) : raw;
                }
            default: throw new SqlError($"The SQL Server stand-in does not read parameters of TDS type 0x{t:X2}.");
        }
    }

    object Fixed(int t, int n)
    {
        switch (t)
        {
            case 0x26: return n == 1 ? U8() : n == 2 ? (short)U16() : n == 4 ? I32() : I64();
            case 0x68: return U8() != 0;
            case 0x6D: { var v = n == 4 ? BitConverter.ToSingle(d, p) : BitConverter.ToDouble(d, p); p += n; return v; }
            case 0x6E: return n == 4 ? I32() / 10000m : (((long)I32() << 32) | (uint)I32()) / 10000m;
            case 0x6F:
                var b = new DateTime(1900, 1, 1);
                return n == 4 ? b.AddDays(U16()).AddMinutes(U16()) : b.AddDays(I32()).AddMilliseconds(Math.Round((uint)I32() / 0.3));
            default: return new Guid(Take(16)).ToString();
        }
    }
}
