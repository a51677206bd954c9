// SQL Server stand-in for the tests: a small TDS 7.4 server that Mono's System.Data.SqlClient (and
// EF6 over it) talks to as to SQL Server, handing every statement and procedure call on to
// PostgreSQL 15 through Npgsql. It is not part of the SolviTec library. Start: stubs/sqlserver.sh start.
// Settings (environment): SQLSERVER_PORT (TDS port on 127.0.0.1, default 1433), SQLSERVER_PG (Npgsql
// connection string without user/password/database), SQLSERVER_TRACE=1 (log every statement).
//
// Login: LOGIN7's user, password and database are PostgreSQL's role, password and database (none
// given: "postgres"); a refused login is error 18456, an unknown database 4060 (SqlException).
// Each TDS session has one PostgreSQL connection; TM BEGIN/COMMIT/ROLLBACK run on it. No TLS, no MARS.
//
// Procedures (the convention db/ follows). SQL Server's dbo.Name is a PostgreSQL PROCEDURE dbo."Name"
// (same spelling; found case-insensitively), its parameters named as in SQL Server without '@':
//  - input: IN, with DEFAULT where a caller may leave it out (the call is CALL dbo."Name"(a => $1, ...)
//    with only the parameters the client sent, as untyped text PostgreSQL converts to the declared type);
//  - OUTPUT: INOUT ... DEFAULT NULL, returned under the exact name the client sent (a rowversion
//    output is INOUT "v" rowversion, i.e. bytea);
//  - result sets: INOUT refcursor DEFAULT NULL parameters (any names), each opened with
//    OPEN rs FOR SELECT ...; sent in declaration order, a cursor left NULL is no result set;
//  - INOUT _rows int DEFAULT NULL: the row count (ExecuteNonQuery, EF's ExecuteFunction); NULL or absent
//    is none (-1, as SET NOCOUNT ON); e.g. GET DIAGNOSTICS _rows = ROW_COUNT;
//  - INOUT _status int DEFAULT NULL: the return status (RETURN n); NULL or absent is 0;
//  - a table-valued parameter (one column) is an array of that column's type, e.g. "pIDs" int[] (unnest).
//  The call runs in the client's transaction, or in one of its own; an error aborts the client's
//  transaction (as XACT_ABORT ON). RAISE EXCEPTION 'text' reaches the client as SqlException 50000;
//  other errors keep their meaning (23505 -> 2627, 23503 -> 547, ...).
//  Example: CREATE PROCEDURE dbo."GetNext"("paID" int, INOUT "cnt" int DEFAULT NULL,
//    INOUT rs refcursor DEFAULT NULL, INOUT _rows int DEFAULT NULL) LANGUAGE plpgsql AS $$ BEGIN
//    UPDATE dbo."T" SET n = n + 1 WHERE id = "paID"; GET DIAGNOSTICS _rows = ROW_COUNT;
//    SELECT count(*) INTO "cnt" FROM dbo."T"; OPEN rs FOR SELECT id, n FROM dbo."T"; END $$;
//
// Types of result columns (PostgreSQL -> SQL Server): smallint -> smallint, tinyint (domain over
// smallint) -> tinyint, integer -> int, bigint -> bigint (count(*) is bigint: cast it to int where SQL
// Server's is int), boolean -> bit, numeric(p,s) -> decimal(p,s) (plain numeric: decimal(38,s), s the
// largest scale among its values), varchar(n) -> nvarchar(n),
// text -> nvarchar(4000) or nvarchar(max), timestamp / datetime (domain) -> datetime, datetime2 (domain)
// -> datetime2(7), date -> date, uuid -> uniqueidentifier, bytea -> varbinary, rowversion (domain over
// bytea) -> timestamp (binary(8), UserType 0x50), real/double precision -> real/float. PostgreSQL reports
// domains only for table columns; an expression column can name its SQL Server type after "::" in its
// alias (max(st) AS "maxSt::tinyint"), and goes out as "maxSt"; a computed smallint column of a SELECT (EF's
// MIN/MAX of a tinyint, which prelude.sql keeps tinyint) gets its domain from a temporary view of the query.
// Parameters from SQL Server types map the same way back (bit -> boolean, tinyint -> smallint,
// datetime/datetime2 -> timestamp, binary -> bytea); an sp_executesql text over 4000 characters comes as NTEXT.
//
// Rowversion: prelude.sql (loaded before db/) defines the domains tinyint, rowversion, datetime,
// datetime2, the database-wide sequence dbo.rowversion_seq, dbo.new_rowversion() (its next value as
// 8-byte big-endian bytea, so bytea order is SQL Server's rowversion order), the trigger function
// dbo.set_version() (a table's "version" rowversion NOT NULL DEFAULT dbo.new_rowversion() gets it by
// CREATE TRIGGER ... BEFORE UPDATE FOR EACH ROW EXECUTE FUNCTION dbo.set_version()), max/min(bytea),
// and boolean = integer operators (EF writes [flag] = 1). T-SQL rewriting: Rewrite.cs.
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

static class Program
{
    static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSERVER_TRACE") == "1";
    public static void Log(string s) { if (Trace) Console.Error.WriteLine(s); }

    static void Main()
    {
        int port = int.Parse(Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433");
        string pg = Environment.GetEnvironmentVariable("SQLSERVER_PG") ?? "Host=localhost;Port=5432";
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1,{port}");
        while (true)
        {
            var c = l.AcceptTcpClient();
            c.NoDelay = true;
            new Thread(() => new Session(c, pg).Run()) { IsBackground = true }.Start();
        }
    }
}
