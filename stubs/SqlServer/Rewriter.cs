// The SQL Server stand-in for this project: the T-SQL lexer, the statement splitter and the
// rewriting of one T-SQL statement into PostgreSQL text.
using System.Globalization;
using System.Text;

namespace SqlServerStandIn;

enum K { Id, QId, Var, SysVar, Str, Num, Op, LP, RP, Comma, Dot, Semi, Lit }

sealed class Tok
{
    public K Kind; public string Text; public int Pos, End;
    public Tok(K k, string t, int p = 0, int e = 0) { Kind = k; Text = t; Pos = p; End = e; }
    public string Up => Kind == K.Id ? Text.ToUpperInvariant() : "";
    public bool Is(string kw) => Kind == K.Id && string.Equals(Text, kw, StringComparison.OrdinalIgnoreCase);
    public override string ToString() => Text;
}

sealed class SqlError : Exception { public SqlError(string m) : base(m) { } }

static class Lexer
{
    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i]; int st = i;
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') i++;
            if (s[i] == '\'') { var t = Quoted(s, ref i, '\''); r.Add(new Tok(K.Str, t, st, i)); continue; }
            if (c == '[') { var t = Quoted(s, ref i, ']'); r.Add(new Tok(K.QId, t, st, i)); continue; }
            if (c == '"') { var t = Quoted(s, ref i, '"'); r.Add(new Tok(K.QId, t, st, i)); continue; }
            if (c == '@' || c == '_' || c == '#' || char.IsLetter(c))
            {
                i++;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '#' or '$' or '@')) i++;
                var t = s[st..i];
                r.Add(new Tok(t.StartsWith("@@") ? K.SysVar : t[0] == '@' ? K.Var : K.Id, t, st, i));
                continue;
            }
            // Hex binary literals such as 0x1F are not recognised: they lex as the number 0
            // followed by an identifier, unlike SQL Server, which reads them as one varbinary
            // constant.
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] is '+' or '-'))
                { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                r.Add(new Tok(K.Num, s[st..i], st, i));
                continue;
            }
            i++;
            K k = c switch { '(' => K.LP, ')' => K.RP, ',' => K.Comma, '.' => K.Dot, ';' => K.Semi, _ => K.Op };
            string op = c.ToString();
            if (k == K.Op && i < n && (op + s[i]) is "<>" or "!=" or "<=" or ">=" or "::" or "||") op += s[i++];
            r.Add(new Tok(k, op, st, i));
        }
        return r;
    }

    static string Quoted(string s, ref int i, char close)
    {
        var sb = new StringBuilder();
        i++;
        while (i < s.Length)
        {
            if (s[i] == close)
            {
                if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                i++;
                return sb.ToString();
            }
            sb.Append(s[i++]);
        }
        throw new SqlError("Unclosed quotation mark after the character string '" + sb + "'.");
    }

    // Index of the ')' matching the '(' at t[i], or end when unmatched.
    public static int Match(List<Tok> t, int i, int end)
    {
        int d = 0;
        for (int j = i; j < end; j++)
        {
            if (t[j].Kind == K.LP) d++;
            else if (t[j].Kind == K.RP && --d == 0) return j;
        }
        return end;
    }

    // Ranges [a,b) of the comma-separated items at depth 0 between a and b.
    public static List<(int, int)> SplitCommas(List<Tok> t, int a, int b)
    {
        var r = new List<(int, int)>();
        int d = 0, s = a;
        for (int j = a; j < b; j++)
        {
            if (t[j].Kind == K.LP) d++;
            else if (t[j].Kind == K.RP) d--;
            else if (t[j].Kind == K.Comma && d == 0) { r.Add((s, j)); s = j + 1; }
        }
        if (b > s) r.Add((s, b));
        return r;
    }
}

// Splits a token list into statements and IF/ELSE/BEGIN..END blocks.
sealed class Node
{
    public List<Tok> T;          // a statement (Body, Cond == null)
    public List<Node> Body;      // a BEGIN..END block
    public List<Tok> Cond; public Node Then, Else; // IF
}

