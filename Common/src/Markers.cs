namespace Common
{
    /// <summary>Target of the alias `using Ent = Common.Ent;` (002 blockTools); holds nothing.</summary>
    public static class Ent { }

    /// <summary>Target of the alias `using dbg = Common.MyDebug;` (002 blockTools); holds nothing.</summary>
    public static class MyDebug { }
}

namespace Common.PreSelect
{
    /// <summary>
    /// 013 psCursorPartInfo.cs imports `Common.PreSelect` but uses nothing from it; a namespace
    /// only exists in an assembly through a type, so this empty one keeps the import valid.
    /// </summary>
    public static class PreSelectNamespace { }
}
