/*
 * Registers the plug-in's AutoCAD command-line commands and its load-time setup. Most
 * CommandMethod-tagged methods are thin entry points that forward to a static method on another
 * class, sometimes after a license check chosen by OS bitness, a workspace test or a document
 * lock. The nested IExtensionApplication runs once when the assembly loads. In debug builds it
 * lists the public instance method names and flags case-insensitive repeats. It then caches the
 * active document, database and editor in static fields and attaches the system-variable event.
 * The three overrule toggles share one global Overruling switch, and SetBlkAttributes is the only
 * command that reads the cached globals, refreshing them first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    /// <summary>
    /// AutoCAD creates an instance of this class for each document in which one of its instance
    /// command methods runs, so anything shared between commands here is kept in static fields
    /// rather than instance fields.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Read from the registry once, when the class is first used. The turnOnDevComments and
        /// turnOffDevComments commands change only the stored value, and nothing in this class
        /// reassigns this field, so it keeps the value it was loaded with.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        /// <summary>
        /// Title and software-name strings come in pairs, one pair per tool. They are plain mutable
        /// statics rather than constants, so any code can overwrite them.
        /// </summary>
        public static string psChangeWallHeightTitle = "Change Wall Height";
        public static string psChangeWallHeightSoftwareName = "psChangeWallHeight";
        public static string psDemountableWallTitle = "ProjectSymbols Demountable Wall";
        public static string psDemountableWallSoftwareName = "psDemountableWall";
        public static string psDrawDoorsTitle = "ProjectSymbols Draw Door";
        public static string psDrawDoorsSoftwareName = "psDrawDoor";
        public static string psDrawWallsTitle = "ProjectSymbols Draw Wall";
        public static string psDrawWallsSoftwareName = "psDrawWall";
        public static string psDrawWindowsTitle = "ProjectSymbols Draw Window";
        public static string psDrawWindowsSoftwareName = "psDrawWindow";
        public static string psSetLayersTitle = "Set Architectural Layers";
        public static string psSetLayersSoftwareName = "psSetLayers";
     
        /// <summary>
        /// AutoCAD calls Initialize once when the assembly is loaded and Terminate when the
        /// application shuts down; Terminate does nothing here.
        /// </summary>
        public class prideRaPrintCommands : IExtensionApplication
        {
            public void Initialize()
            {
             
  //This bit checks the code for duplicate command names
                System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                // A DebuggableAttribute with the JIT optimizer disabled is what a default debug
                // build carries, so the method listing below runs only in such builds and prints
                // nothing in optimized builds.
                object[] customAttributes = myAssembly.GetCustomAttributes(typeof(System.Diagnostics.DebuggableAttribute), false);
                if (customAttributes.Length > 0 && customAttributes[0] is System.Diagnostics.DebuggableAttribute)
                {
                    System.Diagnostics.DebuggableAttribute attribute = (System.Diagnostics.DebuggableAttribute)customAttributes[0];
                    if (attribute.IsJITOptimizerDisabled == true)
                    {
                        Type classType = typeof(Commands);

                        // Only public instance methods declared on Commands itself are gathered,
                        // so the static thruView commands and inherited methods are not listed.
                        // The comparison uses method names, not the command strings given in the
                        // CommandMethod attributes.
                        System.Reflection.MethodInfo[] classMehtods = classType.GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                        string[] duplicateClassList = new string[classMehtods.Length];
                        for (int i = 0; i < classMehtods.Length; i++)
                        {
                            System.Reflection.MethodInfo info = classMehtods[i];
                            string methodName = info.Name;
                            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", methodName);
                            // The search runs before the current name is stored, so a name never
                            // matches itself, and unfilled slots are null and never match. For
                            // example, methods named psIsDoor and PSISDOOR both upper-case to
                            // PSISDOOR, and whichever comes later is marked DUPLICATE!. Overloads
                            // sharing one name are flagged the same way.
                            if (Array.IndexOf(duplicateClassList, methodName.ToUpper()) >= 0) Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\tDUPLICATE!");
                            duplicateClassList[i] = methodName.ToUpper();
                        }
                    }
                }
                // The cache is filled only while it is empty, and it is empty on a first load.
                // SetBlkAttributes refreshes it itself before use.
                if (acActiveDoc == null)
                {
                    initializeGlobals();
                }
                // The system-variable event is attached at every load. The addSysVarAppEvent and
                // removeSysVarAppEvent commands let a user attach or detach it by hand.
                Methods.addSysVarAppEvent();
            }
            public void Terminate()
            {
            }
        }

        /// <summary>
        /// Cached active document, database and editor. They point at whichever document was active
        /// when initializeGlobals last ran, which may differ from the current one after the user
        /// switches drawings.
        /// </summary>
        static Document acActiveDoc;
        static Database acCurDb;
        static Editor acDocEd;

        /// <summary>
        /// Requires an open active document: with none, MdiActiveDocument is null and reading its
        /// Database throws.
        /// </summary>
        static void initializeGlobals()
        {
            acActiveDoc = Application.DocumentManager.MdiActiveDocument;
            acCurDb = acActiveDoc.Database;
            acDocEd = acActiveDoc.Editor;
        }
        [CommandMethod("addSysVarAppEvent")]
        public void addSysVarAppEvent()
        {
            Methods.addSysVarAppEvent();
        }
        [CommandMethod("catalogReader")]
        public void catalogReader()
        {
            // The bitness of Windows picks which access-check library validates the license code.
            // The catalog reader runs only if that check returns true, and this method shows
            // nothing when it fails.
            if (Common.Windows.Is64BitOperatingSystem)
            {
                if (psCommon.pmAccess64.checkAccessCodeVB())
                {
                    CatalogReader.catalogReaderMethod();
                }
            }
            else
            {
                if (psCommon.pmAccess.checkAccessCodeVB())
                {
                    CatalogReader.catalogReaderMethod();
                }
            }
        }
        [CommandMethod("deleteDxfs")]
        public void deleteDxfs()
        {   
            // Only the top level of the user's temp folder is searched, because GetFiles with a
            // pattern defaults to the top directory; .dxf files in subfolders are left alone.
            string tempPath = Path.GetTempPath();
            if (Common.valid.str(tempPath))
            {
                DirectoryInfo dirinfo = new DirectoryInfo(tempPath);

                FileInfo[] DXFfiles = dirinfo.GetFiles("*.dxf");
                if (DXFfiles.Length > 0)
                {
                    for (int i = 0; i < DXFfiles.Length; i++) File.Delete(DXFfiles[i].FullName);
                }
                // The folder is scanned again after deleting, so the message reports what is
                // actually left. Zero remaining gives Complete; otherwise the count is shown, so 3
                // leftovers give Unable to delete 3 files.
                DXFfiles = dirinfo.GetFiles("*.dxf");
                if (DXFfiles.Length == 0) aCommon.Methods.alert("Complete");
                else aCommon.Methods.alert(string.Format("Unable to delete {0} files.", DXFfiles.Length.ToString()));
            }
        }
        [CommandMethod("GOO")]
        public void GripOverruleOnOff()
        {
            // Get the current document and database
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            // This local editor shadows the static acDocEd cache, so the message goes to the
            // current document whatever the cache holds.
            Editor acDocEd = acDoc.Editor;
            // The static overruling flag records whether the single shared overrule instance is
            // registered, so each run removes it if it is on and adds it if it is off. It is
            // registered against the Entity class, which covers every entity type derived from it.
            if (GripVectorOverrule.overruling)
            {
                // Overruling is one process-wide switch that is recomputed from all three flags
                // after each toggle. It therefore stays on while any of the grip, object or
                // subentity overrules is still registered, and turning one toggle off leaves the
                // others working.
                Overrule.RemoveOverrule(RXObject.GetClass(typeof(Entity)), GripVectorOverrule.theOverrule);
            }
            else
            {
                // Add overruling with the ‘true’ argument to make the overrule
                // an instance overrule
                Overrule.AddOverrule(RXObject.GetClass(typeof(Entity)), GripVectorOverrule.theOverrule, true);
            }
            // Toggle the‘overruling’ flag.
            GripVectorOverrule.overruling = !GripVectorOverrule.overruling;
            // Set the Overruling property
            Overrule.Overruling = GripVectorOverrule.overruling || TestObjectOverrule.overruling || TestSubentityOverrule.overruling;
            // Write a message to the Command Line before exiting.
            acDocEd.WriteMessage("\nGrip overruling turned {0}.",
            GripVectorOverrule.overruling ? "on" : "off");
        }
        [CommandMethod("manage2d3dLayers")]
        public void manage2d3dLayers()
        {
            Methods.managePs2dPs3dLayers();
        }
        [CommandMethod("oemPn")]
        public void oemPn()
        {
            // Same bitness-based license check as catalogReader; the tool runs only when the check
            // returns true.
            if (Common.Windows.Is64BitOperatingSystem)
            {
                if (psCommon.pmAccess64.checkAccessCodeVB())  OemPn.oemPnMethod();
            }
            else
            {
                if (psCommon.pmAccess.checkAccessCodeVB())  OemPn.oemPnMethod();
            }
        }
        [CommandMethod("OOO")]
        public void ObjectOverruleOnOff()
        {
            // Get the current document and database
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor acDocEd = acDoc.Editor;
            // Mirrors GOO but toggles the object overrule's own flag and instance; the shared
            // switch is recomputed the same way.
            if (TestObjectOverrule.overruling)
            {
                Overrule.RemoveOverrule(RXObject.GetClass(typeof(Entity)), TestObjectOverrule.theOverrule);
            }
            else
            {
                // Add overruling with the ‘true’ argument to make the overrule
                // an instance overrule
                Overrule.AddOverrule(RXObject.GetClass(typeof(Entity)), TestObjectOverrule.theOverrule, true);
            }
            // Toggle the‘overruling’ flag.
            TestObjectOverrule.overruling = !TestObjectOverrule.overruling;
            // Set the Overruling property
            Overrule.Overruling = GripVectorOverrule.overruling || TestObjectOverrule.overruling || TestSubentityOverrule.overruling;
            // Write a message to the Command Line before exiting.
            acDocEd.WriteMessage("\nObject overruling turned {0}.",
            TestObjectOverrule.overruling ? "on" : "off");
        }
        [CommandMethod("optionCopy")]
        public void optionCopy()
        {
            OptionCopy.optionCopyMethod();
        }
        [CommandMethod("optionCopyClearRegistry")]
        public void optionCopyClearRegistry()
        {
            OptionCopy.clearRegistry();
        }
        /// <summary>
        /// Session context lets the command run outside a single document's command context, for
        /// example while documents are being switched. Writes there need the document locked.
        /// UsePickSet hands it the preselected symbol.
        /// </summary>
        [CommandMethod("optionView", CommandFlags.Session | CommandFlags.UsePickSet)]
        public void optionView()
        {
            // The using statement without braces covers just the next call, so the document lock
            // is held for the whole of optionViewMethod and released when it returns, including on
            // an exception.
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            OptionView.optionViewMethod();
        }
        [CommandMethod("wsppn")]
        public void wsppn()
        {
            // The tool runs only when isWorkSpace returns true; otherwise the command ends here
            // without a message.
            if (aCommon.Methods.isWorkSpace())Ppn.ppnMethod();
        }
        [CommandMethod("ps2dTo3d")]
        public void ps2dTo3d()
        {
            Ps2dTo3d.ps2dTo3dMethod();
        }
        [CommandMethod("psAttributeModifier", CommandFlags.Session | CommandFlags.UsePickSet)]
        public void psAttributeModifier()
        {
            // Runs in session context like optionView, but no document lock is taken here, so any
            // drawing change made by psAttributeModifierMethod must take its own lock.
            PsAttributeModifier.psAttributeModifierMethod();
        }
        [CommandMethod("psChangeWallHeight")]
        public void psChangeWallHeight()
        {
            WallHeight.WallHeightMethod();
        }
        [CommandMethod("psCopyRotate")]
        public void psCopyRotate()
        {
            PsCopyRotate.PsCopyRotateMethod();
        }
        [CommandMethod("psCursorInfoOff")]
        public void psCursorInfoOff()
        {
            // The choice is saved as the string 0 under the key isItOn in the tool's registry
            // folder before the display changes; psCursorInfoOn saves 1, so the stored value
            // matches the last command run.
            Common.Methods.saveLast(psCursorPartInfo.regFolder, "isItOn", "0");
            psCursorPartInfo.psCursorInfoOff();
            aCommon.Methods.pln("The ProjectSymbols part information will not be displayed.");
        }
        [CommandMethod("psCursorInfoOn")]
        public void psCursorInfoOn()
        {
            Common.Methods.saveLast(psCursorPartInfo.regFolder, "isItOn", "1");
            psCursorPartInfo.psCursorInfoOn();
            aCommon.Methods.pln("The ProjectSymbols part information will now be displayed.");
        }
        [CommandMethod("psDemountableWall")]
        public void psDemountableWall()
        {
            DemountableWall.DemountableWallMethod();
        }
        [CommandMethod("psDowngradeDwg")]
        public void psDowngradeDwg()
        {
            PsDowngradeDwg.psDowngradeDwgMethod();
        }
        [CommandMethod("psDrawDoors")]
        public void psDrawDoors()
        {
            // Doors and windows share one drawing routine. The string argument selects the kind:
            // door here, window in psDrawWindows.
            OpeningDraw.OpeningMethod("door");
        }
        [CommandMethod("psDrawWalls")]
        public void psDrawWalls()
        {
            Wall.WallMethod();
        }
        [CommandMethod("psDrawWindows")]
        public void psDrawWindows()
        {
            OpeningDraw.OpeningMethod("window");
        }
        [CommandMethod("psFindOtherWallLine")]
        public void psFindOtherWallLine()
        {
            otherWall.highlightOtherWall();

        }
        [CommandMethod("psGetWallHeight")]
        public void psGetWallHeight()
        {
            Methods.getWallHeight();
        }
        [CommandMethod("psGetWallWidth")]
        public void psGetWallWidth()
        {
            Methods.getWallWidth();
        }
        /// <summary>
        /// The psIs commands below each forward to the Methods member with the matching name, one
        /// command per wall, door or window part.
        /// </summary>
        [CommandMethod("psIsDoor")]
        public void psIsDoor()
        {
            Methods.isDoor();
        }
        [CommandMethod("psIsDoorLL")]
        public void psIsDoorLL()
        {
            Methods.isDoorLL();
        }
        [CommandMethod("psIsDoorLR")]
        public void psIsDoorLR()
        {
            Methods.isDoorLR();
        }
        [CommandMethod("psIsDoorUL")]
        public void psIsDoorUL()
        {
            Methods.isDoorUL();
        }
        [CommandMethod("psIsDoorUR")]
        public void psIsDoorUR()
        {
            Methods.isDoorUR();
        }
        [CommandMethod("psIsWindow")]
        public void psIsWindow()
        {
            Methods.isWindow();
        }
        [CommandMethod("psIsWindowGlass")]
        public void psIsWindowGlass()
        {
            Methods.isWindowGlass();
        }
        [CommandMethod("psIsWindowJamb")]
        public void psIsWindowJamb()
        {
            Methods.isWindowJamb();
        }
        [CommandMethod("psIsWindowLine")]
        public void psIsWindowLine()
        {
            Methods.isWindowLine();
        }
        [CommandMethod("psIsWindowSill")]
        public void psIsWindowSill()
        {
            Methods.isWindowSill();
        }
        [CommandMethod("psIsWall")]
        public void psIsWall()
        {
            Methods.isWall();
        }
        [CommandMethod("psIsWallEndCap")]
        public void psIsWallEndCap()
        {
            Methods.isWallEndCap();
        }
        [CommandMethod("psIsWallOpeningJamb")]
        public void psIsWallOpeningJamb()
        {
            Methods.isWallOpeningJamb();
        }
        [CommandMethod("psIsWallSegment")]
        public void psIsWallSegment()
        {
            Methods.isWallSegment();
        } 
        [CommandMethod("psListWallHeights")]
        public void psListWallHeights()
        {
            Methods.listWallHeights();
        }
        [CommandMethod("psMakeTypical")]
        public void psMakeTypical()
        {
            makeTypical.psMakeTypicalMethod();
        }
        [CommandMethod("psmDxf")]
        public void psmDxf()
        {
            psm.psmDxfMethod();
        }
        [CommandMethod("psMatchWallLines")]
        public void psMatchWallLines()
        {
            Methods.matchWallLines();
        }
        [CommandMethod("psMoveRotate")]
        public void psMoveRotate()
        {
            PsMoveRotate.PsMoveRotateMethod();
        }
        [CommandMethod("psPreferences")] 
        public void psPreferences()
        {
            // Here the class is psPreferencesMethod and the method is psPreferences, the reverse
            // of the naming the other commands use.
            psPreferencesMethod.psPreferences();
        }
        [CommandMethod("psSetLayers")]
        public void psSetLayers()
        {
            // The form is shown as a modal dialog owned by the AutoCAD main window, so the command
            // waits until it closes. CenterParent centers it over that window, and the false
            // argument stops AutoCAD from saving and restoring its size and position.
            LayersSetArchForm Form2 = new LayersSetArchForm();
            Form2.StartPosition = FormStartPosition.CenterParent;
            Application.ShowModalDialog(Application.MainWindow.Handle, Form2, false);
        }
        [CommandMethod("psSetLayersClearRegistry")]
        public void psSetLayersClearRegistry()
        {
            Methods.clearRegistryPsSetLayers();
        }
        [CommandMethod("psSolidToMesh")]
        public void psSolidToMesh()
        {
            PsSolidToMesh.psSolidToMeshMethod();
        }
        [CommandMethod("psUnZipFiles")]
        public void psUnZipFiles()
        {
            PsUnZipFiles.psUnZipFilesMethod();
        }
        [CommandMethod("psUpgradeDwg")]
        public void psUpgradeDwg()
        {
            PsUpgradeDwg.psUpgradeDwgMethod();
        }
        [CommandMethod("psWallTrimClosedL")]
        public void psWallTrimClosedL()
        {
            // Command names and WallTrim method names differ slightly: psWallTrimClosedL calls
            // wallTrimCloseL, and psWallTrimClosedT calls wallTrimCloseT.
            WallTrim.wallTrimCloseL();
        }
        [CommandMethod("psWallTrimClosedT")]
        public void psWallTrimClosedT()
        {
            WallTrim.wallTrimCloseT();
        }        
        [CommandMethod("psWallTrimL")]
        public void psWallTrimL()
        {
            WallTrim.wallTrimL();
        }
        [CommandMethod("psWallTrimOpenT")]
        public void psWallTrimOpenT()
        {
            WallTrim.wallTrimOpenT();
        }
        [CommandMethod("psWallTrimX")]
        public void psWallTrimX()
        {
            WallTrim.wallTrimX();
        }
        [CommandMethod("psWallTrimY")]
        public void psWallTrimY()
        {
            WallTrim.wallTrimY();
        }
        [CommandMethod("syneTra")]
        public void syneTra()
        {
            SyneTra.syneTraMethod();
        }
        [CommandMethod("removeSysVarAppEvent")]
        public void removeSysVarAppEvent()
        {
            // Detaches the handler attached in Initialize or by the addSysVarAppEvent command.
            Methods.removeSysVarAppEvent();
        }
        [CommandMethod("replaceBlock")]
        public void replaceBlock()
        {
            ReplaceBlock.replaceBlockMethod();
        }
        [CommandMethod("SetBlkAttributes")]
        public void SetBlkAttributes()
        {

            // The globals are refreshed, so the prompt and transaction go to the active document.
            initializeGlobals();
            PromptEntityOptions entityOptions =
            new PromptEntityOptions("\nSelect a block reference:");
            entityOptions.SetRejectMessage("\nInvalid selection...");
            // The true argument asks for an exact class match, so only plain block references are
            // accepted. Derived types such as tables or multiple-insert blocks are rejected with
            // the message set above.
            entityOptions.AddAllowedClass(typeof(BlockReference), true);
            PromptEntityResult entityResult = acDocEd.GetEntity(entityOptions);

            // Cancelling, pressing Esc or any other non-OK status returns before a transaction
            // starts, so the drawing is left unchanged.
            if (entityResult.Status != PromptStatus.OK)
            {
                return;
            }

            using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                // With the prompt limited to BlockReference, the as cast is expected to succeed.
                // The block's name and layer are echoed before any change is made.
                BlockReference br = tr.GetObject(entityResult.ObjectId, OpenMode.ForWrite) as BlockReference;
                acDocEd.WriteMessage("\n - Instance of block: " + br.Name + " on Layer: " + br.Layer);
                if (br.AttributeCollection.Count > 0)
                {
                    foreach (ObjectId arId in br.AttributeCollection)
                    {
                        AttributeReference ar = tr.GetObject(arId, OpenMode.ForWrite) as AttributeReference;
                        // Each attribute's text height is doubled in place, so 2.5 becomes 5.0 and
                        // a second run takes it to 10.0. A block with no attributes gets only the
                        // echo line.
                        ar.Height = 2 * (ar.Height);
                    }
                }
                // Changes are saved only by Commit; leaving the using block without it would abort
                // the transaction and discard the new heights.
                tr.Commit();
            }
        }
        [CommandMethod("SOO")]
        public void SubentityOverruleOnOff()
        {
            // Get the current document and database
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor acDocEd = acDoc.Editor;
            // Same toggle pattern as GOO and OOO, applied to the subentity overrule's own flag and
            // instance.
            if (TestSubentityOverrule.overruling)
            {
                Overrule.RemoveOverrule(RXObject.GetClass(typeof(Entity)), TestSubentityOverrule.theOverrule);
            }
            else
            {
                // Add overruling with the ‘true’ argument to make the overrule
                // an instance overrule
                Overrule.AddOverrule(RXObject.GetClass(typeof(Entity)), TestSubentityOverrule.theOverrule, true);
            }
            // Toggle the‘overruling’ flag.
            TestSubentityOverrule.overruling = !TestSubentityOverrule.overruling;
            // Set the Overruling property
            Overrule.Overruling = GripVectorOverrule.overruling || TestObjectOverrule.overruling || TestSubentityOverrule.overruling;
            // Write a message to the Command Line before exiting.
            acDocEd.WriteMessage("\nSubentity overruling turned {0}.",
            TestSubentityOverrule.overruling ? "on" : "off");
        }
        [CommandMethod("tagBySelection")]
        public void tagBySelection()
        {
            TagBySelection.tagBySelectionMethod();
        }
        [CommandMethod("testGetDxf")]
        public void testGetDxf()
        {   //try to extract a file from a 7zip psm software package
            // The timer brackets only the extraction call, so the reported time covers pulling one
            // named DXF entry out of a fixed psm archive into the temp folder.
            aCommon.Timer.startTimer();
            string fileData = "C:\\\\Program Files\\\\LanleVel\\\\ProjectSymbols\\\\Symbols\\\\KTKSMT3.psm";
            string[] fileNames = { "KWRR24243648L_3D.dxf" };
            string destination = "C:\\Temp\\";
            psCommon.sevenZip.extractDxfsFromPsmToFolder(fileData, fileNames, destination);
            aCommon.Timer.stopTimer();
        }
        [CommandMethod("testTGinsert")]
        public void testTGinsert()
        {
            TestTGinsert.testTGinsertMethod();
        }
        [CommandMethod("testLinesWithin")]
        public void testLinesWithin()
        {
            Methods.areLinesWithinEachOthersEndpointsMethod();
        }
        [CommandMethod("thruView")]
        public static void thruViewGlass()
        {
            ThruView.thruViewMethod();
        }
        [CommandMethod("thruView-Restore")]
        public static void thruViewGlassRestore()
        {
            ThruView.thruViewRestoreMethod();
        }
        [CommandMethod("turnOffDevComments")]
        public void turnOffDevComments()
        {
            // Only the stored registry value changes; the dev field was read when the class was
            // first used and is not updated here.
            psCommon.registry.pmDebugMessagesValueSetOff();
        }
        [CommandMethod("turnOnDevComments")]
        public void turnOnDevComments()
        {
            psCommon.registry.pmDebugMessagesValueSetOn();
        }
        [CommandMethod("updateTypePaths")]
        public void updateTypePaths()
        {
            UpdateTypePaths.updateTypePathsMethod();
        }
        [CommandMethod("uText")]
        public void uText()
        {
            UText.uTextMethod();
        }
    }
}
