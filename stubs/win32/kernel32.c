/*
 * Stand-in for the Windows kernel32 functions this project P/Invokes
 * ([DllImport("kernel32")]): GetPrivateProfileString and WritePrivateProfileString
 * (Core.Mes.Common.INIFile) and SetLocalTime (Core.Mes.ClientFrameWork.SetTime).
 * Built into bin/libkernel32.so, the name Mono probes for "kernel32" next to the assembly.
 * The INI functions really read and write the file as Windows documents them;
 * SetLocalTime does not change this machine's clock: it records the requested time
 * in the file "win32-SetLocalTime.txt" in the temp folder ($TMPDIR, else /tmp).
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **v; int n; } lines_t;

/* Windows paths use backslashes */
static void unix_path(const char *file, char *out, size_t n)
{
    snprintf(out, n, "%s", file);
    for (char *p = out; *p; p++) if (*p == '\\') *p = '/';
}

static void load(const char *file, lines_t *l)
{
    char path[4096], buf[8192];
    l->v = NULL; l->n = 0;
    unix_path(file, path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f) return;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        l->v = realloc(l->v, (l->n + 1) * sizeof(char *));
        l->v[l->n++] = strdup(buf);
    }
    fclose(f);
}

static int save(const char *file, lines_t *l)
{
    char path[4096];
    unix_path(file, path, sizeof path);
    FILE *f = fopen(path, "w");
    if (!f) return 0;
    for (int i = 0; i < l->n; i++) if (l->v[i]) fprintf(f, "%s\r\n", l->v[i]);
    fclose(f);
    return 1;
}

static void release(lines_t *l)
{
    for (int i = 0; i < l->n; i++) free(l->v[i]);
    free(l->v);
}

/* copies s[0..len) without surrounding blanks */
static void copy_trim(const char *s, size_t len, char *out, size_t n)
{
    while (len && isspace((unsigned char)*s)) { s++; len--; }
    while (len && isspace((unsigned char)s[len - 1])) len--;
    if (len >= n) len = n - 1;
    memcpy(out, s, len);
    out[len] = 0;
}

/* "[name]" -> 1 and name */
static int section_of(const char *line, char *out, size_t n)
{
    while (isspace((unsigned char)*line)) line++;
    const char *e = strchr(line, ']');
    if (*line != '[' || !e) return 0;
    copy_trim(line + 1, e - line - 1, out, n);
    return 1;
}

/* "key=value" -> the value and key in out; else NULL */
static const char *key_of(const char *line, char *out, size_t n)
{
    while (isspace((unsigned char)*line)) line++;
    const char *eq = strchr(line, '=');
    if (*line == ';' || *line == '[' || !eq) return NULL;
    copy_trim(line, eq - line, out, n);
    return eq + 1;
}

/* first line of the section after its header (-1: none) and its end */
static int find_section(lines_t *l, const char *section, int *end)
{
    char name[1024];
    int start = -1;
    for (int i = 0; i < l->n; i++) {
        if (!l->v[i] || !section_of(l->v[i], name, sizeof name)) continue;
        if (start >= 0) { *end = i; return start; }
        if (strcasecmp(name, section) == 0) start = i + 1;
    }
    *end = l->n;
    return start;
}

static int find_key(lines_t *l, int start, int end, const char *key, const char **val)
{
    char name[1024];
    for (int i = start; i < end; i++) {
        const char *v = l->v[i] ? key_of(l->v[i], name, sizeof name) : NULL;
        if (v && strcasecmp(name, key) == 0) { if (val) *val = v; return i; }
    }
    return -1;
}

/* adds a name to a list of null-terminated names ending in an extra null */
static int list_add(char *buf, int size, int *pos, const char *s)
{
    int len = strlen(s);
    if (*pos + len + 2 > size) {
        int room = size - 2 - *pos;
        if (room > 0) memcpy(buf + *pos, s, room);
        buf[size - 2] = 0; buf[size - 1] = 0;
        *pos = size - 2;
        return 0;
    }
    memcpy(buf + *pos, s, len + 1);
    *pos += len + 1;
    buf[*pos] = 0;
    return 1;
}

