/* Stand-in for the Windows kernel32 profile calls that the plug-ins P/Invoke (GetPrivateProfileStringA,
 * WritePrivateProfileStringA), written from their callers: they read and write real INI files.
 * Strings come as UTF-8 (Mono marshals Ansi and, on Linux, CharSet.Auto so). As on Windows, paths may
 * use backslashes, file and folder names match without regard to case, sections and keys too, and a
 * file is created when written but its folder is not. */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

typedef struct { char **line; int n, cap; } Lines;

/* The path with slashes, each part that is missing as written taken from a case-insensitive match. */
static void resolve(const char *in, char *out, size_t size)
{
    char path[4096], *part, *save = NULL;
    struct stat st;
    snprintf(path, sizeof path, "%s", in);
    for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    out[0] = '\0';
    if (path[0] == '/') snprintf(out, size, "/");
    for (part = strtok_r(path, "/", &save); part; part = strtok_r(NULL, "/", &save)) {
        size_t len = strlen(out);
        const char *name = part;
        char dir[4096];
        snprintf(dir, sizeof dir, "%s%s", out, part);
        if (stat(dir, &st) != 0) {
            DIR *d = opendir(len ? out : ".");
            struct dirent *e;
            if (d) {
                while ((e = readdir(d)))
                    if (strcasecmp(e->d_name, part) == 0) { snprintf(dir, sizeof dir, "%s", e->d_name); name = dir; break; }
                closedir(d);
            }
        }
        snprintf(out + len, size - len, "%s%s", name, save && *save ? "/" : "");
    }
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = '\0';
    return s;
}

static void add(Lines *f, const char *s, int at)
{
    if (f->n == f->cap) f->line = realloc(f->line, (f->cap = f->cap ? f->cap * 2 : 32) * sizeof(char *));
    memmove(f->line + at + 1, f->line + at, (f->n - at) * sizeof(char *));
    f->line[at] = strdup(s);
    f->n++;
}

static void drop(Lines *f, int at, int count)
{
    for (int i = at; i < at + count; i++) free(f->line[i]);
    memmove(f->line + at, f->line + at + count, (f->n - at - count) * sizeof(char *));
    f->n -= count;
}

static int load(const char *path, Lines *f)
{
    char buf[8192];
    FILE *fp = fopen(path, "r");
    f->line = NULL; f->n = f->cap = 0;
    if (!fp) return 0;
    while (fgets(buf, sizeof buf, fp)) {
        size_t l = strlen(buf);
        while (l && (buf[l - 1] == '\n' || buf[l - 1] == '\r')) buf[--l] = '\0';
        add(f, buf, f->n);
    }
    fclose(fp);
    return 1;
}

static void release(Lines *f) { drop(f, 0, f->n); free(f->line); }

/* The section's header line, or -1; *end is the line after its last line. */
static int section(Lines *f, const char *name, int *end)
{
    int at = -1;
    for (int i = 0; i < f->n; i++) {
        char copy[8192], *s;
        snprintf(copy, sizeof copy, "%s", f->line[i]);
        s = trim(copy);
        if (*s != '[') continue;
        if (at >= 0) { *end = i; return at; }
        char *close = strchr(s, ']');
        if (close) { *close = '\0'; if (strcasecmp(trim(s + 1), name) == 0) at = i; }
    }
    *end = f->n;
    return at;
}

/* The key's line within the section's lines, or -1; its value is copied to value. */
static int find_key(Lines *f, int from, int to, const char *key, char *value, size_t size)
{
    for (int i = from; i < to; i++) {
        char copy[8192], *s, *eq;
        snprintf(copy, sizeof copy, "%s", f->line[i]);
        s = trim(copy);
        if (*s == ';' || !(eq = strchr(s, '='))) continue;
        *eq = '\0';
        if (strcasecmp(trim(s), key) != 0) continue;
        if (value) snprintf(value, size, "%s", trim(eq + 1));
        return i;
    }
    return -1;
}

int GetPrivateProfileStringA(const char *app, const char *key, const char *def, char *ret, unsigned int size, const char *file)
{
    char path[4096], value[8192];
    Lines f;
    int found = 0, end;
    if (!ret || size == 0) return 0;
    resolve(file ? file : "", path, sizeof path);
    if (app && key && load(path, &f)) {
        int at = section(&f, app, &end);
        found = at >= 0 && find_key(&f, at + 1, end, key, value, sizeof value) >= 0;
        release(&f);
    }
    if (found) {
        size_t l = strlen(value);
        /* A value in matching quotes is returned without them. */
        if (l >= 2 && (value[0] == '"' || value[0] == '\'') && value[l - 1] == value[0]) {
            memmove(value, value + 1, l - 2);
            value[l - 2] = '\0';
        }
    } else {
        snprintf(value, sizeof value, "%s", def ? def : "");
        size_t l = strlen(value);
        while (l && value[l - 1] == ' ') value[--l] = '\0';
    }
    snprintf(ret, size, "%s", value);
    return (int)strlen(ret);
}

/* A null key removes the section, a null string removes the key; otherwise the key is set. */
int WritePrivateProfileStringA(const char *app, const char *key, const char *str, const char *file)
{
    char path[4096], line[8192];
    Lines f;
    int end, at, k;
    FILE *fp;
    if (!app || !file) return 0;
    resolve(file, path, sizeof path);
    /* Removing from a file that is not there leaves it not there. */
    if (!load(path, &f) && (!key || !str)) return 1;
    at = section(&f, app, &end);
    if (!key) {
        if (at >= 0) drop(&f, at, end - at);
    } else if (!str) {
        if (at >= 0 && (k = find_key(&f, at + 1, end, key, NULL, 0)) >= 0) drop(&f, k, 1);
    } else {
        snprintf(line, sizeof line, "%s=%s", key, str);
        if (at < 0) {
            snprintf(line, sizeof line, "[%s]", app);
            add(&f, line, f.n);
            snprintf(line, sizeof line, "%s=%s", key, str);
            add(&f, line, f.n);
        } else if ((k = find_key(&f, at + 1, end, key, NULL, 0)) >= 0) {
            free(f.line[k]);
            f.line[k] = strdup(line);
        } else {
            /* After the section's last line that is not blank. */
            while (end > at + 1 && strspn(f.line[end - 1], " \t") == strlen(f.line[end - 1])) end--;
            add(&f, line, end);
        }
    }
    fp = fopen(path, "w");
    if (fp) {
        for (int i = 0; i < f.n; i++) fprintf(fp, "%s\r\n", f.line[i]);
        fclose(fp);
    }
    release(&f);
    return fp != NULL;
}
