// SQL Server stand-in (not part of the library): T-SQL -> PostgreSQL, only for the forms that the
// library's callers send (EF6's SQL Server provider, SqlClient's GetSchema). To extend: add a
// whole-text form to Forms, or a per-statement rule to Rules.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

static class Rewrite
{
    const RegexOptions O = RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant;

    // Whole T-SQL texts, tried in order before the token pass (so still with [brackets] and @names).
    static readonly (Regex re, MatchEvaluator to)[] Forms =
    [
        // SqlClient GetSchema("Databases"): IF OBJECT_ID(...) ... sp_executesql over sysdatabases
        (new(@"^.*\bselect name as database_name, dbid, crdate as create_date from (?:master\.\.)?sysdatabases\b.*$", O), _ =>
            "SELECT datname::varchar(128) AS database_name, oid::int::smallint AS dbid, pg_postmaster_start_time()::timestamp AS create_date " +
            "FROM pg_database WHERE NOT datistemplate AND (datname = @Name OR @Name IS NULL) ORDER BY datname"),
        // EF SaveChanges: UPDATE/INSERT, then SELECT of the store-generated columns of that row
        (new(@"^\s*((?:UPDATE|INSERT)\s.*?)\s+SELECT\s+(.*?)\s+FROM\s+\S+(?:\s+AS\s+\S+)?\s+WHERE\s+@@ROWCOUNT\s*>\s*0\s+AND\s.*$", O), m =>
            m.Groups[1].Value + " RETURNING " + Regex.Replace(m.Groups[2].Value, @"\[\w+\]\.", "")),
    ];

    // Per statement, after the token pass ("quotes", $n parameters).
    static readonly (Regex re, string to)[] Rules =
    [
        (new(@"^\s*INSERT\s+(?!INTO\b)", O), "INSERT INTO "), // EF: INSERT [t] ...
        (new(@"^\s*DELETE\s+(?!FROM\b)", O), "DELETE FROM "), // EF: DELETE [t] WHERE ...
        (new(@"\bCOUNT\s*\(\s*(1|\*|""\w+""(?:\.""\w+"")?)\s*\)", O), "CAST(COUNT($1) AS int)"), // SQL Server's COUNT is int
        (new(@"\bCOUNT_BIG\s*\(", O), "COUNT("),
        (new(@"\bAS\s+bit\s*\)", O), "AS boolean)"),
        (new(@"\bAS\s+nvarchar\s*\(\s*max\s*\)", O), "AS text)"),
        (new(@"\bAS\s+nvarchar\b", O), "AS varchar"),
    ];

    static readonly Regex OuterApply = new(@"\bOUTER\s+APPLY\s*\(", O);
    static readonly Regex AliasAfter = new(@"\G\)\s*AS\s+""([^""]+)""", O);
    static readonly Regex Top = new(@"\bSELECT\s+(DISTINCT\s+)?TOP\s*\(\s*(\d+|\$\d+)\s*\)\s*", O);

    // The PostgreSQL statements for a T-SQL text; @names in parameters become $1, $2, ...
    public static List<string> ToPg(string tsql, IList<string> parameters = null)
    {
        foreach (var (re, to) in Forms) if (re.IsMatch(tsql)) { tsql = re.Replace(tsql, to, 1); break; }
        var list = new List<string>();
        foreach (var st in Tokens(tsql, parameters))
        {
            var s = st;
            foreach (var (re, to) in Rules) s = re.Replace(s, to);
            list.Add(Apply(Limit(s)));
        }
        return list;
    }

    // [x] -> "x", N'..' -> '..', @name -> $n, split at ';'; literals and comments are kept as they are.
    static List<string> Tokens(string s, IList<string> ps)
    {
        var list = new List<string>(); var sb = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if ((c is 'N' or 'n') && i + 1 < s.Length && s[i + 1] == '\'' && (i == 0 || !char.IsLetterOrDigit(s[i - 1]) && s[i - 1] != '_')) continue;
            if (c is '\'' or '"') { int j = Skip(s, i, c); sb.Append(s, i, j - i); i = j - 1; }
            else if (c == '[')
            {
                var name = new StringBuilder();
                for (i++; i < s.Length && !(s[i] == ']' && (i + 1 >= s.Length || s[i + 1] != ']')); i++) { name.Append(s[i]); if (s[i] == ']') i++; }
                sb.Append('"').Append(name.Replace("\"", "\"\"")).Append('"');
            }
            else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { int j = s.IndexOf('\n', i); j = j < 0 ? s.Length : j; sb.Append(s, i, j - i); i = j - 1; }
            else if (c == '@' && i + 1 < s.Length && s[i + 1] == '@') { sb.Append("@@"); i++; }
            else if (c == '@' && ps != null)
            {
                int j = i + 1; while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] is '_' or '#' or '$')) j++;
                string name = s.Substring(i, j - i);
                int k = IndexOf(ps, name);
                sb.Append(k < 0 ? name : "$" + (k + 1)); i = j - 1;
            }
            else if (c == ';') { if (sb.ToString().Trim().Length > 0) list.Add(sb.ToString()); sb.Clear(); }
            else sb.Append(c);
        }
        if (sb.ToString().Trim().Length > 0) list.Add(sb.ToString());
        return list;
    }

    public static int IndexOf(IList<string> ps, string name)
    {
        for (int k = 0; k < ps.Count; k++) if (string.Equals(ps[k], name, StringComparison.OrdinalIgnoreCase)) return k;
        return -1;
    }

    static int Skip(string s, int i, char q)
    {
        for (int j = i + 1; j < s.Length; j++)
            if (s[j] == q) { if (j + 1 < s.Length && s[j + 1] == q) j++; else return j + 1; }
        return s.Length;
    }

    // SELECT TOP (n) ... -> SELECT ... LIMIT n, at the end of that SELECT's own parentheses.
    static string Limit(string s)
    {
        var ms = Top.Matches(s);
        for (int k = ms.Count - 1; k >= 0; k--)
        {
            var m = ms[k];
            int end = s.Length, depth = 0;
            for (int j = m.Index + m.Length; j < s.Length; j++)
            {
                char c = s[j];
                if (c is '\'' or '"') j = Skip(s, j, c) - 1;
                else if (c == '(') depth++;
                else if (c == ')' && depth-- == 0) { end = j; break; }
            }
            s = s.Substring(0, end).TrimEnd() + " LIMIT " + m.Groups[2].Value + s.Substring(end);
            s = s.Substring(0, m.Index) + "SELECT " + m.Groups[1].Value + s.Substring(m.Index + m.Length);
        }
        return s;
    }

    // EF's OUTER APPLY (subquery) AS "x" -> LEFT JOIN LATERAL (subquery) AS "x" ON true; CROSS APPLY -> CROSS JOIN LATERAL.
    static string Apply(string s)
    {
        s = Regex.Replace(s, @"\bCROSS\s+APPLY\b", "CROSS JOIN LATERAL", O);
        for (var m = OuterApply.Match(s); m.Success; m = OuterApply.Match(s))
        {
            int j = m.Index + m.Length, depth = 0;
            for (; j < s.Length; j++)
            {
                char c = s[j];
                if (c is '\'' or '"') j = Skip(s, j, c) - 1;
                else if (c == '(') depth++;
                else if (c == ')' && depth-- == 0) break;
            }
            var a = AliasAfter.Match(s, j);
            int end = a.Success ? a.Index + a.Length : j + 1;
            s = s.Substring(0, m.Index) + "LEFT JOIN LATERAL (" + s.Substring(m.Index + m.Length, end - m.Index - m.Length) + " ON true" + s.Substring(end);
        }
        return s;
    }
}
