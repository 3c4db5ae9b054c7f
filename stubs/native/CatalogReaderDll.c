/* Stand-in for the catalog library (CatalogReaderDll / CatalogReaderDll64: CatalogReader, PriceLine2,
 * ChangeActiveMfg), written from its callers (psAcCommon CatalogReader, PriceLine, getPsSymbol). It
 * works on the plain data files: the active enterprise in PSPlaceA.ini, the installed enterprises in
 * PSSymbolsInstalled.ini and each enterprise's catalog <MfgSupportFiles>/<ENT>.cat (data/README.md).
 * The real library shows a catalog browser; the stand-in's browser is the host's command line (the
 * AutoCAD stand-in's StandIn class, reached through Mono's embedding API): it lists the catalog's parts
 * and reads the part number typed. */
#include "psdata.h"

/* Mono's embedding API, exported by the mono program that loads this library. */
extern void *mono_image_loaded(const char *name);
extern void *mono_method_desc_new(const char *name, int include_namespace);
extern void *mono_method_desc_search_in_image(void *desc, void *image);
extern void mono_method_desc_free(void *desc);
extern void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);
extern void *mono_domain_get(void);
extern void *mono_string_new(void *domain, const char *text);
extern char *mono_string_to_utf8(void *string);
extern void mono_free(void *p);

/* Calls the host's StandIn.<method>, with the argument text unless it is NULL. Its string result (free
 * it with mono_free), or NULL for none, no host or an exception. */
static char *host(const char *method, const char *text)
{
    char name[128];
    void *image = mono_image_loaded("AutoCAD"), *desc, *found, *args[1], *result, *exc = NULL;
    if (!image) return NULL;
    snprintf(name, sizeof name, "Autodesk.AutoCAD.StandIn:%s", method);
    desc = mono_method_desc_new(name, 1);
    found = mono_method_desc_search_in_image(desc, image);
    mono_method_desc_free(desc);
    if (!found) return NULL;
    if (text) args[0] = mono_string_new(mono_domain_get(), text);
    result = mono_runtime_invoke(found, NULL, text ? args : NULL, &exc);
    return result && !exc ? mono_string_to_utf8(result) : NULL;
}

/* The browser: lists the parts of the enterprise's catalog and reads the part number typed into part.
 * 0 when nothing was typed (Esc or no host). */
static int browse(const char *enterprise, char *part, size_t size)
{
    char line[1024], text[1200], *field[8], *typed;
    FILE *f = enterprise_file(NULL, enterprise, ".cat");
    if (!f) return 0;
    snprintf(text, sizeof text, "Catalog of %s:", enterprise);
    host("WriteLine", text);
    while (fgets(line, sizeof line, f))
        if (split(line, field, 8) == 8 && strcmp(field[0], "PART") == 0) {
            snprintf(text, sizeof text, "  %s  %s (catalog %s)", field[2], field[3], field[1]);
            host("WriteLine", text);
        }
    fclose(f);
    host("Write", "Part number: ");
    if (!(typed = host("ReadLine", NULL))) return 0;
    snprintf(part, size, "%s", typed);
    mono_free(typed);
    trim(part);
    return *part != 0;
}

/* PSPlaceA.ini in Mono's ApplicationData folder ($XDG_CONFIG_HOME, else ~/.config). */
static void placea_path(char *out, size_t size)
{
    const char *config = getenv("XDG_CONFIG_HOME"), *home = getenv("HOME");
    if (config && *config) snprintf(out, size, "%s/LanleVel/PSPlaceA.ini", config);
    else snprintf(out, size, "%s/.config/LanleVel/PSPlaceA.ini", home ? home : "");
}

/* Writes PN= and MC= (the catalog code) of the part pP, or of the part chosen in the browser when pP is
 * empty, into the file pX. With no active enterprise (or no catalog for it) it asks the caller to select
 * one ("1" in chCallSelectMfg); with no part chosen or one not in the catalog, to select a part number
 * ("1" in chCallSelectPartNum). Returns no
 * window. nPID is an Int16 (32-bit) or a long (64-bit): both arrive in one register or stack slot. */
void *CatalogReader(const char *pM, const char *pP, const char *pT1, const char *pT2, const char *pT3,
                    const char *pT4, const char *pT5, const char *pZ, const char *pX, const char *pY,
                    int bF, int bS, const char *pI, long long nPID, int bPO,
                    char *chCallSelectMfg, char *chCallSelectPartNum)
{
    char enterprise[256], placea[1024], line[1024], out[2048], chosen[256], *field[8];
    FILE *f;

    if (pM && *pM) snprintf(enterprise, sizeof enterprise, "%s", pM);
    else {
        placea_path(placea, sizeof placea);
        ini_get(placea, "PSPlace", "ActiveMfg", enterprise, sizeof enterprise);
    }
    if (!*enterprise || !(f = enterprise_file(NULL, enterprise, ".cat"))) {
        if (chCallSelectMfg) strcpy(chCallSelectMfg, "1");
        return NULL;
    }
    fclose(f);
    if (pP && !*pP && browse(enterprise, chosen, sizeof chosen)) pP = chosen;
    if (!find_part(NULL, enterprise, "", pP, line, sizeof line, field)) {
        if (chCallSelectPartNum) strcpy(chCallSelectPartNum, "1");
        return NULL;
    }
    snprintf(out, sizeof out, "%s", pX ? pX : "");
    slashes(out);
    if ((f = fopen(out, "w"))) {
        fprintf(f, "PN=%s\nMC=%s\n", field[2], field[1]);
        fclose(f);
    }
    return NULL;
}

