// SQL Server stand-in (not part of the library): one TDS session over one PostgreSQL connection.
using System.Net.Sockets;
using System.Text;
using Npgsql;
using Npgsql.Schema;
using NpgsqlTypes;

namespace SqlServerStandIn;

sealed record Param(string Name, byte Status, TdsType Type, object Value);
sealed record Col(string Name, TdsType Type);
sealed record Proc(string Name, string[] Args, string[] Types);

sealed class Session(TcpClient tcp, string pgBase)
{
    NpgsqlConnection pg;
    bool inTx; long txId;
    readonly Dictionary<string, Proc> procs = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<uint, Dictionary<short, string>> domains = [];

    public void Run()
    {
        using var s = tcp.GetStream();
        try
        {
            while (Tds.Read(s) is var (type, _, body))
            {
                var w = new TdsWriter(); bool ok = true;
                switch (type)
                {
                    case 0x12: Prelogin(w); break;
                    case 0x10: ok = Login(body, w); break;
                    case 0x01: Batch(body, w); break;
                    case 0x03: Rpc(body, w); break;
                    case 0x0E: Tm(body, w); break;
                    // An attention is acknowledged with a DONE carrying the attention flag, but
                    // nothing is cancelled: each request has already run to completion before the
                    // next message is read, whereas SQL Server stops the request in progress.
                    case 0x06: w.Done(0xFD, 0x20); break;
                    default: return;
                }
                Tds.Send(s, w.ToArray());
                if (!ok) return;
            }
        }
        catch (Exception e) when (e is IOException or SocketException) { }
        catch (Exception e) { Program.Log("session ended: " + e); }
        finally { pg?.Dispose(); tcp.Dispose(); }
    }

    /// <summary>
    /// Encryption is reported as not supported, so a client that requires encryption cannot
    /// connect, unlike SQL Server, which can offer TLS.
    /// </summary>
    static void Prelogin(TdsWriter w)
    {
        // VERSION 13.0.4218, ENCRYPTION NOT_SUP, INSTOPT, THREADID (empty), MARS off
        (int tok, byte[] data)[] o = [(0, [13, 0, 0x10, 0x7A, 0, 0]), (1, [2]), (2, [0]), (3, []), (4, [0])];
        int off = o.Length * 5 + 1;
        foreach (var (tok, data) in o) { w.U8(tok); w.U8(off >> 8); w.U8(off & 0xFF); w.U8(0); w.U8(data.Length); off += data.Length; }
        w.U8(0xFF);
        foreach (var (_, data) in o) w.Bytes(data);
    }

    bool Login(byte[] b, TdsWriter w)
    {
        string Str(int at, bool pwd = false)
        {
            int off = BitConverter.ToUInt16(b, at), n = BitConverter.ToUInt16(b, at + 2) * 2;
            var d = b.AsSpan(off, n).ToArray();
            if (pwd) for (int i = 0; i < d.Length; i++) { int x = d[i] ^ 0xA5; d[i] = (byte)((x << 4 | x >> 4) & 0xFF); }
            return Encoding.Unicode.GetString(d);
        }
        string user = Str(40), pass = Str(44, true), app = Str(48), db = Str(68);
        // With no database named in the login, the session opens the PostgreSQL database postgres,
        // whereas SQL Server would use the login's default database.
        if (db == "") db = "postgres";
        var cs = new NpgsqlConnectionStringBuilder(pgBase) { Username = user, Password = pass, Database = db, Pooling = false, ApplicationName = app };
        try { pg = new NpgsqlConnection(cs.ConnectionString); pg.Open(); }
        catch (Exception e)
        {
            Program.Log($"login {user}/{db} refused: {e.Message}");
            if (e is PostgresException { SqlState: "3D000" })
                w.Message(true, 4060, 11, $"Cannot open database \"{db}\" requested by the login. The login failed.");
            w.Message(true, 18456, 14, $"Login failed for user '{user}'.");
            w.Done(0xFD, 0x02);
            return false;
        }
        w.EnvChange(1, db, "master");
        w.Message(false, 5701, 0, $"Changed database context to '{db}'.");
        w.EnvChange(7, Tds.Collation, []);
        w.EnvChange(2, "us_english", "");
        w.Token(0xAD, x => { x.U8(1); x.Bytes([0x74, 0, 0, 4]); x.BVarChar("Microsoft SQL Server"); x.Bytes([13, 0, 0x10, 0x7A]); });
        // The packet size the client asks for is accepted as is, yet Tds.Send always cuts replies
        // at 4096 bytes; SQL Server sends packets of the size it agrees to.
        w.EnvChange(4, BitConverter.ToInt32(b, 8).ToString(), "4096");
        w.Done(0xFD, 0);
        return true;
    }