/*
 * section NULL: all section names; key NULL: all key names of the section (each ending in a
 * null, the list in two). Otherwise the key's value (blanks and enclosing quotes removed), or
 * def without trailing blanks. Returns the characters copied, without the final null.
 */
int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buf, int size, const char *file)
{
    lines_t l;
    char name[1024], val[8192];
    int pos = 0, ret;
    if (size <= 0) return 0;
    if (size == 1) { buf[0] = 0; return 0; }
    buf[0] = buf[1] = 0;
    load(file, &l);
    if (!section || !key) {
        int end, start = section ? find_section(&l, section, &end) : 0;
        if (!section) end = l.n;
        for (int i = start; start >= 0 && i < end; i++) {
            int got = section ? key_of(l.v[i], name, sizeof name) != NULL
                              : section_of(l.v[i], name, sizeof name);
            if (got && !list_add(buf, size, &pos, name)) break;
        }
        release(&l);
        return pos;
    }
    int end, start = find_section(&l, section, &end);
    const char *v = NULL;
    if (start < 0 || find_key(&l, start, end, key, &v) < 0) {
        /* only trailing blanks are removed from the default */
        snprintf(val, sizeof val, "%s", def ? def : "");
        size_t n = strlen(val);
        while (n && isspace((unsigned char)val[n - 1])) val[--n] = 0;
    } else {
        copy_trim(v, strlen(v), val, sizeof val);
        size_t n = strlen(val);
        if (n >= 2 && (val[0] == '"' || val[0] == '\'') && val[n - 1] == val[0]) {
            memmove(val, val + 1, n - 2);
            val[n - 2] = 0;
        }
    }
    ret = strlen(val);
    if (ret > size - 1) ret = size - 1;
    memcpy(buf, val, ret);
    buf[ret] = 0;
    release(&l);
    return ret;
}

/*
 * Writes key=value into the section (both made if missing, the file too); value NULL deletes
 * the key, key NULL deletes the whole section. Returns nonzero on success.
 */
long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *file)
{
    lines_t l;
    char *line = NULL;
    long ok;
    if (!section) return 0;
    load(file, &l);
    int end, start = find_section(&l, section, &end);
    if (!key) {
        for (int i = start - 1; start >= 0 && i < end; i++) { free(l.v[i]); l.v[i] = NULL; }
    } else {
        int k = start < 0 ? -1 : find_key(&l, start, end, key, NULL);
        if (value) {
            line = malloc(strlen(key) + strlen(value) + 2);
            sprintf(line, "%s=%s", key, value);
        }
        if (k >= 0) {
            free(l.v[k]);
            l.v[k] = line;
        } else if (value) {
            if (start < 0) {
                char *head = malloc(strlen(section) + 3);
                sprintf(head, "[%s]", section);
                l.v = realloc(l.v, (l.n + 2) * sizeof(char *));
                l.v[l.n++] = head;
                start = end = l.n;
            }
            /* after the section's last non-blank line */
            int at = end;
            while (at > start && (!l.v[at - 1] || !*l.v[at - 1])) at--;
            l.v = realloc(l.v, (l.n + 1) * sizeof(char *));
            memmove(l.v + at + 1, l.v + at, (l.n - at) * sizeof(char *));
            l.v[at] = line;
            l.n++;
        }
    }
    ok = save(file, &l);
    release(&l);
    return ok;
}

typedef struct {
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

/* records the requested local time; the clock stays as it is */
int SetLocalTime(const SYSTEMTIME *t)
{
    char path[4096];
    const char *tmp = getenv("TMPDIR");
    snprintf(path, sizeof path, "%s/win32-SetLocalTime.txt", tmp && *tmp ? tmp : "/tmp");
    FILE *f = fopen(path, "w");
    if (!f) return 0;
    fprintf(f, "%04d-%02d-%02d %02d:%02d:%02d.%03d\n", t->wYear, t->wMonth, t->wDay,
            t->wHour, t->wMinute, t->wSecond, t->wMilliseconds);
    fclose(f);
    return 1;
}
