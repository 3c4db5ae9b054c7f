/* Shared by the native stand-ins of the symbol library (CatalogReaderDll.c, CrossRefVB.c): reading the
 * plain data files that data/setup.sh puts in place (formats: data/README.md). Paths may come from the
 * plug-ins with backslashes; they are read with slashes. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Where the plug-ins find the pointer file: Mono's CommonApplicationData is /usr/share. */
#define POINTER_INI "/usr/share/LanleVel/PSSymbolsPointer.ini"

static void trim(char *s)
{
    size_t n = strlen(s), i = 0;
    while (n > 0 && (s[n - 1] == '\n' || s[n - 1] == '\r' || s[n - 1] == ' ' || s[n - 1] == '\t')) s[--n] = 0;
    while (s[i] == ' ' || s[i] == '\t') i++;
    memmove(s, s + i, n - i + 1);
}

static void slashes(char *s)
{
    for (; *s; s++) if (*s == '\\') *s = '/';
}

/* The value of key in [section] of an INI file, names without regard to case; key NULL takes the
 * section's first "name=value" line. 0 when there is none (out is then ""). */
static int ini_get(const char *path, const char *section, const char *key, char *out, size_t size)
{
    char line[1024];
    int in = 0;
    FILE *f = fopen(path, "r");
    out[0] = 0;
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        char *eq;
        trim(line);
        if (line[0] == '[') {
            char *end = strchr(line, ']');
            if (end) *end = 0;
            in = strcasecmp(line + 1, section) == 0;
        } else if (in && (eq = strchr(line, '='))) {
            *eq = 0;
            trim(line);
            if (!key || strcasecmp(line, key) == 0) {
                snprintf(out, size, "%s", eq + 1);
                trim(out);
                fclose(f);
                return 1;
            }
        }
    }
    fclose(f);
    return 0;
}

/* A folder named in the pointer file, with slashes and no trailing one. */
static void pointer_folder(const char *section, char *out, size_t size)
{
    size_t n;
    ini_get(POINTER_INI, section, NULL, out, size);
    slashes(out);
    n = strlen(out);
    while (n > 1 && out[n - 1] == '/') out[--n] = 0;
}

/* The file <MfgSupportFiles>/<enterprise><extension>, or <support>/... when support is given. */
static FILE *enterprise_file(const char *support, const char *enterprise, const char *extension)
{
    char folder[1024], path[2048];
    if (support && *support) {
        snprintf(folder, sizeof folder, "%s", support);
        slashes(folder);
    } else
        pointer_folder("MfgSupportFiles", folder, sizeof folder);
    snprintf(path, sizeof path, "%s/%s%s", folder, enterprise, extension);
    return fopen(path, "r");
}

/* Splits a comma-separated line in place; the number of fields. */
static int split(char *line, char **field, int max)
{
    int n = 0;
    trim(line);
    field[n++] = line;
    for (; *line && n < max; line++)
        if (*line == ',') { *line = 0; field[n++] = line + 1; }
    return n;
}

/* The catalog line "PART,catalog,part,description,list price,weight,volume,generic" of a part in the
 * enterprise's catalog (<ENT>.cat); catalog "" matches any. 1 when found, its fields in field[0..7]. */
static int find_part(const char *support, const char *enterprise, const char *catalog, const char *part,
                     char *line, size_t size, char **field)
{
    FILE *f;
    if (!enterprise || !*enterprise || !part || !*part) return 0;
    if (!(f = enterprise_file(support, enterprise, ".cat"))) return 0;
    while (fgets(line, (int)size, f))
        if (split(line, field, 8) == 8 && strcmp(field[0], "PART") == 0 && strcmp(field[2], part) == 0
            && (!catalog || !*catalog || strcmp(field[1], catalog) == 0)) {
            fclose(f);
            return 1;
        }
    fclose(f);
    return 0;
}