    static TdsReader Body(byte[] b) { var r = new TdsReader(b); r.Pos = (int)r.U32(); return r; } // skips ALL_HEADERS

    void Batch(byte[] b, TdsWriter w)
    {
        var r = Body(b);
        string sql = r.Ucs2((b.Length - r.Pos) / 2);
        try { foreach (var st in Rewrite.ToPg(sql)) Exec(w, st, [], 0xFD); w.Done(0xFD, 0); }
        catch (Exception e) { Error(w, e); w.Done(0xFD, 0x02); }
    }

    void Tm(byte[] b, TdsWriter w)
    {
        var r = Body(b);
        int req = r.U16();
        try
        {
            if (req == 5)
            {
                int iso = r.U8();
                // TDS isolation levels map onto PostgreSQL's: snapshot becomes REPEATABLE READ,
                // and read uncommitted, like any other unlisted value, becomes READ COMMITTED, so
                // behaviour under concurrency follows PostgreSQL rather than SQL Server.
                Sql("BEGIN ISOLATION LEVEL " + (iso switch { 3 or 5 => "REPEATABLE READ", 4 => "SERIALIZABLE", _ => "READ COMMITTED" }));
                inTx = true; w.EnvChange(8, BitConverter.GetBytes(++txId), []);
            }
            else if (req is 7 or 8)
            {
                Sql(req == 7 ? "COMMIT" : "ROLLBACK");
                inTx = false; w.EnvChange(req == 7 ? 9 : 10, [], BitConverter.GetBytes(txId));
            }
            else throw new NotSupportedException("transaction manager request " + req);
            w.Done(0xFD, 0);
        }
        catch (Exception e) { Error(w, e); w.Done(0xFD, 0x02); }
    }

