#pragma warning disable 1591

namespace ProjectSymbolsSplash.My
{
    /// <summary>
    /// Application.myapp
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.CodeDom.Compiler.GeneratedCode("MyTemplate", "11.0.0.0")]
    internal class MyApplication : Microsoft.VisualBasic.ApplicationServices.ApplicationBase
    {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public MyApplication()
        {
        }
    }
}
namespace ProjectSymbolsSplash.My
{
    // NOTE: This file is auto-generated; do not modify it directly.  To make changes,
    // or if you encounter build errors in this file, go to the Project Designer
    // (go to Project Properties or double-click the My Project node in
    // Solution Explorer), and make changes on the Application tab.
    //
    [global::System.CodeDom.Compiler.GeneratedCode("MyTemplate", "11.0.0.0")]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class MyComputer : Microsoft.VisualBasic.Devices.Computer
    {

        [global::System.Diagnostics.DebuggerHidden()]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public MyComputer()
            : base()
        {
        }
    }
}

#pragma warning restore 1591
