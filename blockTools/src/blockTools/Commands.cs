/*
 * Registers AutoCAD commands that list block names, layouts and attribute paths, build the callout
 * and detail-cut symbol blocks, and write blocks out, each handing its work to helper classes. The
 * nested extension class runs when the add-in loads and, when the JIT optimizer is disabled,
 * prints the public methods declared on Commands, flagging names that repeat regardless of case.
 * The static properties read the active document each time they are used, so commands always act
 * on the drawing current at that moment.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;

using Common;
using aCommon;
using dbg=Common.MyDebug;

using layerTools;

namespace blockTools
{
   public class Commands
   {
      /// <summary>
      /// These are read each time they are used, so they refer to the document active at that
      /// moment.
      /// </summary>
      public static Document acActiveDoc
      { get { return Application.DocumentManager.MdiActiveDocument; } }
      /// <summary>
      /// Dereferencing acActiveDoc here throws NullReferenceException when no document is active.
      /// </summary>
      public static Editor acDocEd { get { return acActiveDoc.Editor; } }
      public static Database acCurDb { get { return acActiveDoc.Database; } }

      [CommandMethod("listAllBlockNames")]
      public static void testAllBlocks()
      {
         string[] ss = Methods.allBlocks(true);
         foreach (string s in ss)
            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n"+s);
         // The closing newline puts the prompt back on a fresh line after the list.
         Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n");
      }

      [CommandMethod("makeDetailCut")]
      public static void makeDetailCut()
      {
         Symbols.makeDetailCut();
      }

      [CommandMethod("testGetLayout")]
      public static void testGetLayout()
      {
         string l = "*Model_Space";
         // The result is tested for a null ObjectId to choose which of the two messages to print.
         if (! Methods.getLayout(null,l).IsNull)
            aCommon.Methods.pln(string.Format("\n{0} ObjectId is found.",l));
         else
            aCommon.Methods.pln(string.Format("\n{0} ObjectId is NOT found.",l));
      }

      [CommandMethod("testGetLayoutNames")]
      public static void testGetLayoutNames()
      {
         string[] layoutNames = Methods.getLayoutNames(null);
         for (int i = 0; i < layoutNames.Count(); i++)
            aCommon.Methods.pln(string.Format("\n{0}\t{1}",i.ToString(),layoutNames[i]));
      }

      [CommandMethod("testSelectAllInserts")]
      public static void testSelectAllInserts()
      {
         string[] paths = Methods.getTypeAttributePaths();
         for (int i = 0; i < paths.Count(); i++)
            aCommon.Methods.pln(string.Format("\n{0}\t{1}",i.ToString(),paths[i]));
      }

      [CommandMethod("testMakeSymbolsBlocks")]
      public static void testMakeCallout()
      {
         // Each maker returns at once if a block of that name already exists, so running this
         // command again leaves existing definitions unchanged.
         makeSymbols.makeCallout("callout",0.1875);
         makeSymbols.makeCalloutArrow("calloutArrow",0.1875);
         makeSymbols.makeDetailCutArrow("detailCutArrow");
      }

      [CommandMethod("wblockAllBlocks")]
      public static void wblockAllBlocks()
      {
         blockTools.wblockAllBlocks.wblockAllBlocksMethod();
      }

      /// <summary>
      /// AutoCAD calls this when the add-in loads. In builds with the JIT optimizer disabled it
      /// writes the public methods declared on Commands to the command line.
      /// </summary>
      public class blockToolsPrintCommands : IExtensionApplication
      {
         public void Initialize()
         {
            Assembly myAsm = Assembly.GetExecutingAssembly();

            object[] attsAsm = myAsm.
               GetCustomAttributes(typeof(DebuggableAttribute),false);

            // Only the first DebuggableAttribute returned is examined.
            if(attsAsm.Length>0 && attsAsm[0] is DebuggableAttribute)
            {
               DebuggableAttribute da = attsAsm[0] as DebuggableAttribute;
               if(da.IsJITOptimizerDisabled)
               {
                  Type t = typeof(Commands);
                  // DeclaredOnly leaves out inherited methods such as ToString, but public
                  // property getters are methods too, so get_acActiveDoc, get_acDocEd and
                  // get_acCurDb are listed along with the commands.
                  MethodInfo[] mis =
                     t.GetMethods(BindingFlags.Public |
                     BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
                  // Method names are kept in upper case so names differing only in case are
                  // compared as equal; IndexOf finds the first match, so one below i is an
                  // earlier method of the same name.
                  String[] inputs = new string[mis.Length];
                  for(int i=0;i<mis.Length;i++)
                  {
                     MethodInfo mi = mis[i];
                     String s = mi.Name;
                     inputs[i] = s.ToUpper();
                     Application.DocumentManager.MdiActiveDocument.Editor.
                           WriteMessage("\n\t{0}", s);
                     // Slots above i are still null and never match. Example: with Foo at 0 and
                     // foo at 2, at i equal to 2 IndexOf returns 0, which is below 2, so DUPLICATE
                     // is printed after foo.
                     if(Array.IndexOf(inputs,s.ToUpper())<i)
                        Application.DocumentManager.MdiActiveDocument.Editor.
                           WriteMessage("\tDUPLICATE!");
                  }
               }
            }
         }

         public void Terminate()
         {
         }
      }    
   }
}