    void Rpc(byte[] b, TdsWriter w)
    {
        var r = Body(b);
        int n = r.U16();
        string proc = n == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Ucs2(n);
        r.U16(); // option flags
        var ps = new List<Param>();
        while (!r.End && b[r.Pos] is not (0xFF or 0x80 or 0xFE))
        {
            string name = r.BVarChar(); byte st = r.U8(); var t = r.TypeInfo();
            ps.Add(new(name, st, t, r.Value(t)));
        }
        Program.Log("RPC " + proc + "(" + string.Join(", ", ps.Select(p => p.Name + "=" + (p.Value is null ? "null" : Tds.Text(p.Value)))) + ")");
        try
        {
            var outs = proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) ? ExecuteSql(w, ps) : Call(w, proc, ps);
            w.U8(0x79); w.U32((uint)outs.status);
            int ord = 0;
            foreach (var p in ps)
            {
                ord++;
                if ((p.Status & 1) == 0) continue;
                var t = p.Type; if (t.Code == 0xAD && t.Len == 8) t.UserType = 0x50;
                w.U8(0xAC); w.U16(ord - 1); w.BVarChar(p.Name); w.U8(1); w.U32(t.UserType); w.U16(1); w.TypeInfo(t);
                w.Value(t, outs.values.TryGetValue(p.Name, out var v) ? v : p.Value);
            }
            w.Done(0xFE, 0);
        }
        catch (Exception e) { Error(w, e); w.Done(0xFE, 0x02); }
    }

    // sp_executesql: @stmt, @params (declarations), then the parameters, typed as the client sent them.
    (int status, Dictionary<string, object> values) ExecuteSql(TdsWriter w, List<Param> ps)
    {
        var args = ps.Skip(2).ToList();
        var names = args.Select(p => p.Name).ToList();
        foreach (var st in Rewrite.ToPg((string)ps[0].Value, names)) Exec(w, st, args.Select(p => Typed(p.Type, p.Value)).ToList(), 0xFF);
        // No output values come back from sp_executesql, so each output parameter is echoed to the
        // client with the value it sent, unlike SQL Server, which returns the value the statement
        // assigned.
        return (0, []);
    }

    // A procedure: CALL dbo."Name"(arg => $1, ...) with the parameters the client sent (see Program.cs).
    (int status, Dictionary<string, object> values) Call(TdsWriter w, string proc, List<Param> ps)
    {
        var parts = proc.Split('.').Select(x => x.Trim().Trim('[', ']', '"')).ToArray();
        string schema = parts.Length > 1 ? parts[^2] : "dbo", name = parts[^1];
        var info = FindProc(schema, name) ?? throw new TdsError(2812, $"Could not find stored procedure '{proc}'.");
        var sql = new StringBuilder($"CALL \"{schema}\".\"{info.Name}\"(");
        var args = new List<NpgsqlParameter>(); var pgName = new Dictionary<string, string>();
        foreach (var p in ps)
        {
            if ((p.Status & 2) != 0) continue; // default value: left out
            int k = Rewrite.IndexOf(info.Args, p.Name.TrimStart('@'));
            if (k < 0) throw new TdsError(8145, $"{p.Name} is not a parameter for procedure {name}.");
            pgName[info.Args[k]] = p.Name;
            sql.Append(args.Count > 0 ? ", " : "").Append($"\"{info.Args[k]}\" => ${args.Count + 1}");
            args.Add(Untyped(p.Value));
        }
        sql.Append(')');
        bool own = !inTx;
        if (own) Sql("BEGIN");
        try
        {
            var values = new Dictionary<string, object>(); int status = 0;
            var res = Query(sql.ToString(), args);
            var row = res.cols == null ? null : res.rows.FirstOrDefault();
            for (int i = 0; row != null && i < res.cols.Count; i++)
            {
                string c = res.cols[i].Name; object v = row[i] is DBNull ? null : row[i];
                int k = Array.IndexOf(info.Args, c);
                if (k >= 0 && info.Types[k] == "refcursor") { if (v != null) { Exec(w, $"FETCH ALL FROM \"{v}\"", [], 0xFF); Sql($"CLOSE \"{v}\""); } }
                else if (c == "_rows") { if (v != null) w.Done(0xFF, 0x11, 0xC5, Convert.ToInt64(v)); }
                else if (c == "_status") status = v == null ? 0 : Convert.ToInt32(v);
                else if (pgName.TryGetValue(c, out var client)) values[client] = v;
                else values["@" + c] = v;
            }
            if (own) Sql("COMMIT");
            return (status, values);
        }
        catch { if (own) try { Sql("ROLLBACK"); } catch { } throw; }
    }

    Proc FindProc(string schema, string name)
    {
        if (procs.TryGetValue(schema + "." + name, out var p)) return p;
        var res = Query("""
            SELECT p.proname::text, coalesce(p.proargnames, '{}'),
                   coalesce(p.proallargtypes, p.proargtypes::oid[])::regtype[]::text[]
            FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
            WHERE p.prokind = 'p' AND lower(n.nspname) = lower($1) AND lower(p.proname) = lower($2)
            ORDER BY p.proname = $2 DESC LIMIT 1
            """, [Untyped(schema), Untyped(name)]);
        if (res.rows.Count == 0) return null;
        var r = res.rows[0];
        return procs[schema + "." + name] = new((string)r[0], (string[])r[1], (string[])r[2]);
    }

    void Sql(string sql) { Program.Log(sql); using var c = new NpgsqlCommand(sql, pg); c.ExecuteNonQuery(); }

    // Runs one statement; writes its row count and rows as SQL Server does (done: DONE or DONEINPROC).
    void Exec(TdsWriter w, string sql, List<NpgsqlParameter> ps, byte done)
    {
        var res = Query(sql, ps);
        int cmd = res.type switch { StatementType.Insert => 0xC3, StatementType.Delete => 0xC4, StatementType.Update => 0xC5, _ => 0 };
        if (cmd != 0) w.Done(done, 0x11, cmd, res.affected);
        if (res.cols == null) return;
        w.U8(0x81); w.U16(res.cols.Count);
        foreach (var c in res.cols) { w.U32(c.Type.UserType); w.U16(0x0009); w.TypeInfo(c.Type); w.BVarChar(c.Name); }
        foreach (var row in res.rows) { w.U8(0xD1); for (int i = 0; i < row.Length; i++) w.Value(res.cols[i].Type, row[i]); }
        w.Done(done, 0x11, 0xC1, res.rows.Count);
    }

    (List<Col> cols, List<object[]> rows, StatementType type, long affected) Query(string sql, List<NpgsqlParameter> ps)
    {
        Program.Log(sql);
        using var c = new NpgsqlCommand(sql, pg);
        c.Parameters.AddRange(ps.ToArray());
        List<Col> cols = null; var rows = new List<object[]>(); System.Collections.ObjectModel.ReadOnlyCollection<NpgsqlDbColumn> schema = null;
        StatementType type; long affected;
        using (var r = c.ExecuteReader())
        {
            if (r.FieldCount > 0)
            {
                schema = r.GetColumnSchema();
                while (r.Read()) { var v = new object[r.FieldCount]; r.GetValues(v); rows.Add(v); }
            }
            type = r.Statements[0].StatementType; affected = r.RecordsAffected;
        }
        var doms = schema != null && schema.Any(s => s.TableOID == 0 && s.TypeOID == 21)
            && System.Text.RegularExpressions.Regex.IsMatch(sql, @"^\s*SELECT\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase) ? ComputedDomains(sql) : null;
        if (schema != null) cols = schema.Select((s, i) => ColFor(s, rows, i, doms?.GetValueOrDefault((short)(i + 1)))).ToList();
        return (cols, rows, type, affected);
    }

    // PostgreSQL reports a computed column of a domain (MIN of a tinyint) as its base type: the domains of a
    // SELECT's columns, read from a temporary view of it (parameters as NULL), rolled back at once.
    Dictionary<short, string> ComputedDomains(string sql)
    {
        var m = new Dictionary<short, string>();
        Sql(inTx ? "SAVEPOINT standin_types" : "BEGIN");
        try
        {
            Sql("CREATE TEMP VIEW standin_types AS " + System.Text.RegularExpressions.Regex.Replace(sql, @"\$\d+\b", "NULL"));
            using var c = new NpgsqlCommand("SELECT a.attnum, t.typname::text FROM pg_attribute a JOIN pg_type t ON t.oid = a.atttypid " +
                "WHERE a.attrelid = 'standin_types'::regclass AND t.typtype = 'd'", pg);
            using var r = c.ExecuteReader();
            while (r.Read()) m[r.GetInt16(0)] = r.GetString(1);
        }
        catch (PostgresException e) { Program.Log("no column types: " + e.Message); }
        finally { Sql(inTx ? "ROLLBACK TO SAVEPOINT standin_types" : "ROLLBACK"); }
        return m;
    }

    // The SQL Server type of a result column: a "name::sqltype" hint, a domain of the table column, or the base type.
    Col ColFor(NpgsqlDbColumn s, List<object[]> rows, int i, string domain = null)
    {
        string name = s.ColumnName; TdsType t = null;
        int h = name.IndexOf("::", StringComparison.Ordinal);
        if (h >= 0) { t = TdsType.FromSqlName(name[(h + 2)..]); name = name[..h]; }
        if (t == null && s.TableOID != 0 && Domain(s.TableOID, (short)s.ColumnAttributeNumber) is string d) t = TdsType.FromSqlName(d);
        if (t == null && domain != null) t = TdsType.FromSqlName(domain);
        IEnumerable<object> vals = rows.Select(r => r[i]).Where(v => v is not DBNull);
        t ??= s.TypeOID switch
        {
            21 => TdsType.Int(2), 23 => TdsType.Int(4), 20 => TdsType.Int(8), 16 => TdsType.FromSqlName("bit"),
            1700 => s.NumericScale is int sc && s.NumericPrecision is int pr && pr > 0 ? TdsType.Dec(pr, sc)
                : TdsType.Dec(38, vals.Select(v => (int)((decimal)v).Scale).DefaultIfEmpty(0).Max()),
            1114 or 1184 => TdsType.FromSqlName("datetime"), 1082 => TdsType.FromSqlName("date"),
            2950 => TdsType.FromSqlName("uniqueidentifier"), 700 => TdsType.FromSqlName("real"), 701 => TdsType.FromSqlName("float"),
            17 => TdsType.Bin(vals.Select(v => ((byte[])v).Length).DefaultIfEmpty(0).Max()),
            1043 or 1042 when s.ColumnSize is int n and > 0 => TdsType.NVar(n),
            _ => TdsType.NVar(vals.Select(v => Tds.Text(v).Length).DefaultIfEmpty(0).Max()),
        };
        if (t.Code == 0xE7 && !t.Plp) t.Len = Math.Max(t.Len, 2);
        if (t.Code == 0xA5 && !t.Plp) t.Len = Math.Max(t.Len, 1);
        return new(name, t);
    }

    string Domain(uint table, short att)
    {
        if (!domains.TryGetValue(table, out var m))
        {
            domains[table] = m = [];
            using var c = new NpgsqlCommand("SELECT a.attnum, t.typname::text FROM pg_attribute a JOIN pg_type t ON t.oid = a.atttypid WHERE a.attrelid = $1 AND t.typtype = 'd'", pg);
            c.Parameters.Add(new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Oid, Value = table });
            using var r = c.ExecuteReader();
            while (r.Read()) m[r.GetInt16(0)] = r.GetString(1);
        }
        return m.GetValueOrDefault(att);
    }

    // sp_executesql parameters keep the type the client sent.
    static NpgsqlParameter Typed(TdsType t, object v)
    {
        if (t.Code == 0xF3) return Untyped(v);
        var (type, val) = t.Code switch
        {
            0x26 => t.Len <= 2 ? (NpgsqlDbType.Smallint, v == null ? null : Convert.ToInt16(v)) : t.Len == 4 ? (NpgsqlDbType.Integer, v == null ? null : Convert.ToInt32(v)) : (NpgsqlDbType.Bigint, v),
            0x68 => (NpgsqlDbType.Boolean, v), 0x6C or 0x6A => (NpgsqlDbType.Numeric, v),
            0x6F or 0x2A => (NpgsqlDbType.Timestamp, v), 0x28 => (NpgsqlDbType.Date, v), 0x24 => (NpgsqlDbType.Uuid, v),
            0xA5 or 0xAD => (NpgsqlDbType.Bytea, v), 0x6D => (NpgsqlDbType.Double, v == null ? null : Convert.ToDouble(v)),
            _ => (NpgsqlDbType.Text, v)
        };
        return new NpgsqlParameter { NpgsqlDbType = type, Value = val ?? DBNull.Value };
    }

    // Procedure parameters go as text of unknown type, so PostgreSQL converts them to the declared types.
    static NpgsqlParameter Untyped(object v) => new() { NpgsqlDbType = NpgsqlDbType.Unknown, Value = v == null ? DBNull.Value : PgText(v) };

    static string PgText(object v) => v switch
    {
        bool b => b ? "1" : "0",
        byte[] d => "\\x" + Convert.ToHexString(d),
        List<object> l => "{" + string.Join(",", l.Select(x => x == null ? "NULL" : "\"" + PgText(x).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"")) + "}",
        _ => Tds.Text(v)
    };

    static void Error(TdsWriter w, Exception e)
    {
        Program.Log("error: " + e.Message);
        var (n, text) = e switch
        {
            TdsError t => (t.Number, t.Message),
            PostgresException p => (p.SqlState switch
            {
                "23505" => 2627, "23503" => 547, "23502" => 515, "42P01" => 208, "42703" => 207, "42883" => 2812,
                "42601" => 102, "22012" => 8134, "40001" or "40P01" => 1205, _ => 50000
            }, p.MessageText),
            _ => (50000, e.Message)
        };
        // Every error is sent with severity 16, while SQL Server uses its own severity per error
        // (a deadlock, 1205, has 13); PostgreSQL errors with no mapped SQLSTATE all become number
        // 50000.
        w.Message(true, n, 16, text);
    }
}

sealed class TdsError(int number, string message) : Exception(message) { public int Number = number; }
