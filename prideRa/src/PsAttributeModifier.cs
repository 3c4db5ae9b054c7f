/*
 * Looks up every model-space block reference that shares the part number of one chosen project
 * symbol, stores them in the static pss collection, and opens a modal dialog over them. The symbol
 * comes from the pickfirst selection when there is one, otherwise from an interactive prompt. If
 * the dialog is cancelled, undo runs back to a mark set just before it opened.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    public class PsAttributeModifier
    {
        /// <summary>
        /// Static, so it outlives each call; null or empty means nothing was found and no dialog
        /// opens.
        /// </summary>
        public static psAcCommon.psSymbolHITCollection pss = null;

        public static void psAttributeModifierMethod()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptSelectionResult selRes = ed.SelectImplied();
            psAcCommon.psSymbol symbol;
            // Reset so a result from an earlier run cannot open the dialog when nothing matches
            // now.
            pss = null;

            if (selRes.Status == PromptStatus.OK)
            {
                SelectionSet selSet = selRes.Value;
                ObjectId[] ids = selSet.GetObjectIds();

                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    for (int i = 0; i < ids.Length; i++)
                    {
                        try
                        {
                            // The cast throws for entities that are not block references, and the
                            // empty catch skips them.
                            BlockReference blockRef = (BlockReference)tr.GetObject(ids[i], OpenMode.ForRead);
                            if (blockRef != null && psAcCommon.Methods.isThisAProjectSymbol(blockRef.Id))
                            {
                                symbol = psAcCommon.getPsSymbolMethods.getPsSymbol(blockRef.Id, null);
                                // Overwritten for each matching symbol, so with several selected
                                // symbols the last one processed decides the collection.
                                pss = psAcCommon.getpsSymbolHITMethods.getAllSpecificPsBlockReferencesInModelSpaceCollection(symbol.partNumber);
                            }
                        }
                        catch
                        {
                        }
                    }
                    tr.Commit();
                }
            }
            else
            {
                symbol = psAcCommon.getPsSymbolMethods.selectPsSymbol("Select ProjectSymbol to modify");
                // Esc gives no symbol, and then no dialog.
                if (symbol != null) pss = psAcCommon.getpsSymbolHITMethods.getAllSpecificPsBlockReferencesInModelSpaceCollection(symbol.partNumber);
            }

            if (pss != null && pss.Count > 0)
            {
                // The mark is set before the dialog so a Cancel undoes back to this point.
                aCommon.CommandLine.UndoMark();
                psAttributeModifierForm form = new psAttributeModifierForm();
                form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                AcApp.ShowModalDialog(AcApp.MainWindow.Handle, form, false);
                if (form.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                    aCommon.CommandLine.Undo();
            }
        }
    }
}
