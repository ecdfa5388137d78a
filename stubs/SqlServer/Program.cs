// Stand-in for Microsoft SQL Server, for running and testing the WELBEZO back end on machines
// without one. It is not SQL Server: it answers the part of TDS 7.4 that System.Data.SqlClient
// uses (PRELOGIN, LOGIN7, SQLBatch, RPC, TransactionManager, attention) on 127.0.0.1 and hands
// storage and querying to SQLite (Database.cs).
// Usage: SqlServer PORT SCHEMA.sql
using System.Net;
using System.Net.Sockets;
using System.Text;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: SqlServer PORT SCHEMA.sql");
            return 2;
        }
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var file = Path.Combine(Path.GetTempPath(), "welbezo-sqlserver-" + args[0] + ".db");
        var db = new Database(file, File.ReadAllText(args[1]));
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0] + ", data in " + file);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new TdsConnection(client, db).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection: reads TDS messages and answers each with a token stream.</summary>
class TdsConnection
{
    const int PacketSize = 4096;
    // Chinese_PRC_CI_AS: LCID 0x0804, ignore case, kana and width; sort id 0 (code page 936).
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    static long transactionIds;

    readonly TcpClient client;
    readonly Stream stream;
    readonly Session session;
    long transactionId;

    public TdsConnection(TcpClient client, Database db)
    {
        this.client = client;
        client.NoDelay = true;
        stream = client.GetStream();
        session = new Session(db);
    }

    public void Run()
    {
        try
        {
            using (client)
            using (session)
            {
                while (true)
                {
                    byte[] body = ReadMessage(out byte type);
                    if (body == null)
                        return;
                    var w = new TokenWriter();
                    switch (type)
                    {
                        case 0x12: PreLogin(w); break;
                        case 0x10: Login(w); break;
                        case 0x01: session.Batch(Encoding.Unicode.GetString(body, HeadersLength(body), body.Length - HeadersLength(body)), w); break;
                        case 0x03: Rpc(new BinaryReader(new MemoryStream(body, HeadersLength(body), body.Length - HeadersLength(body))), w); break;
                        case 0x0E: TransactionManager(BitConverter.ToUInt16(body, HeadersLength(body)), w); break;
                        // Nothing is cancelled here, because each request has already run to its
                        // end before the next message is read; the reply only acknowledges the
                        // attention.
                        case 0x06: w.Done(0xFD, 0x20, 0, 0); break;
                        default: throw new InvalidDataException("unsupported TDS packet type " + type);
                    }
                    Send(w.ToArray());
                }
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("connection closed: " + e.Message);
        }
    }

    static int HeadersLength(byte[] body) => BitConverter.ToInt32(body, 0);

    byte[] ReadMessage(out byte type)
    {
        var body = new MemoryStream();
        var header = new byte[8];
        type = 0;
        while (true)
        {
            if (!ReadFully(header))
                return null;
            type = header[0];
            var data = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadFully(data))
                return null;
            body.Write(data);
            if ((header[1] & 0x01) != 0)
                return body.ToArray();
        }
    }

    bool ReadFully(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
                return false;
        return true;
    }

