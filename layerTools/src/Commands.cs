/*
 * Registers AutoCAD commands that act on layers. Each command is a thin wrapper that hands its
 * work to Methods, to ListEntitiesOnLayer or to a scripted command line, and a few test commands
 * print what Methods returns. The static properties look up the active document on every read, so
 * no document state is kept between commands. A nested extension application runs when the
 * assembly loads. If the assembly was built with the JIT optimiser disabled, it prints the public
 * method names of Commands and marks any names that repeat.
 */
namespace layerTools
{
    using System;
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.EditorInput;
    using System.Windows.Forms;
    using System.Reflection;
    using Application = Autodesk.AutoCAD.ApplicationServices.Application;


    public class Commands
    {
        /// <summary>
        /// These are read each time they are used, so they refer to the document active at that
        /// moment.
        /// </summary>
        public static Document acActiveDoc
        { get { return Application.DocumentManager.MdiActiveDocument; } }
        /// <summary>
        /// Both go through acActiveDoc on each read, so they follow the user when the active
        /// document changes between calls.
        /// </summary>
        public static Editor acDocEd { get { return acActiveDoc.Editor; } }
        public static Database acCurDb { get { return acActiveDoc.Database; } }


        /// <summary>
        /// The six layersAll commands share one method and differ only by an integer code from 0 to
        /// 5 and two flags: On and Thaw pass true, true, and the other four pass false, false.
        /// </summary>
        [CommandMethod("layersAllOn")]
        public static void layersAllOn()
        {
            Methods.layersAllDoIt(0, true, true);
        }

        [CommandMethod("layersAllOff")]
        public static void layersAllOff()
        {
            Methods.layersAllDoIt(1, false, false);
        }


        [CommandMethod("layersAllThaw")]
        public static void layersAllThaw()
        {
            Methods.layersAllDoIt(2, true, true);
        }

        [CommandMethod("layersAllFreeze")]
        public static void layersAllFreeze()
        {
            Methods.layersAllDoIt(3, false, false);
        }

        [CommandMethod("layersAllFreezeXref")]
        public static void layersAllFreezeXref()
        {
            Methods.layersAllDoIt(4, false, false);
        }

        [CommandMethod("layersAllUnlock")]
        public static void layersAllUnlock()
        {
            Methods.layersAllDoIt(5, false, false);
        }

        /// <summary>
        /// The three Selected commands share one method that takes the action as a word: Off,
        /// Freeze or Lock.
        /// </summary>
        [CommandMethod("layersOffSelected")]
        public static void layersOffSelected()
        {
            Methods.selectedLyrOnFrzOrLck("Off");
        }

        [CommandMethod("layersFreezeSelected")]
        public static void layersFreezeSelected()
        {
            Methods.selectedLyrOnFrzOrLck("Freeze");
        }

        [CommandMethod("layersLockSelected")]
        public static void layersLockSelected()
        {
            Methods.selectedLyrOnFrzOrLck("Lock");
        }

        [CommandMethod("listAllLayers")]
        public static void listAllLayer()
        {
            // Drives the command-line form of LAYER: the leading underscore asks for the English
            // command name, ? chooses listing, * matches every layer and the empty string answers
            // the next prompt like Enter.
            aCommon.CommandLine.Command("_-layer", "?", "*", "");
        }




        [CommandMethod("listEntitiesOnLayer")]
        public static void listEntitiesOnLayer()
        {
            ListEntitiesOnLayer.listEntitiesOnLayerMethod();
        }


        [CommandMethod("testCurrentLayer")]
        public static void testCurrentLayer()
        {
            MessageBox.Show(Methods.currentLayer());
        }

        [CommandMethod("testAllLayers")]
        public static void testAllLayers()
        {
            // Each name is written with a leading newline so it starts its own line at the command
            // prompt.
            string[] lyrs = Methods.allLayerNames(true, null);
            foreach (string lyr in lyrs)
            {
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + lyr);
            }
        }

        [CommandMethod("testAllBlocksWithLayer")]
        public static void testAllBlocksWithLayer()
        {
            // Only layer 0 is queried, and the newline written after the loop puts the prompt back
            // on a fresh line.
            string[] blks = Methods.listBlocksWithThisLayer("0");
            foreach (string blk in blks)
            {
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + blk);
            }
            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n");
        }

        [CommandMethod("testBlockAllLayers")]
        public static void testBlockAllLayers()
        {
            Methods.blockAllLayers();
        }


        [CommandMethod("testCreateLayer")]
        public static void testCreateLayer()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            PromptResult promRes;
            string blockName = null;
            // Prompts again until a new layer name has been read; an empty or existing name asks
            // again, and Escape ends the command.
            do
            {
                PromptStringOptions PSOpt = new PromptStringOptions("Enter name of new layer to be created: ");
                // Lets a layer name contain spaces; without this, a space would end the input the
                // way Enter does.
                PSOpt.AllowSpaces = true;
                promRes = ed.GetString(PSOpt);
                if (promRes.Status == PromptStatus.OK)
                {
                    blockName = promRes.StringResult;
                    // A name not yet in the drawing is created at once, and the loop then ends if
                    // Common.valid.str accepts the name.
                    if (!Methods.existLayer(blockName))
                    {
                        Methods.createLayer(blockName);
                    }
                    else
                    {
                        if (Methods.existLayer(blockName))
                        {
                            MessageBox.Show("The layer name you entered already exists in this drawing.\nPlease enter a new layer name.", "Create Layer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Clearing the name keeps the loop going after the message, so the
                            // user is asked again.
                            blockName = null;
                        }
                    }
                }
            } while (promRes.Status == PromptStatus.OK && !Common.valid.str(blockName));
        }


        /// <summary>
        /// AutoCAD calls Initialize when it loads the assembly; Terminate has nothing to release.
        /// </summary>
        public class layerToolsPrintCommands : IExtensionApplication
        {
            public void Initialize()
            {
                Assembly assem = Assembly.GetExecutingAssembly();
                object[] attributes = assem.GetCustomAttributes(typeof(System.Diagnostics.DebuggableAttribute), false);
                // The check reads only the first DebuggableAttribute. When the JIT optimiser is
                // disabled, as in a typical debug build, the listing runs; otherwise Initialize
                // does nothing.
                if (attributes.Length > 0 && attributes[0] is System.Diagnostics.DebuggableAttribute)
                {
                    System.Diagnostics.DebuggableAttribute debuggableAttribute = attributes[0] as System.Diagnostics.DebuggableAttribute;
                    if (debuggableAttribute.IsJITOptimizerDisabled)
                    {
                        Type type = typeof(Commands);
                        // Lists the public methods declared on Commands; the commands above are
                        // static.
                        MethodInfo[] methodInfoArray = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);

                        #region clump
                        // Names are compared upper-cased, so two names that differ only in letter
                        // case count as duplicates. The property getters, such as get_acActiveDoc,
                        // appear in the list too. The names are those of the methods, not the
                        // command strings, so listAllLayer is printed for the listAllLayers
                        // command.
                        string[] methodNames = new string[methodInfoArray.Length];
                        int i = 0;
                        foreach (MethodInfo methodInfo in methodInfoArray)
                        {
                            string methodName = methodInfo.Name;
                            methodNames[i] = methodName.ToUpper();

                            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", methodName);
                            // IndexOf returns the first match, so a result below i means an
                            // earlier method has the same name.
                            if (Array.IndexOf(methodNames, methodName.ToUpper()) < i)
                                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\tDUPLICATE!");
                            i++;
                        }
                        #endregion
                    }
                }
            }

            public void Terminate()
            {

            }
        }
    }
}
