// The SQL Server stand-in for this project: runs T-SQL batches and stored procedures on one
// PostgreSQL connection per client connection, and hands back typed result sets.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn;

// A result column: T is i int, I bigint, s smallint, b bit, d decimal(Prec,Scale), f float, r real,
// t datetime, n nvarchar(4000), N nvarchar(max), x varbinary(max).
sealed class Col { public string Name; public char T; public byte Prec, Scale; public uint Table; public int Att; public bool Aliased; }

// One statement's outcome: a result set (Cols != null) or a row count (Count >= 0, Cmd = TDS command).
sealed class Result { public List<Col> Cols; public List<object[]> Rows; public long Count = -1; public ushort Cmd; }

sealed class Frame
{
    public Dictionary<string, string> Vars = new(StringComparer.OrdinalIgnoreCase);
    public int Ret; public bool Returned;
}

sealed class Session : IDisposable
{
    public static string ConnString;
    // Table oid -> attnum -> the column's comment, which CREATE TABLE sets to its declared name (+ ":bit" for bit).
    static readonly ConcurrentDictionary<uint, Dictionary<int, string>> Tables = new();
    static readonly CultureInfo CI = CultureInfo.InvariantCulture;
    static readonly HashSet<string> AutoNames = new() // PostgreSQL's names for unnamed expressions; SQL Server leaves them blank
    { "?column?", "count", "max", "min", "sum", "avg", "to_char", "to_timestamp", "coalesce", "replace", "substring", "case", "getdate", "tds_identity", "len", "upper", "lower", "ltrim", "rtrim", "int4", "numeric", "text", "varchar", "timestamp", "year", "month", "day" };

    readonly NpgsqlConnection pg;
    public bool InTx;
    long rowCount;
    int depth;

    public Session() { pg = new NpgsqlConnection(ConnString); pg.Open(); }

    public void Dispose()
    {
        try { if (InTx) Exec("ROLLBACK"); } catch (Exception) { }
        pg.Dispose();
    }

    public void ReloadTypes() => pg.ReloadTypes();
    public void Exec(string sql) { using var c = new NpgsqlCommand(sql, pg); c.ExecuteNonQuery(); }
    public void Begin() { if (!InTx) Exec("BEGIN"); InTx = true; }
    public void Commit() { try { if (InTx) Exec("COMMIT"); } finally { InTx = false; } }
    public void Rollback() { try { if (InTx) Exec("ROLLBACK"); } finally { InTx = false; } }

    // A T-SQL batch; vars holds sp_executesql's parameters as SQL literals. Returns the RETURN value.
    public int RunBatch(string sql, Dictionary<string, string> vars, List<Result> o)
    {
        var t = Lexer.Lex(sql);
        if (t.Count == 0) return 0;
        // The text after AS is stored as the body without being parsed, so a syntax error in it
        // shows only when the procedure is called, unlike SQL Server, which rejects it at CREATE
        // PROCEDURE.
        if (t.Count > 1 && (t[0].Is("CREATE") || t[0].Is("ALTER")) && (t[1].Is("PROC") || t[1].Is("PROCEDURE")))
        {
            DefineProc(sql, t);
            o.Add(new Result());
            return 0;
        }
        var f = new Frame();
        foreach (var kv in vars) f.Vars[kv.Key] = kv.Value;
        Run(Parser.Parse(t), f, o);
        return f.Ret;
    }

