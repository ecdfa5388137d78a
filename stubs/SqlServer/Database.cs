// Part of the SQL Server stand-in (see Program.cs): turns the T-SQL forms that the WELBEZO DAL
// and its schema use into SQLite, runs them, and writes what SQLite answers as TDS tokens.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

/// <summary>The SQLite file behind the stand-in, and the procedures that its schema created.</summary>
class Database
{
    /// <summary>One text form for every datetime, so that text comparisons order them.</summary>
    public const string TimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
    public readonly string ConnectionString;
    public readonly Dictionary<string, string> Procedures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public Database(string file, string schema)
    {
        // Unlike SQL Server, whose databases outlive a restart, the data file is deleted at each
        // start, so every run begins with only what the schema creates.
        File.Delete(file);
        ConnectionString = new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString();
        using var conn = new SqliteConnection(ConnectionString);
        conn.Open();
        foreach (string batch in Regex.Split(schema, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            var proc = Regex.Match(batch, @"\bCREATE\s+PROC(?:EDURE)?\s+(\w+)(.*?)\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (proc.Success)
            {
                // Only the name and the text after the first AS are kept: the parameter list is
                // dropped and the body is not checked until a call runs it, whereas SQL Server
                // parses a procedure when it is created.
                Procedures[proc.Groups[1].Value] = proc.Groups[3].Value;
                continue;
            }
            using var cmd = conn.CreateCommand();
            cmd.CommandText = Translate(batch);
            if (cmd.CommandText.Length > 0)
                cmd.ExecuteNonQuery();
        }
    }

    public static string Translate(string sql)
    {
        sql = sql.Trim().TrimEnd(';');
        sql = Regex.Replace(sql, @"\bgetdate\(\)", "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)\s+primary\s+key", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bN'", "'");
        // Alias= CASE ... End  becomes  CASE ... End AS Alias
        sql = Regex.Replace(sql, @"(\w+)\s*=\s*(CASE\b.*?\bEnd\b)", "$2 AS $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        var top = Regex.Match(sql, @"^select\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
        if (top.Success)
            sql = "select " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
        return sql;
    }
}

/// <summary>The SQLite connection and transaction of one client connection.</summary>
class Session : IDisposable
{
    const byte Done = 0xFD, DoneInProc = 0xFF;
    readonly Database db;
    readonly SqliteConnection conn;
    SqliteTransaction tx;

    public Session(Database db)
    {
        this.db = db;
        conn = new SqliteConnection(db.ConnectionString);
        conn.Open();
    }

    public void Dispose()
    {
        tx?.Dispose();
        conn.Dispose();
    }

    public void Begin() => tx = conn.BeginTransaction();

    public void End(bool commit)
    {
        if (commit)
            tx.Commit();
        else
            tx.Rollback();
        tx.Dispose();
        tx = null;
    }

    public void Batch(string sql, TokenWriter w) => Execute(sql, Enumerable.Empty<KeyValuePair<string, object>>(), w, false);

    public void Procedure(string name, IEnumerable<KeyValuePair<string, object>> parameters, TokenWriter w)
    {
        if (db.Procedures.TryGetValue(name, out string body))
            Execute(body, parameters, w, true);
        else
            Error(w, DoneInProc, "Could not find stored procedure '" + name + "'.");
    }

    /// <summary>Runs the statements; each result set, then the count of changed rows.</summary>
    public void Execute(string sql, IEnumerable<KeyValuePair<string, object>> parameters, TokenWriter w, bool inProc)
    {
        byte done = inProc ? DoneInProc : Done;
        try
        {
            using var cmd = conn.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = Database.Translate(sql);
            foreach (var p in parameters)
                cmd.Parameters.AddWithValue(p.Key, p.Value is DateTime d ? d.ToString(Database.TimeFormat, CultureInfo.InvariantCulture) : p.Value ?? DBNull.Value);
            using var reader = cmd.ExecuteReader();
            do
            {
                if (reader.FieldCount > 0)
                    WriteResult(reader, w, done);
            } while (reader.NextResult());
            int changed = reader.RecordsAffected;
            w.Done(done, changed >= 0 ? 0x10 : 0, 0, Math.Max(changed, 0));
        }
        catch (Exception e)
        {
            Error(w, done, e.Message);
        }
    }

    static void Error(TokenWriter w, byte done, string message)
    {
        w.Token(0xAA, t =>
        {
            // Every error gets number 50000, state 1 and severity 16 with the SQLite message,
            // unlike SQL Server, which sends the number and text of the actual error.
            t.Int(50000);
            t.Byte(1);
            t.Byte(16);
            t.USVarChar(message);
            t.BVarChar("WELBEZO");
            t.BVarChar("");
            t.Int(1);
        });
        w.Done(done, 0x02, 0, 0);
    }

    /// <summary>COLMETADATA and ROW tokens: int columns as int, datetime columns as datetime,
    /// everything else as nvarchar(max).</summary>
    static void WriteResult(SqliteDataReader reader, TokenWriter w, byte done)
    {
        int n = reader.FieldCount;
        var kinds = new char[n];
        w.Byte(0x81);
        w.Short(n);
        for (int i = 0; i < n; i++)
        {
            string type = reader.GetDataTypeName(i).ToUpperInvariant();
            // Any column that is neither integer nor date is sent as nvarchar(max), and integers
            // always as a 4-byte int, whereas SQL Server describes each column by its declared
            // type.
            kinds[i] = type.Contains("INT") ? 'i' : type.Contains("DATE") ? 'd' : 's';
            w.Int(0);
            w.Short(0x0001); // nullable
            if (kinds[i] == 'i')
                w.Bytes(new byte[] { 0x26, 4 });
            else if (kinds[i] == 'd')
                w.Bytes(new byte[] { 0x6F, 8 });
            else
            {
                w.Bytes(new byte[] { 0xE7, 0xFF, 0xFF });
                w.Bytes(TdsConnection.Collation);
            }
            w.BVarChar(reader.GetName(i));
        }
        int rows = 0;
        for (; reader.Read(); rows++)
        {
            w.Byte(0xD1);
            for (int i = 0; i < n; i++)
            {
                object value = reader.GetValue(i);
                if (value is DBNull)
                {
                    if (kinds[i] == 's')
                        w.Long(-1);
                    else
                        w.Byte(0);
                }
                else if (kinds[i] == 'i')
                {
                    w.Byte(4);
                    w.Int(Convert.ToInt32(value));
                }
                else if (kinds[i] == 'd')
                {
                    var time = DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    w.Byte(8);
                    w.Int((time.Date - new DateTime(1900, 1, 1)).Days);
                    w.Int((int)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
                }
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                    w.Long(text.Length);
                    if (text.Length > 0)
                    {
                        w.Int(text.Length);
                        w.Bytes(text);
                    }
                    w.Int(0);
                }
            }
        }
        w.Done(done, 0x11, 0xC1, rows);
    }
}
