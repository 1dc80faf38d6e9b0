// The SQL Server stand-in for this project: a TDS server on 127.0.0.1 that runs the site's T-SQL on
// PostgreSQL 15 (one PostgreSQL connection per client connection). Every row comes from PostgreSQL.
//
// Usage:  SqlServer                      serve on 127.0.0.1:<Port> (appsettings.json)
//         SqlServer load a.sql [b.sql]   run T-SQL script files (batches split on lines that are just GO)
//
// What db/ scripts, procedure bodies and the site's batches may use
// - Statements: SELECT, INSERT, UPDATE, DELETE, CREATE TABLE, CREATE INDEX, DROP TABLE [IF EXISTS], TRUNCATE TABLE,
//   several in one batch with or without semicolons. A batch that starts with a procedure's name calls it
//   (that is what new SqlDataAdapter("Proc", conn) sends). INSERT INTO t VALUES (...) skips identity columns.
// - CREATE TABLE: [dbo].[x] names; types int, bigint, smallint, tinyint, bit, decimal/numeric(p,s), float, real,
//   money, datetime, smalldatetime, date, char/varchar/nchar/nvarchar(n|max), text, ntext; IDENTITY(seed, step);
//   NULL/NOT NULL, DEFAULT, COLLATE (ignored), PRIMARY KEY / CONSTRAINT ... PRIMARY KEY [CLUSTERED] (...) with or
//   without a comma before it, ON [PRIMARY], TEXTIMAGE_ON, WITH (...). Storage: string types -> citext (compare
//   case-insensitively, no length limit), bit -> smallint (0/1; read back as bit), money -> numeric(19,4),
//   datetime -> timestamp(3). Explicit ids may be inserted into identity columns (sequences catch up after load).
//   A re-run fails on an existing table (load into a fresh database).
// - CREATE PROCEDURE / CREATE PROC / ALTER PROCEDURE name [(] @p type [= default] [OUTPUT], ... [)] AS body
//   (must be alone in its batch; a new CREATE replaces the old one). DROP PROCEDURE name.
//   A missing argument takes its default, else NULL. OUTPUT parameters are not returned; RETURN n is.
//   Each statement's result set or row count reaches the caller in order (SET NOCOUNT ON changes nothing).
// - In a body or batch: the statements above; DECLARE @v type [= expr], ...; SET @v = expr;
//   SELECT @v = expr [, @w = expr] [FROM ...] (last row wins); IF cond stmt [ELSE stmt] where cond may use
//   EXISTS (...), NOT, AND/OR and comparisons; BEGIN ... END blocks; RETURN [n]; EXEC[UTE] proc [@p =] value, ...;
//   SET NOCOUNT/ANSI_NULLS/QUOTED_IDENTIFIER/IDENTITY_INSERT/DATEFORMAT, PRINT, USE, BEGIN TRAN, COMMIT and ROLLBACK
//   do nothing (the client's own SqlTransaction does work). Not supported: WHILE, cursors, TRY/CATCH, temp tables
//   (#t), table variables, dynamic EXEC('...'), SELECT ... INTO, SELECT alias = expr, UPDATE/DELETE ... FROM join,
//   RAISERROR, DATEADD/DATEDIFF/DATEPART, CHARINDEX.
// - Expressions: GETDATE(), ISNULL, LEN, SUBSTRING, REPLACE, UPPER, LOWER, LTRIM, RTRIM, YEAR, MONTH, DAY,
//   CAST(x AS type), CONVERT(type, x [, 0|100-108|110-112|120|121]), COUNT (returned as int), TOP n, LIKE,
//   + on strings, 'quoted' and [bracketed] aliases, db..table (schema db), @@IDENTITY, SCOPE_IDENTITY(),
//   @@ROWCOUNT; dates as 'dd/MM/yyyy', 'dd-Mon-yyyy' or 'yyyy-MM-dd' strings; a string column compared with a
//   number or a datetime. Anything else passes to PostgreSQL as written.
using System.Text;
using System.Text.Json;
using Npgsql;

namespace SqlServerStandIn;

static class Program
{
    sealed class Settings { public int Port { get; set; } = 1433; public string Postgres { get; set; } }