    // A stored procedure call; args are (name or null for positional, SQL literal or null for default).
    public int CallProc(string name, List<(string Name, string Value)> args, List<Result> o)
    {
        if (++depth > 32) { depth = 0; throw new SqlError("Maximum stored procedure nesting level exceeded (limit 32)."); }
        try
        {
            var row = Rows("SELECT params, body FROM tds_procs WHERE name = " + Rewriter.Str(name));
            if (row.Count == 0) throw new SqlError($"Could not find stored procedure '{name}'.");
            var ps = ParseParams((string)row[0][0]);
            var f = new Frame();
            int pos = 0;
            foreach (var (n, v) in args)
            {
                int i = n == null ? pos++ : ps.FindIndex(p => p.Name.Equals(n, StringComparison.OrdinalIgnoreCase));
                if (i < 0 || i >= ps.Count)
                    throw new SqlError(n == null ? $"Procedure or function {name} has too many arguments specified." : $"{n} is not a parameter for procedure {name}.");
                if (v != null) f.Vars[ps[i].Name] = ps[i].Text && decimal.TryParse(v.Trim('(', ')'), NumberStyles.Float, CI, out _) ? Rewriter.Str(v.Trim('(', ')')) : v;
            }
            // A parameter that got no argument and has no default is silently set to NULL here,
            // unlike SQL Server, which fails the call with an error saying the procedure expects
            // that parameter.
            foreach (var p in ps) f.Vars.TryAdd(p.Name, p.Default ?? "NULL");
            Run(Parser.Parse(Lexer.Lex((string)row[0][1])), f, o);
            return f.Ret;
        }
        finally { depth--; }
    }

    void Run(List<Node> nodes, Frame f, List<Result> o)
    {
        foreach (var n in nodes)
        {
            if (f.Returned) return;
            if (n.Body != null) Run(n.Body, f, o);
            else if (n.Cond != null)
            {
                var c = Rows("SELECT CASE WHEN " + NewRw(f).Rewrite(n.Cond) + " THEN 1 ELSE 0 END");
                var next = Convert.ToInt32(c[0][0]) == 1 ? n.Then : n.Else;
                if (next != null) Run(new List<Node> { next }, f, o);
            }
            else Stmt(n.T, f, o);
        }
    }

    void Stmt(List<Tok> t, Frame f, List<Result> o)
    {
        string k = t[0].Up;
        var rw = NewRw(f);
        switch (k)
        {
            // These options have no effect in this stub, unlike SQL Server, where SET NOCOUNT ON
            // suppresses row-count messages and SET IDENTITY_INSERT ON is required before explicit
            // values go into an identity column.
            case "SET": // SET @v = expr; other SET options (NOCOUNT, IDENTITY_INSERT, ...) do nothing here
                if (t.Count > 2 && t[1].Kind == K.Var && t[2].Text == "=") f.Vars[t[1].Text] = Eval(t.GetRange(3, t.Count - 3), f);
                return;
            case "DECLARE":
                foreach (var (a, b) in Lexer.SplitCommas(t, 1, t.Count))
                {
                    if (t[a].Kind != K.Var) throw new SqlError("Incorrect syntax near DECLARE.");
                    int eq = t.FindIndex(a, b - a, x => x.Kind == K.Op && x.Text == "=");
                    f.Vars[t[a].Text] = eq < 0 ? "NULL" : Eval(t.GetRange(eq + 1, b - eq - 1), f);
                }
                return;
            // These statements are skipped, unlike SQL Server: PRINT sends no message, USE
            // switches no database, GRANT changes no permission, and BEGIN TRAN, COMMIT and
            // ROLLBACK inside a batch leave the transaction state alone, which only Begin, Commit
            // and Rollback change.
            case "PRINT": case "USE": case "BEGIN": case "COMMIT": case "ROLLBACK": case "GRANT":
                return;
            case "RETURN":
                f.Ret = t.Count > 1 ? Convert.ToInt32(Rows("SELECT " + rw.Rewrite(t.GetRange(1, t.Count - 1)))[0][0], CI) : 0;
                f.Returned = true;
                return;
            case "EXEC": case "EXECUTE":
                Call(t, 1, f, o);
                return;
            // SQL Server runs WHILE loops; this stub rejects every batch that reaches one.
            case "WHILE":
                throw new SqlError("WHILE is not supported by the SQL Server stand-in.");
            // A missing procedure deletes no row and raises no error here, unlike SQL Server,
            // which fails DROP PROCEDURE on a name that does not exist.
            case "DROP" when t.Count > 2 && (t[1].Is("PROC") || t[1].Is("PROCEDURE")):
                Rows("DELETE FROM tds_procs WHERE name = " + Rewriter.Str(t[^1].Text) + " RETURNING 1");
                o.Add(new Result());
                return;
            case "SELECT" when AssignAt(t) > 0:
                SelectAssign(t, AssignAt(t), f);
                return;
            case "CREATE" when t.Count > 1 && t[1].Is("TABLE"):
                Run(rw.CreateTable(t), k, rw, o);
                return;
            case "INSERT":
                Run(rw.Insert(t), k, rw, o);
                return;
            case "SELECT": case "UPDATE": case "DELETE": case "CREATE": case "DROP": case "ALTER": case "TRUNCATE": case "WITH":
                Run(rw.Rewrite(t), k, rw, o);
                return;
            default: // a batch that starts with a procedure's name calls it
                if (t[0].Kind is K.Id or K.QId) { Call(t, 0, f, o); return; }
                throw new SqlError($"Incorrect syntax near '{t[0].Text}'.");
        }
    }

