// Part of the stand-in for the database engine's ADO.NET provider Pervasive.Data.SqlClient: turns the engine's
// SQL dialect, as the program writes it, into PostgreSQL. Only the forms the program sends are handled:
// [bracket] and "quoted" identifiers (folded to lower case, since the engine ignores case), positional ?
// markers, :name markers, SELECT TOP n, ODBC escapes {d '..'} {t '..'} {ts '..'} {fn ..}, @@IDENTITY, the
// functions IFNULL/ISNULL/IF/UCASE/LCASE/NOW/CURRENT_TIMESTAMP/CURDATE/CURTIME/DATABASE/CONVERT/
// TIMESTAMPDIFF/TIMESTAMPADD/DATEADD/DATEPART, the engine's type names in CAST/CONVERT/CREATE TABLE, COUNT
// typed as INTEGER, + next to a string (a literal, or an IF giving one) as concatenation, #temporary tables,
// per-table index names, X$User, CREATE USER .. IN GROUP, table hints WITH (INDEX(..)), and CREATE DATABASE (the
// engine's TEMPDB; PostgreSQL keeps temporary tables per session, so the statement is dropped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Pervasive.Data.SqlClient
{
    internal sealed class SqlTranslator
    {
        internal const string PositionalPrefix = "psqlp";

        private enum K { Ws, Word, QIdent, Str, Num, Param, Named, Punct }

        private struct Tok
        {
            public K Kind;
            public string Text;
            public Tok(K kind, string text) { Kind = kind; Text = text; }
        }

        private readonly List<Tok> m_toks;
        private int m_positional;

        private SqlTranslator(string sql)
        {
            m_toks = Tokenize(sql);
        }

        /// <summary>Translates one command text; positionalCount tells how many ? markers it had.</summary>
        public static string Translate(string sql, out int positionalCount)
        {
            SqlTranslator t = new SqlTranslator(sql ?? string.Empty);
            string result = t.TranslateStatements();
            positionalCount = t.m_positional;
            return result;
        }

        private string TranslateStatements()
        {
            StringBuilder sb = new StringBuilder();
            int start = 0;
            for (int i = 0; i <= m_toks.Count; i++)
            {
                if (i == m_toks.Count || (m_toks[i].Kind == K.Punct && m_toks[i].Text == ";"))
                {
                    string stmt = TranslateStatement(start, i);
                    if (stmt.Trim().Length > 0)
                    {
                        if (sb.Length > 0) sb.Append(";");
                        sb.Append(stmt);
                    }
                    start = i + 1;
                }
                else if (m_toks[i].Kind == K.Punct && m_toks[i].Text == "(")
                {
                    i = Close(i, m_toks.Count);
                }
            }
            return sb.ToString();
        }

        // ---- statements ------------------------------------------------------------------------------

        private string TranslateStatement(int start, int end)
        {
            int a = NextSig(start, end);
            if (a >= end) return string.Empty;
            if (!IsWord(a, "CREATE")) return Emit(start, end);

            int b = NextSig(a + 1, end);
            if (IsWord(b, "DATABASE"))
                return string.Empty;
            if (IsWord(b, "TABLE"))
                return CreateTable(start, b, end);
            if (IsWord(b, "INDEX") || (IsWord(b, "UNIQUE") && IsWord(NextSig(b + 1, end), "INDEX")))
                return CreateIndex(start, IsWord(b, "INDEX") ? b : NextSig(b + 1, end), end);
            if (IsWord(b, "USER"))
                return CreateUser(b, end);
            return Emit(start, end);
        }

        private string CreateTable(int start, int tableWord, int end)
        {
            int name = NextSig(tableWord + 1, end);
            StringBuilder sb = new StringBuilder();
            sb.Append(Emit(start, tableWord));
            if (name < end && Ident(name).StartsWith("#"))
                sb.Append("TEMP ");
            sb.Append(Emit(tableWord, name + 1));
            int open = NextSig(name + 1, end);
            if (open < end && IsPunct(open, "("))
            {
                int close = Close(open, end);
                sb.Append(Emit(name + 1, open));
                sb.Append("(");
                List<int[]> cols = SplitArgs(open, close);
                for (int c = 0; c < cols.Count; c++)
                {
                    if (c > 0) sb.Append(",");
                    sb.Append(ColumnDef(cols[c][0], cols[c][1]));
                }
                sb.Append(")");
                sb.Append(Emit(close + 1, end));
            }
            else
            {
                sb.Append(Emit(name + 1, end));
            }
            return sb.ToString();
        }

        private string ColumnDef(int start, int end)
        {
            int col = NextSig(start, end);
            int type = NextSig(col + 1, end);
            if (col >= end || type >= end || m_toks[type].Kind != K.Word || IsWord(col, "PRIMARY") || IsWord(col, "UNIQUE")
                || IsWord(col, "CONSTRAINT") || IsWord(col, "FOREIGN"))
                return Emit(start, end);
            int typeEnd = TypeEnd(type, end);
            return Emit(start, type) + MapType(type, typeEnd) + Emit(typeEnd, end);
        }

        private string CreateIndex(int start, int indexWord, int end)
        {
            // Index names belong to a table in the engine and to the schema in PostgreSQL: the table
            // name is put in front of the index name so that two tables may have an index of one name.
            int name = NextSig(indexWord + 1, end);
            int on = NextSig(name + 1, end);
            int table = NextSig(on + 1, end);
            if (table >= end || !IsWord(on, "ON"))
                return Emit(start, end);
            string indexName = Ident(table).TrimStart('#') + "_" + Ident(name);
            return Emit(start, name) + Quote(indexName) + Emit(name + 1, end);
        }

        private string CreateUser(int userWord, int end)
        {
            // CREATE USER "u" WITH PASSWORD "p" [IN GROUP "g"]: the password is a literal in PostgreSQL
            // and keeps its case.
            StringBuilder sb = new StringBuilder("CREATE USER ");
            int name = NextSig(userWord + 1, end);
            sb.Append(Quote(Ident(name)));
            int i = NextSig(name + 1, end);
            while (i < end)
            {
                if (IsWord(i, "PASSWORD"))
                {
                    int p = NextSig(i + 1, end);
                    string pwd = m_toks[p].Kind == K.QIdent ? m_toks[p].Text : m_toks[p].Kind == K.Str ? Unquote(m_toks[p].Text) : m_toks[p].Text;
                    sb.Append(" PASSWORD '").Append(pwd.Replace("'", "''")).Append("'");
                    i = NextSig(p + 1, end);
                }
                else if (IsWord(i, "IN") && IsWord(NextSig(i + 1, end), "GROUP"))
                {
                    int g = NextSig(NextSig(i + 1, end) + 1, end);
                    sb.Append(" IN ROLE ").Append(Quote(Ident(g)));
                    i = NextSig(g + 1, end);
                }
                else
                {
                    sb.Append(" ").Append(m_toks[i].Text);
                    i = NextSig(i + 1, end);
                }
            }
            return sb.ToString();
        }

        // ---- expressions -----------------------------------------------------------------------------

        private string Emit(int start, int end)
        {
            StringBuilder sb = new StringBuilder();
            string pendingLimit = null;
            for (int i = start; i < end; i++)
            {
                Tok t = m_toks[i];
                switch (t.Kind)
                {
                    case K.Ws:
                        sb.Append(t.Text);
                        break;
                    case K.Param:
                        sb.Append("@").Append(PositionalPrefix).Append(++m_positional);
                        break;
                    case K.Named:
                        sb.Append("@").Append(t.Text);
                        break;
                    case K.QIdent:
                        sb.Append(Quote(t.Text));
                        break;
                    case K.Punct:
                        if (t.Text == "(")
                        {
                            int close = Close(i, end);
                            sb.Append("(").Append(Emit(i + 1, close)).Append(close < end ? ")" : "");
                            i = close;
                        }
                        else if (t.Text == "{")
                        {
                            i = Escape(i, end, sb);
                        }
                        else if (t.Text == "+" && (KindAt(PrevSig(i, start)) == K.Str || StringOperand(NextSig(i + 1, end), end)))
                        {
                            sb.Append("||");
                        }
                        else
                        {
                            sb.Append(t.Text);
                        }
                        break;
                    case K.Word:
                        i = EmitWord(i, end, sb, ref pendingLimit);
                        break;
                    default:
                        sb.Append(t.Text);
                        break;
                }
            }
            if (pendingLimit != null)
                sb.Append(" LIMIT ").Append(pendingLimit);
            return sb.ToString();
        }

        private int EmitWord(int i, int end, StringBuilder sb, ref string pendingLimit)
        {
            string text = m_toks[i].Text;
            string up = text.ToUpperInvariant();
            int next = NextSig(i + 1, end);
            bool call = next < end && IsPunct(next, "(");

            if (up == "SELECT")
            {
                sb.Append(text);
                int j = next;
                if (IsWord(j, "DISTINCT") || IsWord(j, "ALL"))
                    j = NextSig(j + 1, end);
                if (IsWord(j, "TOP"))
                {
                    int n = NextSig(j + 1, end);
                    if (n < end && (m_toks[n].Kind == K.Num || m_toks[n].Kind == K.Param))
                    {
                        sb.Append(Emit(i + 1, j));
                        pendingLimit = m_toks[n].Kind == K.Num ? m_toks[n].Text : "@" + PositionalPrefix + (++m_positional);
                        return n;
                    }
                }
                return i;
            }
            if (up == "@@IDENTITY")
            {
                sb.Append("lastval()");
                return i;
            }
            if (up == "X$USER")
            {
                sb.Append("(SELECT upper(rolname) AS \"xu$name\", CASE WHEN rolcanlogin THEN 0 ELSE 64 END AS \"xu$flags\" FROM pg_roles) AS x$user");
                return i;
            }
            if (up == "CURRENT_TIMESTAMP")
            {
                sb.Append("LOCALTIMESTAMP");
                return call ? Close(next, end) : i;
            }
            if (up == "WITH" && call && IsWord(NextSig(next + 1, end), "INDEX"))
            {
                // A table hint, WITH (INDEX(name)): PostgreSQL picks its indexes itself.
                return Close(next, end);
            }
            if (text.IndexOf('#') >= 0)
            {
                sb.Append(Quote(text));
                return i;
            }
            if (!call)
            {
                sb.Append(text);
                return i;
            }

            int close = Close(next, end);
            List<int[]> args = SplitArgs(next, close);
            switch (up)
            {
                case "IFNULL":
                case "ISNULL":
                    sb.Append("COALESCE");
                    return i;
                case "UCASE":
                    sb.Append("UPPER");
                    return i;
                case "LCASE":
                    sb.Append("LOWER");
                    return i;
                case "NOW":
                    sb.Append("LOCALTIMESTAMP");
                    return close;
                case "CURDATE":
                    sb.Append("CURRENT_DATE");
                    return close;
                case "CURTIME":
                    sb.Append("LOCALTIME");
                    return close;
                case "DATABASE":
                    sb.Append("current_database()");
                    return close;
                case "COUNT":
                    sb.Append("CAST(").Append(text).Append("(").Append(Emit(next + 1, close)).Append(") AS INTEGER)");
                    return close;
                case "IF":
                    if (args.Count == 3)
                    {
                        sb.Append("CASE WHEN ").Append(Arg(args[0])).Append(" THEN ").Append(Arg(args[1]))
                          .Append(" ELSE ").Append(Arg(args[2])).Append(" END");
                        return close;
                    }
                    break;
                case "CAST":
                    {
                        int asWord = -1;
                        for (int k = next + 1; k < close; k++)
                        {
                            if (IsPunct(k, "(")) k = Close(k, close);
                            else if (IsWord(k, "AS")) asWord = k;
                        }
                        if (asWord > 0)
                        {
                            int type = NextSig(asWord + 1, close);
                            sb.Append("CAST(").Append(Emit(next + 1, asWord)).Append("AS ").Append(MapType(type, close)).Append(")");
                            return close;
                        }
                    }
                    break;
                case "CONVERT":
                    if (args.Count == 2)
                    {
                        int type = NextSig(args[1][0], args[1][1]);
                        sb.Append("CAST(").Append(Arg(args[0])).Append(" AS ").Append(MapType(type, args[1][1])).Append(")");
                        return close;
                    }
                    break;
                case "TIMESTAMPDIFF":
                case "DATEDIFF":
                    if (args.Count == 3)
                    {
                        sb.Append(Diff(Unit(args[0]), Arg(args[1]), Arg(args[2])));
                        return close;
                    }
                    break;
                case "TIMESTAMPADD":
                case "DATEADD":
                    if (args.Count == 3)
                    {
                        string unit = Unit(args[0]);
                        string add = "(" + Arg(args[2]) + " + (" + Arg(args[1]) + ") * INTERVAL '1 " + unit + "')";
                        sb.Append(up == "DATEADD" && unit != "second" && unit != "minute" && unit != "hour" ? "CAST(" + add + " AS DATE)" : add);
                        return close;
                    }
                    break;
                case "DATEPART":
                    if (args.Count == 2)
                    {
                        sb.Append("CAST(EXTRACT(").Append(Unit(args[0])).Append(" FROM ").Append(Arg(args[1])).Append(") AS INTEGER)");
                        return close;
                    }
                    break;
            }
            sb.Append(text);
            return i;
        }

        private string Diff(string unit, string from, string to)
        {
            string seconds = "EXTRACT(EPOCH FROM (CAST(" + to + " AS TIMESTAMP) - CAST(" + from + " AS TIMESTAMP)))";
            switch (unit)
            {
                case "minute": return "CAST(TRUNC(" + seconds + " / 60) AS INTEGER)";
                case "hour": return "CAST(TRUNC(" + seconds + " / 3600) AS INTEGER)";
                case "day": return "(CAST(" + to + " AS DATE) - CAST(" + from + " AS DATE))";
                case "week": return "CAST(TRUNC((CAST(" + to + " AS DATE) - CAST(" + from + " AS DATE)) / 7) AS INTEGER)";
                case "month":
                case "year":
                case "quarter":
                    string months = "((EXTRACT(YEAR FROM " + to + ") - EXTRACT(YEAR FROM " + from + ")) * 12 + EXTRACT(MONTH FROM " + to + ") - EXTRACT(MONTH FROM " + from + "))";
                    int per = unit == "month" ? 1 : unit == "quarter" ? 3 : 12;
                    return "CAST(TRUNC(" + months + " / " + per + ") AS INTEGER)";
                // Seconds as BIGINT: the program stops a heartbeat by setting it to its zero timestamp
                // (year 1), whose distance from now in seconds is beyond an INTEGER.
                default: return "CAST(TRUNC(" + seconds + ") AS BIGINT)";
            }
        }

        private string Unit(int[] arg)
        {
            string u = Arg(arg).Trim().Trim('\'').ToLowerInvariant();
            if (u.StartsWith("sql_tsi_")) u = u.Substring(8);
            switch (u)
            {
                case "ss": case "s": case "second": return "second";
                case "mi": case "n": case "minute": return "minute";
                case "hh": case "hour": return "hour";
                case "dd": case "d": case "day": case "dayofyear": case "dy": case "y": return "day";
                case "wk": case "ww": case "week": return "week";
                case "mm": case "m": case "month": return "month";
                case "qq": case "q": case "quarter": return "quarter";
                case "yy": case "yyyy": case "year": return "year";
                default: return u;
            }
        }

        private int Escape(int open, int end, StringBuilder sb)
        {
            // {d '2024-01-31'}, {t '10:00:00'}, {ts '..'}, {fn FUNC(..)}
            int close = open;
            int depth = 0;
            for (int k = open; k < end; k++)
            {
                if (IsPunct(k, "{")) depth++;
                else if (IsPunct(k, "}") && --depth == 0) { close = k; break; }
            }
            if (close == open) close = end;
            int kw = NextSig(open + 1, close);
            string up = kw < close && m_toks[kw].Kind == K.Word ? m_toks[kw].Text.ToUpperInvariant() : "";
            string prefix = up == "D" ? "DATE " : up == "T" ? "TIME " : up == "TS" ? "TIMESTAMP " : up == "FN" || up == "CALL" ? "" : null;
            if (prefix == null)
                sb.Append("{").Append(Emit(open + 1, close)).Append("}");
            else
                sb.Append(prefix).Append(Emit(NextSig(kw + 1, close), close));
            return close;
        }

        private string MapType(int start, int end)
        {
            if (start >= end || m_toks[start].Kind != K.Word)
                return Emit(start, end);
            int typeEnd = TypeEnd(start, end);
            string word = m_toks[start].Text.ToUpperInvariant();
            if (word.StartsWith("SQL_")) word = word.Substring(4);
            string args = typeEnd > start + 1 ? Emit(NextSig(start + 1, typeEnd), typeEnd) : "";
            string mapped;
            switch (word)
            {
                case "BINARY": case "VARBINARY": case "LONGVARBINARY": case "BLOB": mapped = "BYTEA"; break;
                case "LONGVARCHAR": case "MEMO": case "CLOB": case "NLONGVARCHAR": case "WLONGVARCHAR": mapped = "TEXT"; break;
                case "TINYINT": case "UTINYINT": case "BYTE": case "BIT": mapped = "SMALLINT"; break;
                case "USMALLINT": case "INT": case "INTEGER": mapped = "INTEGER"; break;
                case "UINTEGER": case "UINT": case "BIGINT": mapped = "BIGINT"; break;
                case "UBIGINT": mapped = "NUMERIC(20)"; break;
                case "DOUBLE": case "FLOAT": mapped = "DOUBLE PRECISION"; break;
                case "REAL": mapped = "REAL"; break;
                case "CURRENCY": mapped = "NUMERIC(19,4)"; break;
                case "DATETIME": case "AUTOTIMESTAMP": case "TIMESTAMP": mapped = "TIMESTAMP"; break;
                case "IDENTITY": mapped = "SERIAL"; break;
                case "SMALLIDENTITY": mapped = "SMALLSERIAL"; break;
                case "BIGIDENTITY": mapped = "BIGSERIAL"; break;
                case "GUID": case "UNIQUEIDENTIFIER": mapped = "UUID"; break;
                case "NVARCHAR": case "WVARCHAR": case "VARCHAR":
                    mapped = args.Length > 0 ? "VARCHAR" + args : "VARCHAR"; break;
                case "NCHAR": case "WCHAR": case "CHAR": case "CHARACTER":
                    mapped = args.Length > 0 ? "CHAR" + args : "VARCHAR"; break;
                default:
                    return Emit(start, end);
            }
            return mapped + Emit(typeEnd, end);
        }

        // The end of a type name: the word and a directly following (n[,m]).
        private int TypeEnd(int type, int end)
        {
            int p = NextSig(type + 1, end);
            if (p < end && IsPunct(p, "("))
                return Close(p, end) + 1;
            return type + 1;
        }

        private string Arg(int[] range)
        {
            return Emit(range[0], range[1]).Trim();
        }

        // ---- token helpers ---------------------------------------------------------------------------

        private List<int[]> SplitArgs(int open, int close)
        {
            List<int[]> args = new List<int[]>();
            int s = open + 1;
            for (int k = open + 1; k < close; k++)
            {
                if (IsPunct(k, "(")) k = Close(k, close);
                else if (IsPunct(k, ",")) { args.Add(new[] { s, k }); s = k + 1; }
            }
            if (close > open + 1) args.Add(new[] { s, close });
            return args;
        }

        private int Close(int open, int end)
        {
            int depth = 0;
            for (int k = open; k < end; k++)
            {
                if (IsPunct(k, "(")) depth++;
                else if (IsPunct(k, ")") && --depth == 0) return k;
            }
            return end;
        }

        private int NextSig(int i, int end)
        {
            while (i < end && m_toks[i].Kind == K.Ws) i++;
            return i;
        }

        private int PrevSig(int i, int start)
        {
            i--;
            while (i >= start && m_toks[i].Kind == K.Ws) i--;
            return i;
        }

        private K KindAt(int i)
        {
            return i >= 0 && i < m_toks.Count ? m_toks[i].Kind : K.Ws;
        }

        // A string literal, or an IF(c, a, b) whose a or b begins with a string operand.
        private bool StringOperand(int i, int end)
        {
            int open = NextSig(i + 1, end);
            if (KindAt(i) == K.Str)
                return true;
            if (!IsWord(i, "IF") || !IsPunct(open, "("))
                return false;
            List<int[]> args = SplitArgs(open, Close(open, end));
            return args.Count == 3 && (StringOperand(NextSig(args[1][0], args[1][1]), args[1][1]) || StringOperand(NextSig(args[2][0], args[2][1]), args[2][1]));
        }

        private bool IsWord(int i, string word)
        {
            return i >= 0 && i < m_toks.Count && m_toks[i].Kind == K.Word && string.Equals(m_toks[i].Text, word, StringComparison.OrdinalIgnoreCase);
        }

        private bool IsPunct(int i, string p)
        {
            return i >= 0 && i < m_toks.Count && m_toks[i].Kind == K.Punct && m_toks[i].Text == p;
        }

        private string Ident(int i)
        {
            return i < m_toks.Count ? m_toks[i].Text : string.Empty;
        }

        private static string Quote(string ident)
        {
            return "\"" + ident.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        private static string Unquote(string literal)
        {
            return literal.Substring(1, literal.Length - 2).Replace("''", "'");
        }

        private static List<Tok> Tokenize(string s)
        {
            List<Tok> toks = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int st = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    toks.Add(new Tok(K.Ws, s.Substring(st, i - st)));
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    toks.Add(new Tok(K.Ws, " "));
                }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? s.Length : e + 2;
                    toks.Add(new Tok(K.Ws, " "));
                }
                else if (c == '\'')
                {
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == '\'' && i + 1 < s.Length && s[i + 1] == '\'') i += 2;
                        else if (s[i] == '\'') { i++; break; }
                        else i++;
                    }
                    toks.Add(new Tok(K.Str, s.Substring(st, i - st)));
                }
                else if (c == '"' || c == '[')
                {
                    char q = c == '"' ? '"' : ']';
                    StringBuilder id = new StringBuilder();
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == q && q == '"' && i + 1 < s.Length && s[i + 1] == '"') { id.Append('"'); i += 2; }
                        else if (s[i] == q) { i++; break; }
                        else id.Append(s[i++]);
                    }
                    toks.Add(new Tok(K.QIdent, id.ToString()));
                }
                // A bare ':' (not a name, not part of a '::' cast) is a positional parameter like '?'.
                else if (c == '?' || (c == ':' && (i + 1 >= s.Length || !(char.IsLetter(s[i + 1]) || s[i + 1] == '_' || s[i + 1] == ':')) && !(i > 0 && s[i - 1] == ':')))
                {
                    i++;
                    toks.Add(new Tok(K.Param, "?"));
                }
                else if (c == '@' && i + 1 < s.Length && s[i + 1] == '@')
                {
                    i += 2;
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    toks.Add(new Tok(K.Word, s.Substring(st, i - st)));
                }
                else if ((c == '@' || c == ':') && i + 1 < s.Length && (char.IsLetter(s[i + 1]) || s[i + 1] == '_')
                         && !(c == ':' && i > 0 && s[i - 1] == ':'))
                {
                    i++;
                    while (i < s.Length && IsWordChar(s[i]) && s[i] != '#' && s[i] != '$') i++;
                    toks.Add(new Tok(K.Named, s.Substring(st + 1, i - st - 1)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#' || c == '$')
                {
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    toks.Add(new Tok(K.Word, s.Substring(st, i - st)));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                    {
                        i += 2;
                        while (i < s.Length && char.IsDigit(s[i])) i++;
                    }
                    toks.Add(new Tok(K.Num, s.Substring(st, i - st)));
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (two == "::" || two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "||")
                    {
                        i += 2;
                        toks.Add(new Tok(K.Punct, two));
                    }
                    else
                    {
                        i++;
                        toks.Add(new Tok(K.Punct, c.ToString(CultureInfo.InvariantCulture)));
                    }
                }
            }
            return toks;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';
        }
    }
}
