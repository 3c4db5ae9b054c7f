/* Stand-in for the cross-reference library (CrossRefVB / CrossRefVB64: LookupCrossRefVB,
 * LookupCrossRefNoOptDlgVB, LookupCrossRefNoOptDlg), written from its callers (psCommon LookupCrossRef*).
 * It reads the enterprise's cross-reference file <support>/<ENT>.xrf, lines "catalog,part,2D symbol,3D
 * symbol", and the description from its catalog <support>/<ENT>.cat (data/README.md). The real one may
 * show an options dialog; the stand-in has none and leaves the options as they are. */
#include "psdata.h"

/* The plug-ins' string buffers hold 255 characters. */
static void put(char *buffer, const char *value)
{
    if (buffer) snprintf(buffer, 255, "%s", value);
}

/* Fills the symbols, the catalog code (when none was given), the quantity 1 and the description of the
 * part; the buffers hold 255 characters. Returns 1 when the part was found, 0 when not (the outputs then
 * stay as they were). */
static int lookup(char *support, char *enterprise, char *partNum, char *symbol2D, char *symbol3D,
                  char *catalogCode, char *qt, char *dh)
{
    char line[1024], part[1024], *field[8];
    FILE *f;

    if (!support || !enterprise || !*enterprise || !partNum || !*partNum) return 0;
    if (!(f = enterprise_file(support, enterprise, ".xrf"))) return 0;
    while (fgets(line, sizeof line, f))
        if (split(line, field, 4) == 4 && strcmp(field[1], partNum) == 0
            && (!catalogCode || !*catalogCode || strcmp(field[0], catalogCode) == 0)) {
            put(symbol2D, field[2]);
            put(symbol3D, field[3]);
            put(catalogCode, field[0]);
            put(qt, "1");
            if (find_part(support, enterprise, field[0], partNum, part, sizeof part, field))
                put(dh, field[3]);
            fclose(f);
            return 1;
        }
    fclose(f);
    return 0;
}

#define CROSSREF_ARGS char *pEnterpriseSupportFilesPath, char *pEnterprise, char *pPartNum, \
    char *pSymbol2D, char *pSymbol3D, char *pCatalogCode, char *pOptions, char *pIText, int pOptionChanged, \
    char *pIText2, char *pIText3, char *pIText4, char *pIText5, char *pIText6, char *pQT, char *pDH, \
    char *pConn1, char *pConn2, char *pConn3, char *pConn4
#define CROSSREF_LOOKUP lookup(pEnterpriseSupportFilesPath, pEnterprise, pPartNum, pSymbol2D, pSymbol3D, \
    pCatalogCode, pQT, pDH)

int LookupCrossRefVB(CROSSREF_ARGS) { return CROSSREF_LOOKUP; }
int LookupCrossRefNoOptDlgVB(CROSSREF_ARGS) { return CROSSREF_LOOKUP; }
int LookupCrossRefNoOptDlg(CROSSREF_ARGS) { return CROSSREF_LOOKUP; }