/* Writes the price line of part sPN (catalog sMFC, "" = any) of the active enterprise into fTemp:
 * PD= description, PL= list price, WT= weight, VO= volume, CG= generic code, then ON=, OD=, OG=, OL=
 * for each option in sON (codes separated by non-breaking spaces, backslashes, commas or spaces) that
 * the catalog holds for the part. An unknown part gives an empty file. 0 when the part was priced. */
int PriceLine2(const char *sPN, const char *sMFC, const char *sPZ, const char *sON, const char *sOD,
               const char *sPL, const char *sPD, const char *fTemp, int bUpdatePD)
{
    char enterprise[256], placea[1024], part[1024], line[1024], options[1024], out[2048];
    char *field[8], *option[6], *code;
    FILE *f, *cat;
    int found;

    placea_path(placea, sizeof placea);
    ini_get(placea, "PSPlace", "ActiveMfg", enterprise, sizeof enterprise);
    snprintf(out, sizeof out, "%s", fTemp ? fTemp : "");
    slashes(out);
    if (!(f = fopen(out, "w"))) return 1;
    found = find_part(NULL, enterprise, sMFC, sPN, part, sizeof part, field);
    if (found) {
        fprintf(f, "PD=%s\nPL=%s\nWT=%s\nVO=%s\nCG=%s\n", field[3], field[4], field[5], field[6], field[7]);
        snprintf(options, sizeof options, "%s", sON ? sON : "");
        /* Mono hands the non-breaking space over as UTF-8 (C2 A0). */
        for (code = strtok(options, "\xC2\xA0\\, "); code; code = strtok(NULL, "\xC2\xA0\\, "))
            if ((cat = enterprise_file(NULL, enterprise, ".cat"))) {
                while (fgets(line, sizeof line, cat))
                    if (split(line, option, 6) == 6 && strcmp(option[0], "OPTION") == 0
                        && strcmp(option[1], sPN) == 0 && strcmp(option[2], code) == 0) {
                        fprintf(f, "ON=%s\nOD=%s\nOG=%s\nOL=%s\n", option[2], option[3], option[4], option[5]);
                        break;
                    }
                fclose(cat);
            }
    }
    fclose(f);
    return found ? 0 : 1;
}

/* Makes enterprise number iINDX of [Installed Manufacturers] in PSSymbolsInstalled.ini the active one:
 * its name and Mfg code go into ActiveMfgLongName= and ActiveMfg= of PSPlaceA.ini. 0 (false) for an
 * index that names no installed enterprise. */
int ChangeActiveMfg(int iINDX)
{
    char folder[1024], installed[2048], index[16], name[256], code[256], placea[1024];
    char *text = NULL, line[1024];
    size_t size = 0, used = 0;
    FILE *f;

    pointer_folder("PSCatalogsInstalledINI", folder, sizeof folder);
    snprintf(installed, sizeof installed, "%s/PSSymbolsInstalled.ini", folder);
    snprintf(index, sizeof index, "%d", iINDX);
    if (!ini_get(installed, "Installed Manufacturers", index, name, sizeof name) || !*name
        || !ini_get(installed, name, "Mfg", code, sizeof code) || !*code)
        return 0;

    placea_path(placea, sizeof placea);
    if (!(f = fopen(placea, "r"))) return 0;
    while (fgets(line, sizeof line, f)) {
        char changed[1024];
        if (strncmp(line, "ActiveMfgLongName=", 18) == 0) snprintf(changed, sizeof changed, "ActiveMfgLongName=%s\n", name);
        else if (strncmp(line, "ActiveMfg=", 10) == 0) snprintf(changed, sizeof changed, "ActiveMfg=%s\n", code);
        else snprintf(changed, sizeof changed, "%s", line);
        if (used + strlen(changed) + 1 > size) {
            size = (size + strlen(changed) + 1) * 2;
            text = realloc(text, size);
        }
        strcpy(text + used, changed);
        used += strlen(changed);
    }
    fclose(f);
    if (!(f = fopen(placea, "w"))) { free(text); return 0; }
    if (text) fputs(text, f);
    fclose(f);
    free(text);
    return 1;
}