    void Send(byte[] data)
    {
        byte packetId = 1;
        int offset = 0;
        do
        {
            int length = Math.Min(PacketSize - 8, data.Length - offset);
            bool last = offset + length == data.Length;
            stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 });
            stream.Write(data, offset, length);
            offset += length;
        } while (offset < data.Length);
    }

    static void PreLogin(TokenWriter w)
    {
        // Options VERSION, ENCRYPTION (NOT_SUP: no TLS follows), INSTOPT and MARS, offsets after
        // the 4 * 5 byte option list and its terminator.
        byte[] options = { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF };
        w.Bytes(options);
        w.Bytes(new byte[] { 12, 0, 0x0F, 0xA0, 0, 0, 0x02, 0x00, 0x00 });
    }

    /// <summary>
    /// The LOGIN7 body is never read, so any user name, password and database are accepted, unlike
    /// SQL Server, which checks the login.
    /// </summary>
    static void Login(TokenWriter w)
    {
        w.Token(0xE3, t => { t.Byte(1); t.BVarChar("WELBEZO"); t.BVarChar("master"); });
        w.Token(0xE3, t => { t.Byte(7); t.Byte(5); t.Bytes(Collation); t.Byte(0); });
        w.Token(0xE3, t => { t.Byte(4); t.BVarChar(PacketSize.ToString()); t.BVarChar(PacketSize.ToString()); });
        w.Token(0xAD, t =>
        {
            t.Byte(1);
            t.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            t.BVarChar("SQL Server stand-in");
            t.Bytes(new byte[] { 12, 0, 0x0F, 0xA0 });
        });
        w.Done(0xFD, 0, 0, 0);
    }

    void TransactionManager(ushort request, TokenWriter w)
    {
        long id = transactionId;
        switch (request)
        {
            case 5: // TM_BEGIN_XACT
                session.Begin();
                id = transactionId = Interlocked.Increment(ref transactionIds);
                w.Token(0xE3, t => { t.Byte(8); t.Byte(8); t.Long(id); t.Byte(0); });
                break;
            case 7: // TM_COMMIT_XACT
            case 8: // TM_ROLLBACK_XACT
                session.End(request == 7);
                w.Token(0xE3, t => { t.Byte((byte)(request == 7 ? 9 : 10)); t.Byte(0); t.Byte(8); t.Long(id); });
                break;
            default:
                // Savepoints and every other transaction request throw here and close the
                // connection, where SQL Server would carry them out.
                throw new InvalidDataException("unsupported transaction request " + request);
        }
        w.Done(0xFD, 0, 0, 0);
    }

    void Rpc(BinaryReader r, TokenWriter w)
    {
        ushort nameLength = r.ReadUInt16();
        string proc = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
        r.ReadUInt16(); // option flags
        var parameters = new List<KeyValuePair<string, object>>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte(); // status flags
            parameters.Add(new KeyValuePair<string, object>(name, ReadValue(r)));
        }
        // Other well-known procedure ids become names made of # and the id, which no schema
        // defines, so they get the could-not-find error, unlike SQL Server, which runs them.
        if (proc == "#10") // sp_executesql: @stmt, @params, then the values
            session.Execute((string)parameters[0].Value, parameters.Skip(2), w, true);
        else
            session.Procedure(proc, parameters, w);
        // The return status is always 0, whatever value a RETURN in the procedure would give on
        // SQL Server.
        w.Byte(0x79); // RETURNSTATUS
        w.Int(0);
        w.Done(0xFE, 0, 0, 0);
    }

    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26: // INTN
                r.ReadByte();
                switch (r.ReadByte())
                {
                    case 0: return null;
                    case 1: return (long)r.ReadByte();
                    case 2: return (long)r.ReadInt16();
                    case 4: return (long)r.ReadInt32();
                    default: return r.ReadInt64();
                }
            case 0x6F: // DATETIMN
                r.ReadByte();
                if (r.ReadByte() == 0)
                    return null;
                int days = r.ReadInt32();
                return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0));
            case 0xE7: // NVARCHAR
            case 0xEF: // NCHAR
            case 0xA7: // VARCHAR
            case 0xAF: // CHAR
            case 0x23: // TEXT
            case 0x63: // NTEXT
                bool isLong = type == 0x23 || type == 0x63;
                bool plp = !isLong && r.ReadUInt16() == 0xFFFF;
                if (isLong)
                    r.ReadInt32();
                r.ReadBytes(5); // collation: always the one this server announced
                int length = plp ? 0 : isLong ? r.ReadInt32() : r.ReadUInt16();
                bool isNull = !plp && length == (isLong ? -1 : 0xFFFF);
                byte[] bytes = plp ? ReadPlp(r) : isNull ? null : r.ReadBytes(length);
                if (bytes == null)
                    return null;
                return (type == 0xE7 || type == 0xEF || type == 0x63 ? Encoding.Unicode : Encoding.GetEncoding(936)).GetString(bytes);
            default:
                throw new InvalidDataException("unsupported parameter type 0x" + type.ToString("X2"));
        }
    }

    static byte[] ReadPlp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue)
            return null;
        var data = new MemoryStream();
        for (int chunk; (chunk = r.ReadInt32()) != 0;)
            data.Write(r.ReadBytes(chunk));
        return data.ToArray();
    }
}

/// <summary>Builds a little-endian token stream.</summary>
class TokenWriter
{
    readonly MemoryStream buffer = new MemoryStream();

    public byte[] ToArray() => buffer.ToArray();
    public void Byte(byte b) => buffer.WriteByte(b);
    public void Bytes(byte[] b) => buffer.Write(b);
    public void Short(int v) => Bytes(BitConverter.GetBytes((ushort)v));
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVarChar(string s) { Short(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    /// <summary>A token whose body follows a two-byte length.</summary>
    public void Token(byte token, Action<TokenWriter> body)
    {
        Byte(token);
        var inner = new TokenWriter();
        body(inner);
        Short((int)inner.buffer.Length);
        Bytes(inner.ToArray());
    }

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    public void Done(byte token, int status, int command, long rows)
    {
        Byte(token);
        Short(status);
        Short(command);
        Long(rows);
    }
}