static class Parser
{
    static readonly HashSet<string> Starters = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "TRUNCATE", "EXEC", "EXECUTE", "SET",
        "DECLARE", "IF", "ELSE", "BEGIN", "END", "RETURN", "PRINT", "WHILE", "COMMIT", "ROLLBACK", "USE", "GRANT"
    };

    public static List<Node> Parse(List<Tok> t)
    {
        int i = 0;
        var r = new List<Node>();
        while (i < t.Count)
        {
            if (t[i].Kind == K.Semi) { i++; continue; }
            r.Add(Stmt(t, ref i));
        }
        return r;
    }

    static Node Stmt(List<Tok> t, ref int i)
    {
        var k = t[i];
        if (k.Is("BEGIN") && !(i + 1 < t.Count && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION"))))
        {
            i++;
            var body = new List<Node>();
            while (true)
            {
                if (i >= t.Count) throw new SqlError("Incorrect syntax: BEGIN without END.");
                if (t[i].Kind == K.Semi) { i++; continue; }
                if (t[i].Is("END")) { i++; break; }
                body.Add(Stmt(t, ref i));
            }
            return new Node { Body = body };
        }
        if (k.Is("IF"))
        {
            i++;
            var n = new Node { Cond = Read(t, ref i, true) };
            if (i >= t.Count) throw new SqlError("Incorrect syntax near the end of the IF statement.");
            n.Then = Stmt(t, ref i);
            while (i < t.Count && t[i].Kind == K.Semi) i++;
            if (i < t.Count && t[i].Is("ELSE")) { i++; n.Else = Stmt(t, ref i); }
            return n;
        }
        if (k.Is("ELSE") || k.Is("END")) throw new SqlError($"Incorrect syntax near the keyword '{k.Text}'.");
        return new Node { T = Read(t, ref i, false) };
    }

    // Reads one statement (or an IF condition) up to the next statement keyword at depth 0.
    static List<Tok> Read(List<Tok> t, ref int i, bool cond)
    {
        var r = new List<Tok>();
        string kind = cond ? "IF" : t[i].Up;
        int depth = 0, cases = 0;
        bool sawSet = false, insertSrc = false;
        if (!cond) { r.Add(t[i++]); }
        for (; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Kind == K.LP) depth++;
            else if (x.Kind == K.RP) depth--;
            else if (x.Kind == K.Semi && depth == 0) { i++; break; }
            else if (x.Kind == K.Id && depth == 0)
            {
                string u = x.Up, prev = r.Count > 0 ? r[^1].Up : "";
                if (u == "CASE") cases++;
                else if (u == "END" && cases > 0) { cases--; r.Add(x); continue; }
                else if (u == "ELSE" && cases > 0) { r.Add(x); continue; }
                else if (u == "VALUES") insertSrc = true;
                if (Starters.Contains(u))
                {
                    bool start = true;
                    if (u == "SELECT" && (prev is "UNION" or "ALL" or "EXCEPT" or "INTERSECT" || (kind == "INSERT" && !insertSrc)))
                    { start = false; insertSrc = true; }
                    else if (u == "SET" && ((kind == "UPDATE" && !sawSet) || prev is "DELETE" or "UPDATE")) { start = false; sawSet = true; }
                    else if (u is "UPDATE" or "DELETE" && prev == "ON" && kind is "CREATE" or "ALTER") start = false;
                    else if (u is "DROP" && kind == "ALTER") start = false;
                    else if (u == "IF" && prev is "TABLE" or "PROC" or "PROCEDURE" or "VIEW" or "INDEX" or "SCHEMA" or "FUNCTION" or "SEQUENCE") start = false;
                    if (start) break;
                }
            }
            r.Add(x);
        }
        return r;
    }
}

// Rewrites one T-SQL statement (tokens) into PostgreSQL text.
sealed class Rewriter
{
    public Func<string, string> Var;           // "@name" -> SQL literal
    public Func<string, string> SysVar;        // "@@NAME" -> SQL text
    public Func<string, string> InsertCols;    // table -> "(c1, c2)" without identity columns, or null
    public Dictionary<string, string> Aliases = new(StringComparer.Ordinal); // lower-case -> alias as written
    public static string Db = "exchangeadmin"; // db.table and db..table on this database drop the db

