/*
 * Places "callout" blocks interactively, stores a rotation angle in extended data and provides two
 * drag jigs. makeDetailCut inserts one reference per loop pass, copies its attribute definitions
 * into attribute references, and hands the reference to BlockJig. BlockJig moves the reference and
 * re-places each attribute from its block-space position, which AttInfo records. RotateJig rotates
 * a clone of an entity by the difference between successive angle samples. While it is active, its
 * message filter turns Tab into an ORTHOMODE toggle. SetStoredRotation and GetStoredRotation read
 * and write the angle as a 1001 application-name group followed by a 1040 real.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Collections.Generic;
using Autodesk.AutoCAD.EditorInput;
using System.Windows.Forms;
using aCommon;

namespace blockTools
{

    /// <summary>
    /// Groups the callout insertion loop, the application-events watcher and the rotation xdata
    /// helpers as static members.
    /// </summary>
    class Symbols
    {
        const bool dev = false;
        const string calloutBlockName = "callout";
        const string calloutArrowBlockName = "calloutArrow";
        const string detailCutArrow = "detailCutArrow";
        /// <summary>
        /// The float division gives 0.1875, which is widened to double.
        /// </summary>
        const double calloutRadius = 3f / 16;

        #region -->   auto detailCut
        /// <summary>
        /// Lets the user place callouts one after another, each in its own transaction, until a
        /// drag ends with any status other than OK.
        /// </summary>
        public static void makeDetailCut()
        {
            Document doc =
                Autodesk.AutoCAD.ApplicationServices.Core.Application.
                DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // The lookups by calloutBlockName inside the loop use the block table indexer, which
            // needs that block record to exist in the drawing.
            makeSymbols.makeCallout(calloutBlockName, calloutRadius);

            // The loop has no exit of its own; the only way out is the break taken when the jig is
            // not accepted.
            while (true)
            {
                using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                {
                    BlockTable acBlkTbl;
                    acBlkTbl = acTrans.GetObject(db.BlockTableId,
                                                    OpenMode.ForWrite) as BlockTable;

                    BlockTableRecord acBlkTblRec;
                    acBlkTblRec = acTrans.GetObject(
                        db.CurrentSpaceId,
                        OpenMode.ForWrite) as BlockTableRecord;

                    BlockTableRecord btr;
                    btr = acTrans.GetObject(acBlkTbl[calloutBlockName], OpenMode.ForRead) as BlockTableRecord;

                    ObjectId btrId = acBlkTbl[calloutBlockName];

                    // put the block on screen
                    Point3d pos = new Point3d(0, 0, 0);
                    // The reference starts at the origin; its real position comes from the point
                    // picked in the jig.
                    BlockReference br = new BlockReference(pos, btr.ObjectId);
                    acBlkTblRec.AppendEntity(br);
                    acTrans.AddNewlyCreatedDBObject(br, true);
                    ObjectId brId = br.ObjectId;

                    // Keyed by the ObjectId of each new attribute reference, so BlockJig.Update
                    // can find the definition-space position for that reference.
                    Dictionary<ObjectId, AttInfo> attInfo = new Dictionary<ObjectId, AttInfo>();
                    if (btr.HasAttributeDefinitions)
                    {
                        foreach (var objId in btr)
                        {
                            DBObject obj = acTrans.GetObject(objId, OpenMode.ForRead);
                            AttributeDefinition attDef = obj as AttributeDefinition;
                            // Constant definitions get no reference, so they are also left out of
                            // attInfo.
                            if (attDef != null && !attDef.Constant)
                            {
                                AttributeReference attRef = new AttributeReference();
                                // SetAttributeFromBlock takes the text properties from the
                                // definition, and the block transform maps its points into the
                                // drawing.
                                attRef.SetAttributeFromBlock(attDef, br.BlockTransform);
                                attRef.Position = attDef.Position.TransformBy(br.BlockTransform);
                                // Only non-BaseLeft justifications use an alignment point, so only
                                // those copy it through the block transform.
                                if (attDef.Justify != AttachmentPoint.BaseLeft)
                                {
                                    attRef.AlignmentPoint =
                                        attDef.AlignmentPoint.
                                        TransformBy(br.BlockTransform);
                                }
                                if (attRef.IsMTextAttribute)
                                {
                                    attRef.UpdateMTextAttribute();
                                }

                                ObjectId attId = br.AttributeCollection.AppendAttribute(attRef);
                                acTrans.AddNewlyCreatedDBObject(attRef, true);
                                // The untransformed definition points are kept so each jig update
                                // can apply the then-current block transform to them.
                                attInfo.Add(
                                    attId,
                                    new AttInfo(
                                        attDef.Position,
                                        attDef.AlignmentPoint,
                                        attDef.Justify != AttachmentPoint.BaseLeft));
                            }
                        }
                    }

                    // The cache sets AUTOSNAP to 23 and the other two to 0, and puts the old
                    // values back when it is disposed.
                    using (SysVarCache sv = new SysVarCache())
                    {
                        sv["AUTOSNAP"] = 23;
                        sv["ORTHOMODE"] = 0;
                        sv["POLARMODE"] = 0;
                        object o = Autodesk.AutoCAD.ApplicationServices.Core.
                        Application.GetSystemVariable("AUTOSNAP");
                        // Each variable is read back, and set directly when the value read differs
                        // from the one requested through the cache.
                        if (Convert.ToInt16(o) != 23) Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("AUTOSNAP", 23);
                        o = Autodesk.AutoCAD.ApplicationServices.Core.
                            Application.GetSystemVariable("ORTHOMODE");
                        if (Convert.ToInt16(o) != 0) Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("ORTHOMODE", 0);
                        o = Autodesk.AutoCAD.ApplicationServices.Core.
                            Application.GetSystemVariable("POLARMODE");
                        if (Convert.ToInt16(o) != 0) Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("POLARMODE", 0);

                        BlockJig myJig = new BlockJig(acTrans, br, attInfo, btrId);

                        // stop unless a point was picked
                        if (myJig.Run() != PromptStatus.OK)
                        {
                            // The unplaced reference is erased before commit, so a cancelled pick
                            // leaves nothing in the drawing.
                            br.Erase();
                            acTrans.Commit();
                            break;
                        }
                    }

                    acTrans.Commit();
                }
            }
        }
        #endregion

        /// <summary>
        /// The first call creates the shared watcher; later calls call Do on the existing one.
        /// </summary>
        public static void appWatcherOnDuty()
        {
            if (m_appWatcher == null) m_appWatcher = new EventsWatcher.btApplicationEvents();
            else m_appWatcher.Do();
        }

        
        public static EventsWatcher.btApplicationEvents m_appWatcher;





        #region  -->   xdata stuff
        /// <summary>
        /// 1001 and 1040 are the standard DXF group codes for an xdata application name and an
        /// xdata real number.
        /// </summary>
        const string kRegAppName = "PMPS_PN";
        const int kAppCode = 1001;
        const int kRotCode = 1040;

        /// <summary>
        /// Xdata may only name an application registered in the RegAppTable, so this adds the
        /// record when it is absent and otherwise only commits.
        /// </summary>
        private static void AddRegAppTableRecord(string regAppName)
        {
            Document doc =
                Autodesk.AutoCAD.ApplicationServices.Core.Application.
                DocumentManager.MdiActiveDocument;
            Editor acDocEd = doc.Editor;
            Database db = doc.Database;

            using (Transaction acTrans =
                doc.TransactionManager.StartTransaction())
            {
                // Get the RegAppTable and check if the
                //   registered application name exists
                RegAppTable rgTbl =
                    (RegAppTable)acTrans.GetObject(
                        db.RegAppTableId, OpenMode.ForRead, false);
                if (!rgTbl.Has(regAppName))
                {
                    // Check if the RegApp table is write-enabled and
                    //   upgrade the opened database if necessary
                    rgTbl.UpgradeOpen();

                    // Create a new RegAppTableRecord object and set its
                    //   name property to the specified string
                    RegAppTableRecord regAppTblRec =
                                       new RegAppTableRecord();
                    regAppTblRec.Name = regAppName;

                    // Add the new RegAppTableRecord object to the
                    //   RegAppTable and the transaction
                    rgTbl.Add(regAppTblRec);
                    acTrans.AddNewlyCreatedDBObject(regAppTblRec, true);
                }

                // Save the changes and dispose of the transaction
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Method to set the stored rotation.
        /// </summary>
        public static void SetStoredRotation(DBObject obj, double rotation)
        {
            // Registration runs first, because the assignment below names kRegAppName.
            AddRegAppTableRecord(kRegAppName);

            ResultBuffer buffer = obj.XData;
            // Check if there is existing data, if there isn't
            //  - create the buffer
            //  - add the regapp name
            //  - add the rotation value
            // Otherwise
            //  - append the regapp name
            //  - add the rotation value
            if (buffer == null)
            {
                buffer =
                  new ResultBuffer(
                    new TypedValue(kAppCode, kRegAppName),
                    new TypedValue(kRotCode, rotation)
                  );
            }
            else
            {
                // Existing xdata is kept and a new header-plus-rotation pair goes on the end; obj
                // needs to be open for write for the XData assignment.
                buffer.Add(
                  new TypedValue(kAppCode, kRegAppName)
                );
                buffer.Add(
                  new TypedValue(kRotCode, rotation)
                );
            }

            // Set the Xdata and dispose of the ResultBuffer
            obj.XData = buffer;
            // Disposed right after assignment, including when the buffer came from obj.XData.
            buffer.Dispose();
        }

        /// <summary>
        /// Method to retrieve the stored rotation.
        /// </summary>
        public static double GetStoredRotation(DBObject obj)
        {
            // Zero is returned when the object has no xdata or no 1040 value follows a header.
            double rotation = 0;

            using (ResultBuffer buffer = obj.XData)
            {
                if (buffer != null)
                {
                    bool headerFound = false ;
                    // A 1001 header arms the flag, and the flag is cleared on the next value, so
                    // only a value directly after a header is read. The header check compares only
                    // the group code. With [1001 name, 1040 0.5], 0.5 is returned. If several
                    // pairs are present, the last one wins.
                    foreach (TypedValue tv in buffer)
                    {
                        if (headerFound)
                        {
                            if (tv.TypeCode == kRotCode)
                                rotation = (double)tv.Value;
                            headerFound = false;
                        }
                        if (tv.TypeCode == kAppCode)
                            headerFound = true;
                    }
                }
            }

            return rotation;
        }
        #endregion
    }

    /// <summary>
    /// Holds an attribute definition's block-space position and alignment point, plus whether the
    /// alignment point applies (justification other than BaseLeft).
    /// </summary>
    class AttInfo
    {
        private Point3d _pos;
        private Point3d _aln;
        private bool _aligned;

        public AttInfo(Point3d pos, Point3d aln, bool aligned)
        {
            _pos = pos;
            _aln = aln;
            _aligned = aligned;
        }

        public Point3d Position
        {
            get
            {
                return _pos;
            }
            set
            {
                _pos = value;
            }
        }

        public Point3d Alignment
        {
            get
            {
                return _aln;
            }
            set
            {
                _aln = value;
            }
        }

        public bool IsAligned
        {
            get
            {
                return _aligned;
            }
            set
            {
                _aligned = value;
            }
        }

    }

    /// <summary>
    /// Drags a block reference to a picked point, moving its attribute references with it.
    /// </summary>
    class BlockJig : EntityJig
    {
        /// <summary>
        /// Each construction overwrites it with the newest jig.
        /// </summary>
        private static BlockJig currentJig;
        Point3d mPosition;
        Point3d _pos;
        Dictionary<ObjectId, AttInfo> _attInfo;
        Transaction _tr;

        public BlockJig(Transaction acTrans,
                          BlockReference br,
                          Dictionary<ObjectId, AttInfo> attInfo,
                          ObjectId btrId)
            : base(br)
        {
            // The reference's starting position, the origin in makeDetailCut, is stored here and
            // reassigned in each Update before the picked point is applied.
            _pos = br.Position;
            _attInfo = attInfo;
            _tr = acTrans;
            mPosition = Point3d.Origin;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.
                        Application.DocumentManager.MdiActiveDocument.Editor;

            // The entity is transformed by the current UCS matrix, post-multiplied by a
            // displacement equal to that matrix's own translation, before dragging starts.
            Matrix3d ucs = ed.CurrentUserCoordinateSystem;
            ucs = ucs.PostMultiplyBy(Matrix3d.Displacement(ucs.Translation));

            Entity.TransformBy(ucs);
            currentJig = this;
        }

        public new BlockReference Entity
        {
            get
            {
                return base.Entity as BlockReference;
            }
        }

        /// <summary>
        /// Moves the reference to the sampled point, then recomputes each attribute's position (and
        /// alignment point, when aligned) from its stored definition point through the new
        /// BlockTransform.
        /// </summary>
        protected override bool Update()
        {
            BlockReference br = this.Entity;

            Entity.Position = mPosition;
            br.Position = _pos;
            Entity.Position = mPosition;

            if (br.AttributeCollection.Count != 0)
            {
                System.Collections.IEnumerator attCol = br.AttributeCollection.GetEnumerator();
                while (attCol.MoveNext())
                {
                    ObjectId attId = (ObjectId)attCol.Current;
                    DBObject obj = _tr.GetObject(attId, OpenMode.ForRead);
                    AttributeReference attRef = obj as AttributeReference;

                    if (attRef != null)
                    {
                        attRef.UpgradeOpen();
                        // Throws KeyNotFoundException for an attribute reference that was not
                        // recorded in the dictionary passed to the constructor.
                        AttInfo attInfo = _attInfo[attRef.ObjectId];
                        attRef.Position = attInfo.Position.TransformBy(br.BlockTransform);
                        if (attInfo.IsAligned)
                        {
                            attRef.AlignmentPoint =
                                attInfo.Alignment.TransformBy(br.BlockTransform);
                        }
                        if (attRef.IsMTextAttribute)
                        {
                            attRef.UpdateMTextAttribute();
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Asks for a point; Cancel ends the drag, and an unchanged point returns NoChange, so
        /// Update is not called again for the same position.
        /// </summary>
        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions options = new JigPromptPointOptions("\nInsertion point");
            options.UserInputControls =
                    (UserInputControls.Accept3dCoordinates |
                    UserInputControls.NoZeroResponseAccepted |
                    UserInputControls.GovernedByOrthoMode);
            PromptPointResult res = prompts.AcquirePoint(options);
            if (res.Status == PromptStatus.Cancel)
                return SamplerStatus.Cancel;

            if (mPosition == res.Value)
                return SamplerStatus.NoChange;

            mPosition = res.Value;
            return SamplerStatus.OK;
        }

        /// <summary>
        /// Editor.Drag runs the Sampler/Update cycle until the user picks a point, cancels or
        /// otherwise ends the prompt.
        /// </summary>
        public PromptStatus Run()
        {
            PromptResult res =
              Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.
              MdiActiveDocument.Editor.Drag(this);
            return res.Status;
        }
    }

    /// <summary>
    /// Rotates a clone of the given entity about a point, around the UCS Z axis, by the angle the
    /// user drags.
    /// </summary>
    class RotateJig : EntityJig
    {
        JigMessageFilter mMsgFilter;
        double m_baseAngle;
        double m_deltaAngle;
        Point3d m_rotationPoint;
        Matrix3d m_ucs;

        /// <summary>
        /// The filter is added to the WinForms application here and stays installed until Cleanup
        /// is called.
        /// </summary>
        public RotateJig(Entity ent, Point3d rotationPoint, double baseAngle, Matrix3d ucs)
            : base(ent.Clone() as Entity)
        {
            m_rotationPoint = rotationPoint;
            m_baseAngle = baseAngle;
            m_ucs = ucs;
            mMsgFilter = new JigMessageFilter();
            System.Windows.Forms.Application.AddMessageFilter(mMsgFilter);
        }

        /// <summary>
        /// A sample equal to the angle already applied returns NoChange; any non-OK status cancels
        /// the jig.
        /// </summary>
        protected override SamplerStatus Sampler(JigPrompts jp)
        {
            JigPromptAngleOptions jo = new JigPromptAngleOptions("\nAngle of rotation");
            jo.BasePoint = m_rotationPoint;
            jo.UseBasePoint = true;
            PromptDoubleResult res =
              jp.AcquireAngle(jo);
            if (res.Status == PromptStatus.OK)
            {
                if (m_baseAngle == res.Value)
                {
                    return SamplerStatus.NoChange;
                }
                else
                {
                    m_deltaAngle = res.Value;
                    return SamplerStatus.OK;
                }
            }
            return SamplerStatus.Cancel;
        }

        /// <summary>
        /// Rotates by the step from the last applied angle, then records the new angle. With a base
        /// angle of 0, samples of 0.5 and then 0.7 rotate by 0.5 and then by 0.2, leaving
        /// m_baseAngle at 0.7.
        /// </summary>
        protected override bool Update()
        {
            Matrix3d mat =
              Matrix3d.Rotation(
                m_deltaAngle - m_baseAngle,
                m_ucs.CoordinateSystem3d.Zaxis,
                m_rotationPoint
              );
            Entity.TransformBy(mat);
            m_baseAngle = m_deltaAngle;
            m_deltaAngle = 0;
            return true;
        }

        /// <summary>
        /// Removes the message filter added in the constructor; callers need to call it once the
        /// drag is over.
        /// </summary>
        public void Cleanup()
        {
            System.Windows.Forms.Application.RemoveMessageFilter(mMsgFilter);
        }

        public Entity GetEntity()
        {
            return Entity;
        }

        /// <summary>
        /// Update resets m_deltaAngle to 0, so after an update this is the last applied absolute
        /// angle.
        /// </summary>
        public double GetRotation()
        {
            return m_baseAngle + m_deltaAngle;
        }

        /// <summary>
        /// Intercepts key-down messages so Tab alternates ORTHOMODE while the filter is installed.
        /// </summary>
        private class JigMessageFilter : IMessageFilter
        {
            private int WM_KEYDOWN = 0x100;

            public bool PreFilterMessage(ref Message m)
            {
                object o;

                if (m.Msg == WM_KEYDOWN)
                {
                    if ((int)m.WParam == (int)Keys.Tab)
                    {
                        // toggle ortho state
                        o = Autodesk.AutoCAD.ApplicationServices.Core.
                        Application.GetSystemVariable("ORTHOMODE");
                        // The static caseSwitch alternates between 1 (turn ortho on) and 2 (turn
                        // it off). Because it is static, the next jig continues from where the
                        // last one stopped.
                        switch (caseSwitch)
                        {
                            case 1:
                                if (Convert.ToInt16(o) != 1) Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("ORTHOMODE", 1);
                                caseSwitch++;
                                break;
                            case 2:
                                if (Convert.ToInt16(o) != 0) Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("ORTHOMODE", 0);
                                caseSwitch = 1;
                                break;
                        }

                        // Assigning the cursor its current position leaves it where it is.
                        // Returning true consumes the Tab, so it is not dispatched any further.
                        Cursor.Position = Cursor.Position;
                        return true;
                    }
                }
                return false;
            }
        }
        public static bool dev = false;  // development mode

        public static int caseSwitch = 1;
    }
}
