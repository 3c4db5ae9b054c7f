/*
 * Registers the AutoCAD commands for this library: a few that start Windows tools, a few that hand
 * layer work to Layers or psAcCommon.Methods, and two test commands that list part-number
 * attribute names and highlight selected inserts. The nested psAcCommonPrintCommands class runs
 * when AutoCAD loads the assembly and, in debug builds only, prints the public instance method
 * names of Commands to the command line, marking repeated names.
 */
using System;
using aCommon;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System.Diagnostics;

namespace psAcCommon {
    /// <summary>
    /// The command methods here are found by AutoCAD through their CommandMethod attributes. The
    /// dev flag is read from the registry once, when the type is first used, and other classes such
    /// as dxfFiles check Commands.dev to decide whether to print timing and trace messages.
    /// </summary>
    public class Commands {
        // for debugging
        #region config
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        #endregion

        /// <summary>
        /// AutoCAD calls Initialize when it loads the assembly and Terminate when it unloads it,
        /// because the class implements IExtensionApplication.
        /// </summary>
        public class psAcCommonPrintCommands : IExtensionApplication {
            public void Initialize() {
                System.Reflection.Assembly executingAssem = System.Reflection.Assembly.GetExecutingAssembly();
                object[] aObjArray = executingAssem.GetCustomAttributes(typeof(DebuggableAttribute), false);

                // The listing only runs when the assembly carries a DebuggableAttribute that turns
                // off the JIT optimizer, which is the case for a typical debug build, so release
                // builds print nothing here.
                if (aObjArray.Length > 0 && (aObjArray[0] is DebuggableAttribute)) {
                    DebuggableAttribute debAttr = (DebuggableAttribute)aObjArray[0];
                    if (debAttr.IsJITOptimizerDisabled) {
                        Type t = typeof(Commands);
                        // Only public instance methods declared on Commands itself are listed, so
                        // the static layer commands such as createPs2dLayer never show up in this
                        // output.
                        System.Reflection.MethodInfo[] methods = t.GetMethods(System.Reflection.BindingFlags.DeclaredOnly |
                        System.Reflection.BindingFlags.Public |
                        System.Reflection.BindingFlags.Instance);
                        string[] methodNames = new string[methods.Length];

                        foreach (System.Reflection.MethodInfo mi in methods) {
                            string methodName = mi.Name;
                            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", methodName);
                            // Names are compared in upper case, so two methods whose names differ
                            // only in letter case are marked as duplicates. The check runs before
                            // the current name is stored, so a name never matches itself.
                            if (Array.IndexOf(methodNames, methodName.ToUpper()) >= 0) Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\tDUPLICATE!");
                            // The slot for each name is the method's position in the methods
                            // array, so methodNames stays parallel to methods.
                            methodNames[Array.IndexOf(methods, mi)] = methodName.ToUpper();
                        }
                    }
                }
            }

            public void Terminate() { }
        }


        /// <summary>
        /// Each of these commands only starts the named program and returns at once; it neither
        /// waits for the program nor checks its result.
        /// </summary>
        [CommandMethod("cmd")]
        public void cmd() {
            Process.Start("cmd.exe");
        }

        [CommandMethod("cleanmgr")]
        public void cleanmgr() {
            Process.Start("cleanmgr.exe");
        }

        [CommandMethod("dfrgui")]
        public void dfrgui() {
            Process.Start("dfrgui.exe");
        }

        [CommandMethod("mycomputer")]
        public void mycomputer() {
            Process.Start("explorer.exe");
        }

        [CommandMethod("msinfo32")]
        public void msinfo32() {
            Process.Start("msinfo32.exe");
        }

        [CommandMethod("createPs2dLayer")]
        public static void createPs2dLayer() {
            Layers.createPs2dLayer();
        }

        [CommandMethod("thawPs2dLayer")]
        public static void thawPs2dLayer() {
            Layers.thawPs2dLayer();
        }

        [CommandMethod("freezePs2dLayer")]
        public static void freezePs2dLayer() {
            Layers.freezePs2dLayer();
        }

        [CommandMethod("createPs3dLayer")]
        public static void createPs3dLayer() {
            Layers.createPs3dLayer();
        }

        [CommandMethod("thawPs3dLayer")]
        public static void thawPs3dLayer() {
            Layers.thawPs3dLayer();
        }

        [CommandMethod("freezePs3dLayer")]
        public static void freezePs3dLayer() {
            Layers.freezePs3dLayer();
        }

        [CommandMethod("makeTypicalsFolder")]
        public void makeTypicalsFolder() {
            psAcCommon.Methods.makeTypicalsFolder();
        }
        [CommandMethod("testAttDefsPartNum")]
        public void testAttDefsPartNum() {
            // Writes each entry of attDefsPartNum on its own line, then a final newline so the
            // next prompt starts cleanly.
            foreach (string s in psAcCommon.Methods.attDefsPartNum)
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(string.Format("\n{0}", s));
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n");
        }

        [CommandMethod("testSsGetPsInserts")]
        public void testSsGetPsInserts() {
            // The selection helper may return null or an empty collection, and both cases are
            // handled by the check that follows.
            ObjectIdCollection ins = Selection.ssGetPsInserts("Pick some f-ing inserts with attributes:");

            if (ins != null && ins.Count > 0) {
                Document acDoc = Application.DocumentManager.MdiActiveDocument;
                Editor ed = acDoc.Editor;
                Database db = acDoc.Database;

                using (Transaction tr = acDoc.TransactionManager.StartTransaction()) {
                    foreach (ObjectId id in ins) {
                        BlockReference br = tr.GetObject(id, OpenMode.ForRead) as BlockReference;
                        if (br != null) {
                            // Each reference is opened for read and then upgraded to write inside
                            // the transaction before Highlight is called on it.
                            br.UpgradeOpen();
                            br.Highlight();
                        }
                    }
                    tr.Commit();
                }
            }
        }





    }
}