    // EXEC [@r =] name [@p =] value [OUTPUT], ...
    void Call(List<Tok> t, int i, Frame f, List<Result> o)
    {
        string ret = null;
        if (i + 1 < t.Count && t[i].Kind == K.Var && t[i + 1].Text == "=") { ret = t[i].Text; i += 2; }
        string name = null;
        for (; i < t.Count && (t[i].Kind is K.Id or K.QId or K.Dot); i++) if (t[i].Kind != K.Dot) name = t[i].Text;
        if (name == null) throw new SqlError("Incorrect syntax near EXEC.");
        var args = new List<(string, string)>();
        foreach (var (a0, b0) in Lexer.SplitCommas(t, i, t.Count))
        {
            int a = a0, b = b0;
            string pn = null;
            if (b - a > 2 && t[a].Kind == K.Var && t[a + 1].Text == "=") { pn = t[a].Text; a += 2; }
            // OUTPUT is dropped and the value is passed in only: the called procedure's frame is
            // discarded, so the caller's variable never receives the output value, unlike SQL
            // Server, which assigns OUTPUT parameters on return.
            if (b - a > 1 && (t[b - 1].Is("OUTPUT") || t[b - 1].Is("OUT"))) b--;
            string v = b - a == 1 && t[a].Is("DEFAULT") ? null
                : b - a == 1 && t[a].Kind == K.Var ? NewRw(f).Var(t[a].Text)
                : Const(t, a, b) ?? Eval(t.GetRange(a, b - a), f);
            args.Add((pn, v));
        }
        int r = CallProc(name, args, o);
        if (ret != null) f.Vars[ret] = r.ToString(CI);
    }

    // Index of the first "@v =" in "SELECT [TOP n] @v = ...", else -1.
    static int AssignAt(List<Tok> t)
    {
        int i = 1;
        if (i < t.Count && t[i].Is("TOP")) i += t.Count > i + 1 && t[i + 1].Kind == K.LP ? 4 : 2;
        return i + 1 < t.Count && t[i].Kind == K.Var && t[i + 1].Kind == K.Op && t[i + 1].Text == "=" ? i : -1;
    }

