/* Stands in for the part of SQL Server's SQL dialect that PostgreSQL cannot parse, for the
 * engine's database stand-in (stubs/database). A tiny ODBC driver linked in front of psqlODBC:
 * it defines only SQLExecDirect(W) and SQLPrepare(W), rewrites CONVERT(type, expr) to
 * CAST(expr AS type), drops WITH (NOLOCK), and hands the statement on to psqlODBC. Every
 * other ODBC call resolves to psqlODBC itself. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <sql.h>
#include <sqlucode.h>

typedef SQLRETURN (*stmtfn)(SQLHSTMT, SQLWCHAR *, SQLINTEGER);
typedef SQLRETURN (*stmtfnA)(SQLHSTMT, SQLCHAR *, SQLINTEGER);

static int lower(SQLWCHAR c) { return (c >= 'A' && c <= 'Z') ? c + 32 : c; }
static int isword(SQLWCHAR c) { return c == '_' || (c >= '0' && c <= '9') || (lower(c) >= 'a' && lower(c) <= 'z'); }
static int isspace16(SQLWCHAR c) { return c == ' ' || c == '\t' || c == '\r' || c == '\n'; }

/* Case-insensitive match of an ASCII word at s[i]. */
static int word(const SQLWCHAR *s, int n, int i, const char *w)
{
	for (; *w; w++, i++)
		if (i >= n || lower(s[i]) != *w)
			return 0;
	return i;
}

static int skipspace(const SQLWCHAR *s, int n, int i)
{
	while (i < n && isspace16(s[i]))
		i++;
	return i;
}

/* Index of the ',' (stop == ',') or the ')' closing the current level, from i; -1 if none. */
static int scan(const SQLWCHAR *s, int n, int i, SQLWCHAR stop)
{
	int depth = 0;
	for (; i < n; i++) {
		SQLWCHAR c = s[i];
		if (c == '\'' || c == '"') {
			for (i++; i < n && s[i] != c; i++)
				;
		} else if (c == '(')
			depth++;
		else if (c == ')') {
			if (depth == 0)
				return i;
			depth--;
		} else if (c == stop && depth == 0)
			return i;
	}
	return -1;
}

/* Rewrites s[0..n) into out (which has room), returns the length written. */
static int rewrite(const SQLWCHAR *s, int n, SQLWCHAR *out)
{
	int i = 0, o = 0, j, k, comma, close;
	while (i < n) {
		SQLWCHAR c = s[i];
		if (c == '\'' || c == '"') {
			out[o++] = s[i++];
			while (i < n && s[i] != c)
				out[o++] = s[i++];
			if (i < n)
				out[o++] = s[i++];
			continue;
		}
		if (i == 0 || !isword(s[i - 1])) {
			/* WITH (NOLOCK) */
			if ((j = word(s, n, i, "with")) && (j = skipspace(s, n, j)) < n && s[j] == '('
				&& (k = word(s, n, skipspace(s, n, j + 1), "nolock"))
				&& (k = skipspace(s, n, k)) < n && s[k] == ')') {
				i = k + 1;
				continue;
			}
			/* CONVERT(type, expr) */
			if ((j = word(s, n, i, "convert")) && (j = skipspace(s, n, j)) < n && s[j] == '('
				&& (comma = scan(s, n, j + 1, ',')) > 0 && s[comma] == ','
				&& (close = scan(s, n, comma + 1, 0)) > 0) {
				static const char cast[] = "CAST(", as[] = " AS ";
				for (k = 0; cast[k]; k++)
					out[o++] = cast[k];
				o += rewrite(s + comma + 1, close - comma - 1, out + o);
				for (k = 0; as[k]; k++)
					out[o++] = as[k];
				for (k = j + 1; k < comma; k++)
					out[o++] = s[k];
				out[o++] = ')';
				i = close + 1;
				continue;
			}
		}
		out[o++] = s[i++];
	}
	return o;
}

static SQLRETURN forward(const char *name, SQLHSTMT h, SQLWCHAR *text, SQLINTEGER len)
{
	stmtfn real = (stmtfn)dlsym(RTLD_NEXT, name);
	int n = 0;
	SQLWCHAR *out;
	SQLRETURN rc;
	if (text == NULL)
		return real(h, text, len);
	if (len == SQL_NTS)
		while (text[n])
			n++;
	else
		n = len;
	/* CONVERT(t,e) -> CAST(e AS t) grows by at most 3 characters per "CONVERT(". */
	out = malloc((2 * n + 16) * sizeof(SQLWCHAR));
	n = rewrite(text, n, out);
	out[n] = 0;
	rc = real(h, out, n);
	free(out);
	return rc;
}

SQLRETURN SQL_API SQLExecDirectW(SQLHSTMT h, SQLWCHAR *text, SQLINTEGER len)
{
	return forward("SQLExecDirectW", h, text, len);
}

SQLRETURN SQL_API SQLPrepareW(SQLHSTMT h, SQLWCHAR *text, SQLINTEGER len)
{
	return forward("SQLPrepareW", h, text, len);
}

/* The narrow forms (isql): each byte is widened, rewritten (only ASCII is looked at) and narrowed. */
static SQLRETURN forwardA(const char *name, SQLHSTMT h, SQLCHAR *text, SQLINTEGER len)
{
	stmtfnA real = (stmtfnA)dlsym(RTLD_NEXT, name);
	int n = 0, i;
	SQLWCHAR *wide, *out;
	SQLCHAR *narrow;
	SQLRETURN rc;
	if (text == NULL)
		return real(h, text, len);
	n = len == SQL_NTS ? (int)strlen((char *)text) : len;
	wide = malloc((n + 1) * sizeof(SQLWCHAR));
	out = malloc((2 * n + 16) * sizeof(SQLWCHAR));
	for (i = 0; i < n; i++)
		wide[i] = text[i];
	n = rewrite(wide, n, out);
	narrow = malloc(n + 1);
	for (i = 0; i < n; i++)
		narrow[i] = (SQLCHAR)out[i];
	narrow[n] = 0;
	rc = real(h, narrow, n);
	free(wide);
	free(out);
	free(narrow);
	return rc;
}

SQLRETURN SQL_API SQLExecDirect(SQLHSTMT h, SQLCHAR *text, SQLINTEGER len)
{
	return forwardA("SQLExecDirect", h, text, len);
}

SQLRETURN SQL_API SQLPrepare(SQLHSTMT h, SQLCHAR *text, SQLINTEGER len)
{
	return forwardA("SQLPrepare", h, text, len);
}