    static readonly HashSet<string> PgReserved = new(StringComparer.OrdinalIgnoreCase)
    {
        "all", "analyse", "analyze", "and", "any", "array", "as", "asc", "asymmetric", "both", "case", "cast", "check",
        "collate", "column", "constraint", "create", "current_catalog", "current_date", "current_role", "current_time",
        "current_timestamp", "current_user", "default", "deferrable", "desc", "distinct", "do", "else", "end", "except",
        "false", "fetch", "for", "foreign", "from", "grant", "group", "having", "in", "initially", "intersect", "into",
        "lateral", "leading", "limit", "localtime", "localtimestamp", "not", "null", "offset", "on", "only", "or",
        "order", "placing", "primary", "references", "returning", "select", "session_user", "some", "symmetric", "table",
        "then", "to", "trailing", "true", "union", "unique", "user", "using", "variadic", "when", "where", "window", "with"
    };
    // Words PostgreSQL reserves that T-SQL lets a column have unbracketed.
    static readonly HashSet<string> PgOnlyReserved = new(StringComparer.OrdinalIgnoreCase)
    { "analyse", "analyze", "array", "asymmetric", "both", "do", "lateral", "leading", "limit", "offset", "only", "placing", "returning", "symmetric", "trailing", "variadic", "window" };
    // After these words a string literal is a value, not a column alias.
    static readonly HashSet<string> ValueKw = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "LIKE", "THEN", "ELSE", "WHEN", "AND", "OR", "NOT", "BETWEEN", "SET", "PRINT", "RETURN", "ESCAPE",
        "DEFAULT", "IN", "IS", "EXEC", "EXECUTE", "BY", "CASE", "VALUES", "DISTINCT", "ALL", "TOP", "ON", "WHERE",
        "HAVING", "UNION", "IF", "WHILE", "EXISTS", "AS", "COLLATE", "INTO", "FROM"
    };
    static readonly Dictionary<int, string> Styles = new()
    {
        [0] = "Mon DD YYYY HH12:MIAM", [100] = "Mon DD YYYY HH12:MIAM", [101] = "MM/DD/YYYY", [102] = "YYYY.MM.DD",
        [103] = "DD/MM/YYYY", [104] = "DD.MM.YYYY", [105] = "DD-MM-YYYY", [106] = "DD Mon YYYY", [107] = "Mon DD, YYYY",
        [108] = "HH24:MI:SS", [110] = "MM-DD-YYYY", [111] = "YYYY/MM/DD", [112] = "YYYYMMDD",
        [120] = "YYYY-MM-DD HH24:MI:SS", [121] = "YYYY-MM-DD HH24:MI:SS.MS"
    };

    public static string Name(string s)
    {
        bool simple = s.Length > 0 && (char.IsLetter(s[0]) || s[0] == '_') && s.All(ch => char.IsLetterOrDigit(ch) || ch is '_' or '$');
        s = s.ToLowerInvariant();
        return simple && !PgReserved.Contains(s) ? s : "\"" + s.Replace("\"", "\"\"") + "\"";
    }

    public static string Str(string s) => "'" + s.Replace("'", "''") + "'";

    // A T-SQL type (tokens [a,b)) as a PostgreSQL type; ddl: string types become citext, bit smallint.
    public static string MapType(List<Tok> t, int a, int b, bool ddl)
    {
        string name = t[a].Text.ToLowerInvariant();
        var args = new List<string>();
        if (a + 1 < b && t[a + 1].Kind == K.LP)
            for (int j = a + 2; j < b && t[j].Kind != K.RP; j++) if (t[j].Kind != K.Comma) args.Add(t[j].Text.ToLowerInvariant());
        if (name == "double" && a + 1 < b && t[a + 1].Is("precision")) name = "float";
        string len = args.Count > 0 && args[0] != "max" ? "(" + args[0] + ")" : "";
        switch (name)
        {
            case "varchar": case "nvarchar": case "char": case "nchar": case "sysname": case "text": case "ntext": case "xml":
                // In DDL every string type becomes citext, so declared lengths are lost and longer
                // values are stored, unlike SQL Server, which rejects a value too long for
                // varchar(n) with a truncation error by default.
                if (ddl) return "citext";
                if (name is "text" or "ntext" or "xml" || (args.Count > 0 && args[0] == "max")) return "text";
                return (name.EndsWith("char") && !name.Contains("var") ? "char" : "varchar") + len;
            case "int": case "integer": return "int";
            case "bigint": return "bigint";
            // tinyint maps to smallint, so negative values and values above 255 are accepted,
            // unlike SQL Server, where tinyint holds only 0 to 255.
            case "smallint": case "tinyint": return "smallint";
            // bit is kept as smallint and stores whatever integer is written, unlike SQL Server,
            // which turns any nonzero value into 1; the values are only turned into booleans when
            // result sets are read.
            case "bit": return "smallint";
            case "decimal": case "numeric": case "dec":
                return "numeric(" + (args.Count > 0 ? args[0] : "18") + "," + (args.Count > 1 ? args[1] : "0") + ")";
            case "float": return "float8";
            case "real": return "float4";
            case "money": return "numeric(19,4)";
            case "smallmoney": return "numeric(10,4)";
            // datetime2 keeps only milliseconds here, unlike SQL Server, whose default datetime2
            // precision is 100 nanoseconds; datetime is rounded to milliseconds rather than to SQL
            // Server's steps of about 3 ms.
            case "datetime": case "datetime2": return "timestamp(3)";
            case "smalldatetime": return "timestamp(0)";
            case "date": return "date";
            case "time": return "time";
            case "uniqueidentifier": return "uuid";
            // rowversion and timestamp columns become plain bytea that nothing fills, unlike SQL
            // Server, which sets a new value on every insert and update.
            case "image": case "varbinary": case "binary": case "timestamp": case "rowversion": return "bytea";
            default: return name + (args.Count > 0 ? "(" + string.Join(",", args) + ")" : "");
        }
    }

    public string Rewrite(List<Tok> t) => Rw(t, 0, t.Count);

    string Rw(List<Tok> t, int a, int b)
    {
        var sb = new StringBuilder();
        var extra = new Dictionary<int, string>();
        void Add(int at, string s, bool first) => extra[at] = extra.TryGetValue(at, out var o) ? (first ? s + " " + o : o + " " + s) : s;
        for (int i = a; i < b; i++)
        {
            if (extra.TryGetValue(i, out var ex)) sb.Append(ex).Append(' ');
            var k = t[i];
            string o = k.Text, u = k.Up;
            Tok prev = i > a ? t[i - 1] : null, next = i + 1 < b ? t[i + 1] : null;
            switch (k.Kind)
            {
                case K.Str:
                    if (prev != null && (prev.Is("AS") || prev.Kind is K.QId or K.RP or K.Num or K.Str or K.Var
                        || (prev.Kind == K.Id && !ValueKw.Contains(prev.Text))))
                    { o = "\"" + k.Text.Replace("\"", "\"\"") + "\""; Aliases[k.Text] = k.Text; }
                    else o = Str(k.Text);
                    break;
                case K.Var: o = Var(k.Text); break;
                case K.SysVar: o = SysVar(k.Text.ToUpperInvariant()); break;
                case K.Dot: if (next != null && next.Kind == K.Dot) continue; break; // db..table -> db.table
                case K.Op: if (o == "!=") o = "<>"; break;
                case K.QId:
                    if (k.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && next?.Kind == K.Dot) { i++; continue; }
                    o = Name(k.Text);
                    if (prev != null && prev.Is("AS")) Aliases[o.Trim('"')] = k.Text;
                    break;
                case K.Id:
                    if ((u == "DBO" || k.Text.Equals(Db, StringComparison.OrdinalIgnoreCase)) && next?.Kind == K.Dot) { i++; if (i + 1 < b && t[i + 1].Kind == K.Dot) i++; continue; }
                    if (u is "CLUSTERED" or "NONCLUSTERED") continue;
                    if (u == "TEXTIMAGE_ON" || (u == "ON" && next?.Kind == K.QId && next.Text.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase))) { i++; continue; }
                    // Every WITH followed directly by a parenthesis is dropped with its contents,
                    // including table hints such as NOLOCK and index options, which SQL Server
                    // applies.
                    if (u == "WITH" && next?.Kind == K.LP) { i = Lexer.Match(t, i + 1, b); continue; }
                    if (u == "TOP" && next != null)
                    {
                        int j = i + 1, e = i;
                        string n;
                        if (t[j].Kind == K.LP) { e = Lexer.Match(t, j, b); n = Rw(t, j, e + 1); }
                        else { e = j; n = t[j].Kind == K.Var ? Var(t[j].Text) : t[j].Text; }
                        int d = 0, end = b;
                        for (int q = e + 1; q < b; q++)
                        {
                            if (t[q].Kind == K.LP) d++;
                            else if (t[q].Kind == K.RP && --d < 0) { end = q; break; }
                        }
                        Add(end, "LIMIT " + n, false);
                        i = e;
                        continue;
                    }
                    if (next?.Kind == K.LP && !(prev?.Kind == K.Dot))
                    {
                        int m = Lexer.Match(t, i + 1, b);
                        if (u == "CONVERT") { o = Convert(t, i + 2, m); i = m; break; }
                        if (u == "CAST") { o = Cast(t, i + 2, m); i = m; break; }
                        if (u == "ISNULL") o = "coalesce";
                        else if (u == "SCOPE_IDENTITY") o = "tds_identity";
                        else if (u == "COUNT") Add(m + 1, "::int", true);
                        break;
                    }
                    if (prev != null && prev.Is("AS")) Aliases[k.Text.ToLowerInvariant()] = k.Text;
                    if (PgOnlyReserved.Contains(k.Text)) o = "\"" + k.Text.ToLowerInvariant() + "\"";
                    break;
            }
            sb.Append(o).Append(' ');
        }
        if (extra.TryGetValue(b, out var ex2)) sb.Append(ex2);
        return sb.ToString().TrimEnd();
    }

    // CONVERT(type, expr [, style]) with the tokens inside the parentheses [a,b).
    string Convert(List<Tok> t, int a, int b)
    {
        var args = Lexer.SplitCommas(t, a, b);
        if (args.Count < 2) throw new SqlError("The convert function requires 2 to 3 arguments.");
        string type = t[args[0].Item1].Text.ToLowerInvariant();
        string expr = Rw(t, args[1].Item1, args[1].Item2);
        int style = args.Count > 2 ? int.Parse(t[args[2].Item1].Text, CultureInfo.InvariantCulture) : -1;
        if (Styles.TryGetValue(style, out var f))
        {
            if (type.Contains("char")) return $"to_char({expr}, '{f}')";
            if (type.Contains("date")) return $"to_timestamp({expr}, '{f}')::timestamp(3)";
        }
        // A style outside the Styles table is ignored and a plain CAST is emitted, unlike SQL
        // Server, which formats by any supported style number.
        return $"CAST({expr} AS {MapType(t, args[0].Item1, args[0].Item2, false)})";
    }

    string Cast(List<Tok> t, int a, int b)
    {
        int d = 0, at = -1;
        for (int j = a; j < b; j++)
        {
            if (t[j].Kind == K.LP) d++; else if (t[j].Kind == K.RP) d--;
            else if (d == 0 && t[j].Is("AS")) at = j;
        }
        if (at < 0) throw new SqlError("Incorrect syntax near 'CAST'.");
        return $"CAST({Rw(t, a, at)} AS {MapType(t, at + 1, b, false)})";
    }

    // INSERT INTO t VALUES (...) skips identity columns, as SQL Server does.
    public string Insert(List<Tok> t)
    {
        int i = 1;
        if (i < t.Count && t[i].Is("INTO")) i++;
        int s = i;
        while (i < t.Count && (t[i].Kind is K.Id or K.QId or K.Dot) && !t[i].Is("VALUES") && !t[i].Is("SELECT")) i++;
        if (i < t.Count && t[i].Is("VALUES") && i > s)
        {
            var cols = InsertCols(Rw(t, s, i).Replace(" ", ""));
            if (cols != null) { t = new List<Tok>(t); t.Insert(i, new Tok(K.Lit, cols)); }
        }
        return Rewrite(t);
    }

    // CREATE TABLE: column types, IDENTITY, COLLATE and a table constraint written without its comma.
    public string CreateTable(List<Tok> t)
    {
        int p = t.FindIndex(x => x.Kind == K.LP);
        if (p < 0) throw new SqlError("Incorrect syntax near CREATE TABLE.");
        int m = Lexer.Match(t, p, t.Count);
        string table = Rw(t, 2, p).Replace(" ", "");
        string seqBase = table.Replace("\"", "").Replace('.', '_');
        string schema = table.Contains('.') ? table[..(table.IndexOf('.') + 1)] : "";
        var items = new List<(int, int)>();
        foreach (var (a, b) in Lexer.SplitCommas(t, p + 1, m))
        {
            int s = a, d = 0;
            for (int j = a + 1; j < b; j++)
            {
                if (t[j].Kind == K.LP) d++; else if (t[j].Kind == K.RP) d--;
                else if (d == 0 && (t[j].Is("CONSTRAINT") && j + 2 < b && (t[j + 2].Is("PRIMARY") || t[j + 2].Is("UNIQUE") || t[j + 2].Is("FOREIGN"))
                    || t[j].Is("PRIMARY") && !t[j - 2].Is("CONSTRAINT") && NextIsList(t, j + 2, b)))
                { items.Add((s, j)); s = j; }
            }
            items.Add((s, b));
        }
        var pre = new StringBuilder();
        var post = new StringBuilder();
        var outT = new List<Tok>(t.GetRange(0, p + 1));
        foreach (var (a, b) in items)
        {
            if (outT.Count > p + 1) outT.Add(new Tok(K.Comma, ","));
            if (t[a].Kind == K.Id && (t[a].Is("CONSTRAINT") || t[a].Is("PRIMARY") || t[a].Is("UNIQUE") || t[a].Is("FOREIGN") || t[a].Is("CHECK")))
            {
                for (int j = a; j < b; j++) if (!(t[j].Is("ASC") || t[j].Is("DESC"))) outT.Add(t[j]);
                continue;
            }
            string col = t[a].Text;
            int te = a + 2;
            if (te < b && t[te].Kind == K.LP) te = Lexer.Match(t, te, b) + 1;
            else if (te < b && t[a + 1].Text.Equals("double", StringComparison.OrdinalIgnoreCase)) te++;
            string type = MapType(t, a + 1, te, true);
            bool bit = t[a + 1].Text.Equals("bit", StringComparison.OrdinalIgnoreCase);
            post.Append($"; COMMENT ON COLUMN {table}.{Name(col)} IS {Str(col + (bit ? ":bit" : ""))}");
            outT.Add(t[a]);
            outT.Add(new Tok(K.Lit, type));
            for (int j = te; j < b; j++)
            {
                // The collation name is dropped, so the column compares as citext does, unlike SQL
                // Server, which applies the declared collation, for example a case-sensitive one.
                if (t[j].Is("COLLATE")) { j++; continue; }
                if (t[j].Is("ROWGUIDCOL")) continue;
                if (t[j].Is("NOT") && j + 2 < b && t[j + 1].Is("FOR")) { j += 2; continue; }
                if (t[j].Is("IDENTITY"))
                {
                    string start = "1", inc = "1";
                    if (j + 1 < b && t[j + 1].Kind == K.LP)
                    {
                        int e = Lexer.Match(t, j + 1, b);
                        var ar = Lexer.SplitCommas(t, j + 2, e);
                        if (ar.Count == 2) { start = Rw(t, ar[0].Item1, ar[0].Item2); inc = Rw(t, ar[1].Item1, ar[1].Item2); }
                        j = e;
                    }
                    // The identity becomes a sequence default, so an explicit value inserted into
                    // the column is accepted without SET IDENTITY_INSERT, unlike SQL Server, which
                    // rejects it.
                    string seq = schema + (seqBase[(schema.Length)..] + "_" + Name(col).Trim('"') + "_seq").Replace(" ", "_");
                    pre.Append($"CREATE SEQUENCE IF NOT EXISTS {seq} START WITH {start} INCREMENT BY {inc}; ");
                    post.Append($"; ALTER SEQUENCE {seq} OWNED BY {table}.{Name(col)}");
                    outT.Add(new Tok(K.Lit, $"DEFAULT nextval('{seq}')"));
                    continue;
                }
                outT.Add(t[j]);
            }
        }
        outT.AddRange(t.GetRange(m, t.Count - m));
        return pre + Rewrite(outT) + post;
    }

    static bool NextIsList(List<Tok> t, int j, int b)
    {
        while (j < b && (t[j].Is("CLUSTERED") || t[j].Is("NONCLUSTERED"))) j++;
        return j < b && t[j].Kind == K.LP;
    }
}