    // SELECT @a = expr, @b = expr [FROM ...]: the last row's values.
    void SelectAssign(List<Tok> t, int at, Frame f)
    {
        int end = t.Count, d = 0;
        for (int j = at; j < t.Count; j++)
        {
            if (t[j].Kind == K.LP) d++; else if (t[j].Kind == K.RP) d--;
            else if (d == 0 && (t[j].Is("FROM") || t[j].Is("WHERE") || t[j].Is("GROUP") || t[j].Is("ORDER"))) { end = j; break; }
        }
        var q = t.GetRange(0, at);
        var names = new List<string>();
        foreach (var (a, b) in Lexer.SplitCommas(t, at, end))
        {
            if (t[a].Kind != K.Var || b - a < 3 || t[a + 1].Text != "=")
                throw new SqlError("A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
            if (names.Count > 0) q.Add(new Tok(K.Comma, ","));
            names.Add(t[a].Text);
            q.AddRange(t.GetRange(a + 2, b - a - 2));
        }
        q.AddRange(t.GetRange(end, t.Count - end));
        var rows = Rows(NewRw(f).Rewrite(q));
        if (rows.Count > 0) for (int n = 0; n < names.Count; n++) f.Vars[names[n]] = Lit(rows[^1][n]);
        rowCount = rows.Count;
    }

    string Eval(List<Tok> expr, Frame f)
    {
        if (expr.Count == 0) throw new SqlError("Incorrect syntax near '='.");
        return Const(expr, 0, expr.Count) ?? Lit(Rows("SELECT " + NewRw(f).Rewrite(expr))[0][0]);
    }

    // A literal written in T-SQL as an SQL literal, or null when it is not a plain literal.
    static string Const(List<Tok> t, int a, int b)
    {
        if (b - a == 1 && t[a].Kind == K.Str) return Rewriter.Str(t[a].Text);
        if (b - a == 1 && t[a].Kind == K.Num) return t[a].Text;
        if (b - a == 1 && t[a].Is("NULL")) return "NULL";
        if (b - a == 2 && t[a].Text == "-" && t[a + 1].Kind == K.Num) return "(-" + t[a + 1].Text + ")";
        return null;
    }

    Rewriter NewRw(Frame f) => new()
    {
        Var = n => f.Vars.TryGetValue(n, out var v) ? v : throw new SqlError($"Must declare the scalar variable \"{n}\"."),
        SysVar = n => n switch
        {
            "@@IDENTITY" => "tds_identity()",
            "@@ROWCOUNT" => rowCount.ToString(CI),
            "@@ERROR" => "0",
            "@@TRANCOUNT" => InTx ? "1" : "0",
            "@@VERSION" => "'SQL Server stand-in on PostgreSQL'",
            _ => throw new SqlError($"{n} is not supported by the SQL Server stand-in.")
        },
        InsertCols = table =>
        {
            string s = Rewriter.Str(table), seq = $"pg_get_serial_sequence({s}, attname)";
            var r = Rows($"SELECT string_agg(CASE WHEN {seq} IS NULL THEN quote_ident(attname) END, ', ' ORDER BY attnum), bool_or({seq} IS NOT NULL) "
                + $"FROM pg_attribute WHERE attrelid = to_regclass({s}) AND attnum > 0 AND NOT attisdropped");
            return r.Count > 0 && r[0][1] is true ? "(" + r[0][0] + ")" : null;
        }
    };

    // CREATE PROCEDURE name [(] @p type [= default] [OUTPUT], ... [)] [WITH ...] AS body
    void DefineProc(string sql, List<Tok> t)
    {
        int i = 2;
        string name = null;
        for (; i < t.Count && (t[i].Kind is K.Id or K.QId or K.Dot) && !t[i].Is("AS") && !t[i].Is("WITH"); i++)
            if (t[i].Kind != K.Dot) name = t[i].Text;
        int at = -1, d = 0, with = -1;
        for (int j = i; j < t.Count && at < 0; j++)
        {
            if (t[j].Kind == K.LP) d++; else if (t[j].Kind == K.RP) d--;
            else if (d == 0 && t[j].Is("WITH") && with < 0) with = j;
            else if (d == 0 && t[j].Is("AS")) at = j;
        }
        if (name == null || at < 0) throw new SqlError("Incorrect syntax near CREATE PROCEDURE.");
        int e = with >= 0 ? with : at;
        if (i < e && t[i].Kind == K.LP && Lexer.Match(t, i, e) == e - 1) { i++; e--; }
        string ps = i < e ? sql[t[i].Pos..t[e - 1].End] : "";
        Rows($"INSERT INTO tds_procs VALUES ({Rewriter.Str(name)}, {Rewriter.Str(ps)}, {Rewriter.Str(sql[t[at].End..])}) "
            + "ON CONFLICT (name) DO UPDATE SET params = excluded.params, body = excluded.body RETURNING 1");
    }

    static List<(string Name, bool Text, string Default)> ParseParams(string s)
    {
        var t = Lexer.Lex(s);
        var r = new List<(string, bool, string)>();
        foreach (var (a, b0) in Lexer.SplitCommas(t, 0, t.Count))
        {
            int b = b0;
            if (t[a].Kind != K.Var || b - a < 2) continue;
            while (b > a && (t[b - 1].Is("OUTPUT") || t[b - 1].Is("OUT") || t[b - 1].Is("READONLY"))) b--;
            string type = (t[a + 1].Is("AS") ? t[a + 2] : t[a + 1]).Text.ToLowerInvariant();
            int eq = t.FindIndex(a, b - a, x => x.Kind == K.Op && x.Text == "=");
            string def = eq < 0 ? null : Const(t, eq + 1, b) ?? new Rewriter().Rewrite(t.GetRange(eq + 1, b - eq - 1));
            r.Add((t[a].Text, type.Contains("char") || type.Contains("text") || type == "sysname", def));
        }
        return r;
    }

    T Guard<T>(Func<T> fn)
    {
        if (!InTx) return fn();
        Exec("SAVEPOINT tds_sp");
        try { var r = fn(); Exec("RELEASE SAVEPOINT tds_sp"); return r; }
        catch (PostgresException) { Exec("ROLLBACK TO SAVEPOINT tds_sp"); Exec("RELEASE SAVEPOINT tds_sp"); throw; }
    }

    public List<object[]> Rows(string sql) => Guard(() =>
    {
        using var c = new NpgsqlCommand(sql, pg);
        using var r = c.ExecuteReader();
        var rows = new List<object[]>();
        while (r.Read()) { var v = new object[r.FieldCount]; r.GetValues(v); rows.Add(v); }
        return rows;
    });

    void Run(string sql, string kind, Rewriter rw, List<Result> o)
    {
        int first = o.Count;
        Guard(() => Read(sql, kind, rw, o));
        Describe(o.GetRange(first, o.Count - first));
    }

    int Read(string sql, string kind, Rewriter rw, List<Result> o)
    {
        using var c = new NpgsqlCommand(sql, pg);
        using var r = c.ExecuteReader();
        bool sets = false;
        do
        {
            if (r.FieldCount == 0) continue;
            var res = ReadSet(r, rw.Aliases);
            o.Add(res);
            rowCount = res.Rows.Count;
            sets = true;
        } while (r.NextResult());
        if (!sets)
        {
            var res = new Result();
            if (kind is "INSERT" or "UPDATE" or "DELETE")
            {
                res.Count = rowCount = Math.Max(0, r.RecordsAffected);
                res.Cmd = (ushort)(kind == "INSERT" ? 195 : kind == "DELETE" ? 196 : 197);
            }
            o.Add(res);
        }
        return 0;
    }

    // Columns read straight from a table get its declared name (unless aliased) and bit type.
    void Describe(List<Result> rs)
    {
        var cols = rs.Where(r => r.Cols != null).SelectMany(r => r.Cols).Where(c => c.Table != 0).ToList();
        var missing = cols.Select(c => c.Table).Where(t => !Tables.ContainsKey(t)).Distinct().ToList();
        if (missing.Count > 0)
        {
            var m = missing.ToDictionary(t => t, _ => new Dictionary<int, string>());
            foreach (var r in Rows("SELECT objoid, objsubid, description FROM pg_description WHERE classoid = 'pg_class'::regclass "
                + $"AND objsubid > 0 AND objoid IN ({string.Join(", ", missing)})"))
                m[(uint)r[0]][(int)r[1]] = (string)r[2];
            foreach (var kv in m) Tables[kv.Key] = kv.Value;
        }
        foreach (var r in rs.Where(r => r.Cols != null))
            for (int i = 0; i < r.Cols.Count; i++)
            {
                var c = r.Cols[i];
                if (c.Table == 0 || !Tables[c.Table].TryGetValue(c.Att, out var d)) continue;
                bool bit = d.EndsWith(":bit");
                if (!c.Aliased) c.Name = bit ? d[..^4] : d;
                if (!bit || c.T != 's') continue;
                c.T = 'b';
                foreach (var row in r.Rows) if (row[i] != null) row[i] = Convert.ToInt32(row[i]) != 0;
            }
    }

    static Result ReadSet(NpgsqlDataReader r, Dictionary<string, string> aliases)
    {
        int n = r.FieldCount;
        var cols = new Col[n];
        var schema = r.GetColumnSchema();
        for (int i = 0; i < n; i++)
        {
            string pn = r.GetName(i);
            var c = cols[i] = new Col { Name = aliases.TryGetValue(pn, out var a) ? a : AutoNames.Contains(pn) ? "" : pn, Aliased = a != null };
            c.Table = schema[i].TableOID;
            c.Att = schema[i].ColumnAttributeNumber ?? 0;
            var ft = r.GetFieldType(i);
            c.T = ft == typeof(int) ? 'i' : ft == typeof(long) ? 'I' : ft == typeof(short) ? 's' : ft == typeof(bool) ? 'b'
                : ft == typeof(decimal) ? 'd' : ft == typeof(double) ? 'f' : ft == typeof(float) ? 'r'
                : ft == typeof(DateTime) || ft == typeof(DateOnly) ? 't' : ft == typeof(byte[]) ? 'x' : 'n';
            var m = Regex.Match(r.GetDataTypeName(i), @"\((\d+)(?:,(\d+))?\)");
            if (c.T == 'd' && m.Success) { c.Prec = byte.Parse(m.Groups[1].Value); c.Scale = m.Groups[2].Success ? byte.Parse(m.Groups[2].Value) : (byte)0; }
        }
        var rows = new List<object[]>();
        while (r.Read())
        {
            var v = new object[n];
            for (int i = 0; i < n; i++)
            {
                if (r.IsDBNull(i)) continue;
                object x = r.GetValue(i);
                v[i] = cols[i].T switch
                {
                    't' => x is DateOnly d ? d.ToDateTime(TimeOnly.MinValue) : x,
                    'n' => x as string ?? Convert.ToString(x, CI),
                    _ => x
                };
            }
            rows.Add(v);
        }
        for (int i = 0; i < n; i++)
        {
            if (cols[i].T == 'n' && rows.Any(x => x[i] is string s && s.Length > 4000)) cols[i].T = 'N';
            if (cols[i].T == 'd' && cols[i].Prec == 0)
            {
                cols[i].Prec = 38;
                cols[i].Scale = (byte)rows.Select(x => x[i] is decimal dm ? dm.Scale : 0).DefaultIfEmpty(0).Max();
            }
        }
        return new Result { Cols = cols.ToList(), Rows = rows };
    }

    // A value as a PostgreSQL literal (strings untyped, so PostgreSQL fits them to the column they meet).
    public static string Lit(object v) => v switch
    {
        null or DBNull => "NULL",
        string s => Rewriter.Str(s),
        bool b => b ? "1" : "0",
        DateTime d => "timestamp '" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CI) + "'",
        DateOnly d => "date '" + d.ToString("yyyy-MM-dd", CI) + "'",
        byte[] b => "'\\x" + Convert.ToHexString(b) + "'::bytea",
        double x => double.IsFinite(x) ? Num(x.ToString("R", CI)) : "'NaN'::float8",
        float x => Num(x.ToString("R", CI)),
        decimal or int or long or short or byte or sbyte or uint or ushort or ulong => Num(Convert.ToString(v, CI)),
        _ => Rewriter.Str(Convert.ToString(v, CI))
    };

    static string Num(string s) => s.StartsWith('-') ? "(" + s + ")" : s;
}
