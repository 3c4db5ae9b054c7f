/* Stand-in for the licence check (pmAccess / pmAccess64, CheckAccessCodeVB), written from its callers
 * (psCommon pmAccess, pmAccess64): they take 2 or 3 as licensed. The licence check stays in force: the
 * stand-in always refuses, whatever program code is asked for. */
int CheckAccessCodeVB(int programCode)
{
    (void)programCode;
    return 0;
}
