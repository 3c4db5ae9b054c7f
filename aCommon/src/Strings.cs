namespace aCommon
{
    /// <summary>
    /// The string helpers' class. 013 WindowForm.cs names it in a using alias (aString) but calls
    /// none of its members yet; the distance text helpers are Methods.ToDistance and
    /// Methods.DistanceStringTo.
    /// </summary>
    public static class Strings
    {
    }
}