    static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        string path = File.Exists("appsettings.json") ? "appsettings.json" : Path.Combine(AppContext.BaseDirectory, "appsettings.json");
        var st = JsonSerializer.Deserialize<Settings>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        var cs = new NpgsqlConnectionStringBuilder(st.Postgres) { Options = "-c DateStyle=ISO,DMY", IncludeErrorDetail = true };
        Session.ConnString = cs.ToString();
        Rewriter.Db = cs.Database;
        if (args.Length > 0 && args[0] != "load")
        {
            Console.Error.WriteLine("usage: SqlServer [load file.sql ...]");
            return 2;
        }
        try { Setup(cs); }
        catch (Exception e) { Console.Error.WriteLine("setup failed: " + Message(e)); return 1; }
        return args.Length > 0 ? Load(args[1..]) : Serve(st.Port);
    }

    public static string Message(Exception e) => e switch
    {
        PostgresException p => p.MessageText + (p.Detail != null ? " (" + p.Detail + ")" : ""),
        _ => e.Message
    };

    static void Setup(NpgsqlConnectionStringBuilder cs)
    {
        var admin = new NpgsqlConnectionStringBuilder(cs.ConnectionString) { Database = "postgres", Pooling = false };
        using (var c = new NpgsqlConnection(admin.ConnectionString))
        {
            c.Open();
            using var q = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @d", c);
            q.Parameters.AddWithValue("d", cs.Database);
            if (q.ExecuteScalar() == null) new NpgsqlCommand($"CREATE DATABASE \"{cs.Database}\"", c).ExecuteNonQuery();
        }
        using var s = new Session();
        s.Exec(@"
CREATE EXTENSION IF NOT EXISTS citext;
CREATE SCHEMA IF NOT EXISTS corpfilingdistribution;
CREATE TABLE IF NOT EXISTS tds_procs (name citext PRIMARY KEY, params text NOT NULL, body text NOT NULL);
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_cast WHERE castsource = 'int4'::regtype AND casttarget = 'citext'::regtype) THEN
    CREATE CAST (int4 AS citext) WITH INOUT AS IMPLICIT;
    CREATE CAST (int8 AS citext) WITH INOUT AS IMPLICIT;
    CREATE CAST (numeric AS citext) WITH INOUT AS IMPLICIT;
    CREATE CAST (citext AS timestamp) WITH INOUT AS IMPLICIT;
  END IF;
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
  END IF;
END $$;
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql AS 'SELECT localtimestamp(3)';
CREATE OR REPLACE FUNCTION len(text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim($1))';
CREATE OR REPLACE FUNCTION year(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT extract(year FROM $1)::int';
CREATE OR REPLACE FUNCTION month(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT extract(month FROM $1)::int';
CREATE OR REPLACE FUNCTION day(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT extract(day FROM $1)::int';
CREATE OR REPLACE FUNCTION tds_identity() RETURNS numeric LANGUAGE plpgsql AS
  'BEGIN RETURN lastval(); EXCEPTION WHEN others THEN RETURN NULL; END';");
        s.ReloadTypes(); // citext may be new: connections opened before it must learn its type
        SyncSequences(s);
    }

    // Identity sequences catch up with ids that scripts inserted explicitly.
    static void SyncSequences(Session s) => s.Exec(@"
DO $$ DECLARE r record; m numeric; lv bigint; BEGIN
  FOR r IN SELECT format('%I.%I', n.nspname, c.relname) AS tbl, a.attname AS col,
      pg_get_serial_sequence(format('%I.%I', n.nspname, c.relname), a.attname) AS seq
    FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE c.relkind = 'r' AND a.attnum > 0 AND NOT a.attisdropped AND n.nspname NOT IN ('pg_catalog', 'information_schema')
  LOOP
    IF r.seq IS NOT NULL THEN
      EXECUTE format('SELECT max(%I) FROM %s', r.col, r.tbl) INTO m;
      EXECUTE format('SELECT last_value FROM %s', r.seq) INTO lv;
      IF m IS NOT NULL AND m >= lv THEN PERFORM setval(r.seq, m::bigint); END IF;
    END IF;
  END LOOP;
END $$;");

    static int Load(string[] files)
    {
        int errors = 0;
        using var s = new Session();
        foreach (var file in files)
        {
            var lines = File.ReadAllLines(file);
            var batch = new StringBuilder();
            int start = 1;
            for (int i = 0; i <= lines.Length; i++)
            {
                if (i < lines.Length && !lines[i].Trim().TrimEnd(';').Equals("GO", StringComparison.OrdinalIgnoreCase))
                {
                    batch.AppendLine(lines[i]);
                    continue;
                }
                if (batch.ToString().Trim().Length > 0)
                {
                    try { s.RunBatch(batch.ToString(), new(), new List<Result>()); }
                    catch (Exception e)
                    {
                        errors++;
                        Console.Error.WriteLine($"{file}:{start}: {Message(e)}");
                        try { s.Rollback(); } catch (Exception) { }
                    }
                }
                batch.Clear();
                start = i + 2;
            }
        }
        SyncSequences(s);
        Console.WriteLine(errors == 0 ? $"loaded {files.Length} file(s)" : $"{errors} batch(es) failed");
        return errors == 0 ? 0 : 1;
    }

    static int Serve(int port)
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, port);
        l.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
        while (true)
        {
            var c = l.AcceptTcpClient();
            c.NoDelay = true;
            Task.Factory.StartNew(() => new TdsConn(c).Run(), TaskCreationOptions.LongRunning);
        }
    }
}
