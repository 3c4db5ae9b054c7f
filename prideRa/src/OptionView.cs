/*
 * Runs an interactive edit session on one ProjectSymbols block reference in the active AutoCAD
 * drawing. optionViewMethod first checks that the drawing contains any project symbol inserts. It
 * takes the symbol from the pre-selection or, failing that, from a prompt. It then loops on
 * optionViewCaseSwitch, which picks a move drag, a copy, tag by selection, or the default pass
 * that shows optionViewForm and writes back tag values, IText values, scale and rotation. The
 * public static fields carry current and new values between this method and other classes, and
 * they are reset at the start of each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;

using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

using psAcCommon;
using aCommon;

using Common;

using String = System.String;

namespace prideRa
{
  using SA = System.Array;
  using EF = Autodesk.AutoCAD.EditorInput.Editor;

    public class OptionView
    {
        /// <summary>
        /// Read once when the type is first initialised, so later registry changes are not picked
        /// up by this field; when true, each stage of optionViewMethod shows a MessageBox
        /// checkpoint.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        public static string title = "ProjectSymbols OptionView";
        public static string version = "Version 1.95";

        /// <summary>
        /// The array sizes fix how many tag values (5) and IText values (6) are held;
        /// optionViewMethod reallocates these arrays and their new* partners at the start of each
        /// run, so values from an earlier symbol do not carry over.
        /// </summary>
        public static string[] currentTagValues = new string[5];
        public static string[] currentITextValues = new string[6];
        public static string currentRotation = null;
        public static string currentScale = null;

        /// <summary>
        /// Target rotation in radians, compared with the symbol's rotation in the default case and
        /// reset to 0 once it has been applied.
        /// </summary>
        public static double newRotation = 0;
        /// <summary>
        /// Target uniform scale; 0 means no scale change, and it is reset to 1 once it has been
        /// applied.
        /// </summary>
        public static double newScale = 1;

        public static string[] newTagValues = new string[5];
        public static string[] newITextValues = new string[6];

        /// <summary>
        /// The symbol being edited. It is replaced by the pre-selected symbol, by the prompt
        /// result, or by a fresh read from the database at the start of each default pass.
        /// </summary>
        public static psSymbol ps = new psSymbol();

        public static string varies = "Varies";

        /// <summary>
        /// Controls the do/while in optionViewMethod. It is set to true before the loop, and set to
        /// false by the copy and tag-by-selection cases or when the form is cancelled.
        /// </summary>
        public static bool keepGoing = true;

        /// <summary>
        /// Chooses the branch for each loop pass: 1 moves, 2 copies, 3 tags by selection, and any
        /// other value shows the form. optionViewMethod sets it only to 0, so reaching cases 1 to 3
        /// depends on other code changing this public field while the loop runs.
        /// </summary>
        public static int optionViewCaseSwitch = 0;

        /// <summary>
        /// Both flags are cleared at the start of each run; when one is true after an OK from the
        /// form, the matching new*Values array is written to the block's attributes.
        /// </summary>
        public static bool updateTags;
        public static bool updateIText;

        public static void optionViewMethod()
        {
            // Cursor part info stays off for the session and is switched back on at the end of the
            // method.
            psCursorPartInfo.psCursorInfoOff();

            currentTagValues = new string[5];
            currentITextValues = new string[6];
            currentRotation = null;
            currentScale = null;
            newTagValues = new string[5];
            newITextValues = new string[6];

            updateTags = false;
            updateIText = false;

            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            EF ed = doc.Editor;
            Database db = doc.Database;

            ps = new psSymbol();

            if (dev) MessageBox.Show("Start Completed.",
            title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

            // Every project symbol insert in the drawing; when this is null or empty, the
            // no-symbol message is shown instead of any prompt.
            ObjectIdCollection jigObjIdColl = psAcCommon.Selection.ssGetAllPsInserts();

            if (dev) MessageBox.Show("All ProjectSymbols symbols found.",
            title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

            if (jigObjIdColl != null && jigObjIdColl.Count > 0)
            {
                // Reads the pickfirst set. The loop below keeps the last selected object that is a
                // project symbol, because each match overwrites ps.
                PromptSelectionResult psr = ed.SelectImplied();

                if (psr.Status == PromptStatus.OK)
                {
                    SelectionSet ss = psr.Value;

                    ObjectId[] oIdArray = ss.GetObjectIds();

                    using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                    {
                        for (int i = 0; i < oIdArray.Count<ObjectId>(); i++)
                        {
                            try
                            {
                                // Objects that are not block references fail this cast and are
                                // skipped by the empty catch.
                                BlockReference br = (BlockReference)acTrans.GetObject(oIdArray[i], OpenMode.ForRead);
                                if (br != null && psAcCommon.Methods.isThisAProjectSymbol(br.Id))
                                {
                                    ps = psAcCommon.getPsSymbolMethods.getPsSymbol(br.Id, null);
                                }
                            }
                            catch { }
                        }
                        acTrans.Commit();
                    }

                    // Clears the pickfirst set once it has been read.
                    ed.SetImpliedSelection(new ObjectId[0] { });
                }

                if (dev) MessageBox.Show("Implied Selection Complete.",
                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                // Falls back to an interactive prompt unless the pre-selection gave a symbol with
                // a non-null id and a block name, part number, enterprise code and catalog code
                // that valid.str accepts.
                if (ps == null || !(ps.id != ObjectId.Null &&
                    valid.str(ps.blockName) && valid.str(ps.partNumber) && valid.str(ps.enterpriseCode) && valid.str(ps.catalogCode)))
                {
                    ps = psAcCommon.getPsSymbolMethods.selectPsSymbol("Select ProjectSymbols: ");
                }

                if (dev) MessageBox.Show("All Selection Code Completed.",
                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                // Only the id and block name are required here; a null or incomplete prompt result
                // ends the method without edits.
                if (ps != null && ps.id != ObjectId.Null && valid.str(ps.blockName))
                {
                    // Without an enterprise code set, the loop is skipped and at most a message
                    // about the catalog code is printed.
                    if (ps.enterpriseCodeSet)
                    {
                        optionViewCaseSwitch = 0;
                        keepGoing = true;

                        if (dev) MessageBox.Show("Just prior to do/while loop.",
                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                        do
                        {
                            if (dev) MessageBox.Show("Just inside do/while loop (optionViewCaseSwitch): " + optionViewCaseSwitch.ToString(),
                            title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                            switch (optionViewCaseSwitch)
                            {
                                case 1: // move option.
                                    {
                                        if (dev) MessageBox.Show("Move option.",
                                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                        // Reset first, so the next pass shows the form again after
                                        // the move.
                                        optionViewCaseSwitch = 0;

                                        using (Transaction tr = doc.TransactionManager.StartTransaction())
                                        {
                                            BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);

                                            BlockTableRecord psb = (BlockTableRecord)tr.GetObject(bt[ps.blockName], OpenMode.ForRead);

                                            BlockReference insRef = (BlockReference)tr.GetObject(ps.id, OpenMode.ForWrite);

                                            // Maps each attribute reference to its original
                                            // position and the point that governs its placement,
                                            // so the jig can move the attributes along with the
                                            // block.
                                            Dictionary<ObjectId, AttInfo> attObjIdsAndPoints = new Dictionary<ObjectId, AttInfo>();

                                            if (insRef.AttributeCollection.Count > 0)
                                            {
                                                foreach (ObjectId attObjId in insRef.AttributeCollection)
                                                {
                                                    AttributeReference attRef = (AttributeReference)tr.GetObject(attObjId, OpenMode.ForRead);

                                                    Point3d wcsAttPt;

                                                    // For justified text the alignment point decides
                                                    // placement; for BaseLeft only Position does.
                                                    if (attRef.Justify != AttachmentPoint.BaseLeft)
                                                    {
                                                        wcsAttPt = attRef.AlignmentPoint;
                                                    }
                                                    else
                                                    {
                                                        wcsAttPt = attRef.Position;
                                                    }

                                                    AttInfo attInfo = new AttInfo(attRef.Position, wcsAttPt, attRef.Justify != AttachmentPoint.BaseLeft);
                                                    // ecsPt is the insertion point minus the attribute
                                                    // point: an insertion at (10,5,0) with an attribute
                                                    // point at (12,6,0) gives (-2,-1,0).
                                                    attInfo.ecsPt = insRef.Position.Subtract(new Vector3d(wcsAttPt.X, wcsAttPt.Y, wcsAttPt.Z));

                                                    attObjIdsAndPoints.Add(attRef.ObjectId, attInfo);
                                                }
                                            }

                                            BlockMoveJig blockMoveJig = new BlockMoveJig(tr, insRef, insRef.Position, attObjIdsAndPoints);
                                            // Only a completed drag is committed; a cancelled one
                                            // is aborted, which undoes the jig's moves.
                                            PromptResult pr = ed.Drag(blockMoveJig);

                                            if (pr.Status == PromptStatus.OK) tr.Commit();
                                        }

                                        if (dev) MessageBox.Show("Move option completed.",
                                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                        break;
                                    }
                                case 2: // copy option.
                                    {
                                        if (dev) MessageBox.Show("optionCopy option.",
                                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                        // After a copy the loop ends, so the session closes.
                                        OptionCopy.optionCopyMethod(ps);

                                        keepGoing = false;

                                        if (dev) MessageBox.Show("optionCopy option completed.",
                                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                        break;
                                    }
                                case 3: // Tag By Selection
                                    {
                                        if (dev) MessageBox.Show("TagBySelection option.",
                                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                        TagBySelection.tagBySelectionMethod();

                                        keepGoing = false;

                                        if (dev) MessageBox.Show("TagBySelection option completed.",
                                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                        break;
                                    }
                                default:
                                    {
                                        if (dev) MessageBox.Show("default option.",
                                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                        // Re-reads the symbol on each pass, so the form shows
                                        // values changed by an earlier move or edit.
                                        ps = psAcCommon.getPsSymbolMethods.getPsSymbol(ps.id, db);

                                        if (dev) MessageBox.Show("default option: Form to be shown next.",
                                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                        optionViewForm ovf = new optionViewForm();

                                        ovf.StartPosition = FormStartPosition.CenterParent;

                                        // The dialog is modal to AutoCAD's main window; its
                                        // DialogResult decides what follows.
                                        AcadApp.ShowModalDialog(Acad.MainWindow.Handle, ovf, false);

                                        if (dev) MessageBox.Show("default option: Form shown.",
                                        title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                        // Any result other than OK or Cancel leaves keepGoing
                                        // true, so the form is shown again.
                                        if (ovf.DialogResult == System.Windows.Forms.DialogResult.OK)
                                        {
                                            if (dev) MessageBox.Show("default option: Form OK clicked.",
                                            title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                            if (updateTags)
                                            {
                                                if (dev) MessageBox.Show("default option: updateTags starting.",
                                                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                                // Each update runs in its own transaction and
                                                // commits separately, so an update that has already
                                                // been committed stays even if a later step throws.
                                                using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                                                {
                                                    BlockReference br = (BlockReference)acTrans.GetObject(ps.id, OpenMode.ForWrite);

                                                    if (br != null)
                                                    {
                                                        // The write helper is called only when the block has
                                                        // attributes.
                                                        if (br.AttributeCollection.Count > 0)
                                                            psAcCommon.Methods.setTagAttributeValues(acTrans, br, newTagValues);
                                                    }

                                                    acTrans.Commit();
                                                }

                                                if (dev) MessageBox.Show("default option: updateTags done.",
                                                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");
                                            }

                                            if (updateIText)
                                            {
                                                if (dev) MessageBox.Show("default option: updateIText starting.",
                                                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                                using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                                                {
                                                    BlockReference br = (BlockReference)acTrans.GetObject(ps.id, OpenMode.ForWrite);

                                                    if (br != null)
                                                    {
                                                        if (br.AttributeCollection.Count > 0)
                                                            psAcCommon.Methods.setITextAttributeValues(acTrans, br, newITextValues);
                                                    }

                                                    acTrans.Commit();
                                                }

                                                if (dev) MessageBox.Show("default option: updateIText done.",
                                                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");
                                            }

                                            // Skipped when the target is 0 or already equals the
                                            // symbol's X scale.
                                            if (newScale != 0 && newScale != ps.scale.X)
                                            {
                                                if (dev) MessageBox.Show("default option: newScale starting.",
                                                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                                using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                                                {
                                                    BlockReference br = (BlockReference)acTrans.GetObject(ps.id, OpenMode.ForWrite);

                                                    // The scale is applied as a ratio to the current X
                                                    // scale: a current scale of 2 and a target of 3 give
                                                    // a factor of 1.5, which leaves the block at 3.
                                                    // scaleBlock receives the database and id, not
                                                    // acTrans.
                                                    scaleTools.Methods.scaleBlock(db, ps.id, (newScale / br.ScaleFactors.X));

                                                    newScale = 1;

                                                    acTrans.Commit();
                                                }

                                                if (dev) MessageBox.Show("default option: newScale done.",
                                                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");
                                            }

                                            if (!Comparer.Equals(newRotation, ps.rotation))
                                            {
                                                if (dev) MessageBox.Show("default option: newRotation starting.",
                                                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");

                                                using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                                                {
                                                    BlockTable bt = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForWrite);

                                                    if (bt != null)
                                                    {
                                                        BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject(bt[ps.blockName], OpenMode.ForRead);
                                                        if (btr != null)
                                                        {
                                                            BlockReference br = (BlockReference)acTrans.GetObject(ps.id, OpenMode.ForWrite);
                                                            if (br != null)
                                                            {
                                                                // Rotates by the difference about the insertion
                                                                // point and the current UCS Z axis, so the block
                                                                // ends at newRotation: going from 0.5 rad to 1.5 rad
                                                                // turns it by 1.0 rad.
                                                                Matrix3d matrix = Matrix3d.Rotation(newRotation - br.Rotation, ed.CurrentUserCoordinateSystem.CoordinateSystem3d.Zaxis, br.Position);
                                                                br.TransformBy(matrix);

                                                                // Reset after applying, so this rotation is not
                                                                // compared again as a pending change.
                                                                newRotation = 0;
                                                            }
                                                        }
                                                    }

                                                    acTrans.Commit();
                                                }

                                                if (dev) MessageBox.Show("default option: newRotation done.",
                                                title + " " + prideRa.Properties.Settings.Default.sDevComment + ": ");
                                            }
                                        }
                                        else if (ovf.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                                        {
                                            keepGoing = false;
                                        }

                                        break;
                                    }
                            }

                        } while (keepGoing);
                    }

                    else
                    {
                        // The message is printed only when a catalog code exists; otherwise the
                        // method ends silently.
                        if (valid.str(ps.catalogCode))
                        {
                            aCommon.Methods.pln("The catalog code attribute value " + ps.catalogCode +
                            " could not be converted into a enterprise name.\n Possibly the catalog is not installed.");
                        }
                    }
                }

            } // End of if (jigObjIdColl != null && jigObjIdColl.Count > 0)

            else psAcCommon.Methods.noPsExitMessageBox(title);

            // Restores the cursor part info that was turned off at the start.
            psCursorPartInfo.psCursorInfoOn();
        }

        #region World Drawing View (Spin) Helpers

        /// <summary>
        /// ucs and BasePt are instance fields, unlike the static members above, and FollowCursor
        /// reads both of them; ucs starts as new Matrix3d().
        /// </summary>
        private Matrix3d ucs = new Matrix3d();

        private Point3d BasePt;

        // Define the callback

        public SamplerStatus FollowCursor(Point3d currentPoint, ref Matrix3d transMat)
        {
            // Calculate the displacement
            transMat = Matrix3d.Displacement(BasePt.GetVectorTo(currentPoint.TransformBy(ucs)));

            // Always reports OK, whatever the cursor position.
            return SamplerStatus.OK;
        }

        #endregion
    }
}
