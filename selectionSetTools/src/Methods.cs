using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace selectionSetTools
{

    public class Methods
    {
        /// <summary>
        /// Get all blocks of INSERTs in the drawing with attributes
        /// </summary>
        /// <returns>Prompt selection method that can be used.</returns>
        public static PromptSelectionResult ssGetInsertsWithAttributes(string prompt)
        {
            // Group 66 set to 1 keeps only block references that carry attributes. Inserts without
            // attributes are filtered out.
            TypedValue[] filList = new TypedValue[2] {
                new TypedValue((int)DxfCode.Start, "INSERT"), // Dxf 0
                new TypedValue((int)DxfCode.AttributesFollow, 1) }; // Dxf 66

            return ssGetWithFilter(filList, prompt);
        }

        /// <summary>
        /// Get all blocks of INSERTs in the drawing with attributes
        /// </summary>
        /// <returns>Prompt selection method that can be used.</returns>
        public static PromptSelectionResult ssGetInsertsWithAttributes(string prompt, string blockName)
        {
            TypedValue[] filList = new TypedValue[3] {
                new TypedValue((int)DxfCode.Start, "INSERT"), // Dxf 0
                new TypedValue((int)DxfCode.BlockName, blockName),
                new TypedValue((int)DxfCode.AttributesFollow, 1) }; // Dxf 66

            return ssGetWithFilter(filList, prompt);
        }

        public static PromptSelectionResult ssGetWithFilter(TypedValue[] values, string prompt)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            SelectionFilter slctFilter = new SelectionFilter(values);
            PromptSelectionOptions prSlctOpt = new PromptSelectionOptions();

            // Duplicates are allowed, so the same entity can appear more than once in the result.
            prSlctOpt.AllowDuplicates = true;
            prSlctOpt.MessageForAdding = prompt;

            // Only entities matching every entry in the filter list can be picked.
            return ed.GetSelection(prSlctOpt, slctFilter);
        }

        public static PromptSelectionResult selectAllWithFilter(TypedValue[] values)
        {
            SelectionFilter slctFilter = new SelectionFilter(values);

            // SelectAll runs without prompting and searches the whole drawing, not just the
            // current view.
            PromptSelectionResult psr = Application.DocumentManager.MdiActiveDocument.Editor.SelectAll(slctFilter);

            return psr;
        }

        // [2019.01.04] [github]: New method to use DXF Names
        // [2018.09.10] [new]: Method to Select everying in the drawing using the DxfNames
        public static ObjectIdCollection selectAllWithFilter(string dxfNames)
        {
            // DXF class names are upper case, so input is upper-cased to match in any case. For
            // example, "line,lwpolyline" matches LINE and LWPOLYLINE.
            dxfNames = dxfNames.ToUpper();

            // Names are split on commas only, and empty pieces are dropped. A space next to a
            // comma stays in the name and then matches nothing. An empty or comma-only string
            // yields an empty collection.
            List<string> sepStrings = new List<string>(dxfNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            ObjectIdCollection objIds = new ObjectIdCollection();

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                DBDictionary dict = (DBDictionary)trans.GetObject(db.LayoutDictionaryId, OpenMode.ForRead);
                Layout lo = null;

                // Every layout is walked, so model space and all paper spaces are searched.
                // Objects that are only inside block definitions are not.
                foreach (DBDictionaryEntry entry in dict)
                {
                    lo = trans.GetObject(entry.Value, OpenMode.ForRead) as Layout;
                    BlockTableRecord btr = (BlockTableRecord)trans.GetObject(lo.BlockTableRecordId, OpenMode.ForRead);

                    foreach (ObjectId objId in btr)
                    {
                        // The class name is read from the ObjectId, so entities are never opened.
                        // Listing a name twice does not add an entity twice.
                        if (sepStrings.Contains(objId.ObjectClass.DxfName))
                        {
                            objIds.Add(objId);
                        }
                    }
                }

                // Nothing is changed; committing only ends the read-only transaction.
                trans.Commit();
            }

            return objIds;
        }

        /// <summary>
        /// Get a selection without naming a filter.
        /// </summary>
        /// <returns>Prompt selection result that can be used.</returns>
        public static PromptSelectionResult ssGetPSR(string prompt)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptSelectionOptions prSlctOpt = new PromptSelectionOptions();
            prSlctOpt.MessageForAdding = prompt;

            return ed.GetSelection(prSlctOpt);
        }

        /// <summary>
        /// Sets a crossing window that encompasses the entire screen view.
        /// </summary>
        /// <returns>The object id array of entities in the view.</returns>
        public static ObjectId[] ssGetAllInView()
        {
            Point3d point01 = aCommon.SysVarsGet.getVsMin();
            Point3d point02 = aCommon.SysVarsGet.getVsMax();

            // The crossing window picks up entities that are only partly in view as well as those
            // wholly inside.
            return ssGetCrossWindow(point01, point02);
        }

        // ==== Filter Selections ==== //

        // SINGLE SELECTIONS

        /// <summary>
        /// Prompts user to select an entity with an empty pickfirst.
        /// </summary>
        /// <returns>Object id array containing one entity.</returns>
        public static ObjectId[] ssGetSingle()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptSelectionOptions prSlctOpt = new PromptSelectionOptions();
            // SingleOnly ends the prompt after the first pick. The returned array holds the
            // entities from that one pick.
            prSlctOpt.SingleOnly = true;
            prSlctOpt.MessageForAdding = "Select an entity";

            PromptSelectionResult psr = ed.GetSelection(prSlctOpt);

            // Cancel, or nothing picked, gives null rather than an empty array.
            if (psr.Status != PromptStatus.OK)
                return null;

            SelectionSet ss = psr.Value;
            return ss.GetObjectIds();
        }

        /// <summary>
        /// Prompts the user to select an insert and only returns an insert.
        /// </summary>
        /// <param name="prompt">command line message to include in the selection.</param>
        /// <returns>Selection set of a single insert.</returns>
        public static SelectionSet ssGetSingleInsert(string prompt)
        {
            // As with the multi-select version, only inserts with attributes pass.
            TypedValue[] filList = new TypedValue[2] {
                new TypedValue((int)DxfCode.Start, "INSERT"), // Dxf 0
                new TypedValue((int)DxfCode.AttributesFollow, 1) }; // Dxf 66

            return ssGetSingleWithFilter(filList, prompt);
        }


        /// <summary>
        /// Prompts the user to select an insert and only returns an insert.
        /// </summary>
        /// <param name="prompt">command line message to include in the selection.</param>
        /// <returns>Selection set with a single insert.</returns>
        public static PromptSelectionResult ssGetSingleInsertPSR(string prompt)
        {
            TypedValue[] filList = new TypedValue[2] {
                new TypedValue((int)DxfCode.Start, "INSERT"), // Dxf 0
                new TypedValue((int)DxfCode.AttributesFollow, 1) }; // Dxf 66

            return ssGetSingleWithFilterPSR(filList, prompt);
        }


        /// <summary>
        /// Prompts the user the select a line and only returns a line.
        /// </summary>
        /// <param name="prompt">command line message to include in the selection.</param>
        /// <returns>Selection set of a single line.</returns>
        public static SelectionSet ssGetSingleLine(string prompt)
        {
            TypedValue[] filList = new TypedValue[1] {
                new TypedValue((int)DxfCode.Start, "LINE") }; // Dxf 0

            return ssGetSingleWithFilter(filList, prompt);
        }


        /// <summary>
        /// Prompts the user the select a line and only returns a line.
        /// </summary>
        /// <param name="prompt">command line message to include in the selection.</param>
        /// <returns>Selection set of a single line.</returns>
        public static PromptSelectionResult ssGetSingleLinePSR(string prompt)
        {
            TypedValue[] filList = new TypedValue[1] {
                new TypedValue((int)DxfCode.Start, "LINE") }; // Dxf 0

            return ssGetSingleWithFilterPSR(filList, prompt);
        }


        /// <summary>
        /// Prompts the user the select a lightweight polyline and only returns a lightweight polyline.
        /// </summary>
        /// <param name="prompt">command line message to include in the selection.</param>
        /// <returns>Selection set of a single lightweight polyline.</returns>
        public static SelectionSet ssGetSingleLwPolyline(string prompt)
        {
            TypedValue[] filList = new TypedValue[1] {
                new TypedValue((int)DxfCode.Start, "LWPOLYLINE") }; // Dxf 0

            return ssGetSingleWithFilter(filList, prompt);
        }


        /// <summary>
        /// Perform a single selection in a drawing using a filter list of acceptable entities defined by DXF codes.
        /// </summary>
        /// <param name="values">A list of all the index values of entities to accept</param>
        /// <param name="prompt">A message that corresponds to the command line prompt given to the user</param>
        /// <returns>A selection set of one entity that fits the filter</returns>
        public static SelectionSet ssGetSingleWithFilter(TypedValue[] values, string prompt)
        {
            PromptSelectionResult psr = ssGetSingleWithFilterPSR(values, prompt);

            // Callers must check for null. Cancel, or no match, returns null.
            if (psr.Status != PromptStatus.OK)
                return null;

            return psr.Value;
        }

        /// <summary>
        /// Perform a single selection in a drawing using a filter list of acceptable entities defined by DXF codes.
        /// </summary>
        /// <param name="values">A list of all the index values of entities to accept</param>
        /// <param name="prompt">A message that corresponds to the command line prompt given to the user</param>
        /// <returns>A selection set of one entity that fits the filter</returns>
        public static PromptSelectionResult ssGetSingleWithFilterPSR(TypedValue[] values, string prompt)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            SelectionFilter slctFilter = new SelectionFilter(values);
            PromptSelectionOptions prSlctOpt = new PromptSelectionOptions();
            // The filter is applied while picking, so objects of other types cannot be picked at
            // all.
            prSlctOpt.SingleOnly = true;
            prSlctOpt.MessageForAdding = prompt;

            return ed.GetSelection(prSlctOpt, slctFilter);
        }

        /// <summary>
        /// Crossing window selections
        /// </summary>
        /// <returns>Array of object ids</returns>
        public static ObjectId[] ssGetCrossWindow(Point3d point01, Point3d point02)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptSelectionResult psr = ed.SelectCrossingWindow(point01, point02);

            // An empty window returns null, not an empty array.
            if (psr.Status != PromptStatus.OK)
                return null;

            SelectionSet ss = psr.Value;
            return ss.GetObjectIds();
        }

        /// <summary>
        /// Select objects using a crossing polygon
        /// Requires the points of the polygon be in an array and that they close back around to the first point thus meaning there are ultimately at least 4 points.
        /// </summary>
        /// <returns>Array of object ids</returns>
        public ObjectId[] ssGetCrossPlygon(Point3d[] points)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            // The points are passed through in the order given; that order defines the polygon
            // edges.
            Point3dCollection point3DCollection = new Point3dCollection(points);

            PromptSelectionResult psr = ed.SelectCrossingPolygon(point3DCollection);

            if (psr.Status != PromptStatus.OK)
                return null;

            SelectionSet ss = psr.Value;
            return ss.GetObjectIds();
        }

        /// <summary>
        /// Select entities that exist at a point. 
        /// </summary>
        /// <param name="point">The reference point to select entities</param>
        /// <returns>The selection set of entities at the point</returns>
        public static SelectionSet ssGetAtPoint(Point3d point)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            double aspectRatio = aCommon.Methods.screenAspectRatio();

            // The point is moved by aspectRatio along 45 and 225 degrees, two opposite directions,
            // so these are opposite corners of an axis-aligned square centred on the point. For
            // example, with aspectRatio 2 each corner sits about 1.414 from the point in both X
            // and Y, so the square is about 2.83 wide.
            Point3d pointBL = aCommon.GeomExt.Polar(point, Common.Angles.Degrees_Radians_Conversion(45, false), aspectRatio);
            Point3d pointTR = aCommon.GeomExt.Polar(point, Common.Angles.Degrees_Radians_Conversion(225, false), aspectRatio);

            Point3dCollection point3DCollection = new Point3dCollection();
            // The vertices are added in order around the square (corner, same-Y corner, opposite
            // corner, same-X corner) so the polygon never crosses itself. Each vertex keeps the Z
            // of the picked point.
            point3DCollection.Add(pointTR);
            point3DCollection.Add(new Point3d(pointBL.X, pointTR.Y, point.Z));
            point3DCollection.Add(pointBL);
            point3DCollection.Add(new Point3d(pointTR.X, pointBL.Y, point.Z));

            // This is a crossing selection, so anything that touches the square is returned, not
            // only things wholly inside it. On cancel or an empty result the method returns null
            // rather than an empty set.
            PromptSelectionResult psr = ed.SelectCrossingPolygon(point3DCollection);

            if (psr.Status != PromptStatus.OK)
                return null;

            return psr.Value;
        }


        /// <summary>
        /// Select entities that exist at a point. 
        /// </summary>
        /// <param name="point">The reference point to select entities</param>
        /// <param name="pickSize">The size of the pick-ground</param>
        /// <returns>The selection set of entities at the point</returns>
        public static SelectionSet ssGetAtPoint(Point3d point, int pickSize) 
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            double aspectRatio = aCommon.Methods.screenAspectRatio();

            // pickSize 0 to 9 picks one of the sizing helpers. Any other value, negative ones
            // included, falls back to the same helper as 3. Every branch overwrites the value read
            // just above.
            switch(pickSize)
            {
            case 0:// [2017.09.19] this is small
                    aspectRatio = aCommon.Methods.screenAspectRatio();
                break;
            case 1:
                    aspectRatio = aCommon.Methods.screenAspectRatio02();
                break;
            case 2:
                    aspectRatio = aCommon.Methods.screenAspectRatio03();
                break;
            case 3:// [2017.09.19] this is default size
                    aspectRatio = aCommon.Methods.screenAspectRatio04();
                break;
            case 4:
                    aspectRatio = aCommon.Methods.screenAspectRatio05();
                break;
            case 5:
                    aspectRatio = aCommon.Methods.screenAspectRatio06();
                break;
            case 6:
                    aspectRatio = aCommon.Methods.screenAspectRatio07();
                break;
            case 7:
                    aspectRatio = aCommon.Methods.screenAspectRatio08();
                break;
            case 8:
                    aspectRatio = aCommon.Methods.screenAspectRatio09();
                break;
            case 9:
                    aspectRatio = aCommon.Methods.screenAspectRatio10();
                break;
            default:
                    aspectRatio = aCommon.Methods.screenAspectRatio04();
                break;
            }
            
            Point3d pointBL = aCommon.GeomExt.Polar(point, Common.Angles.Degrees_Radians_Conversion(45, false), aspectRatio);
            Point3d pointTR = aCommon.GeomExt.Polar(point, Common.Angles.Degrees_Radians_Conversion(225, false), aspectRatio);

            Point3dCollection point3DCollection = new Point3dCollection();
            point3DCollection.Add(pointTR);
            point3DCollection.Add(new Point3d(pointBL.X, pointTR.Y, point.Z));
            point3DCollection.Add(pointBL);
            point3DCollection.Add(new Point3d(pointTR.X, pointBL.Y, point.Z));

            PromptSelectionResult psr = ed.SelectCrossingPolygon(point3DCollection);

            if (psr.Status != PromptStatus.OK)
                return null;


            return psr.Value;
        }


        /// <summary>
        /// Select entities that exist at a point. 
        /// </summary>
        /// <param name="point">The reference point to select entities</param>
        /// <param name="pickSize">The size of the pick-ground</param>
        /// <returns>The selection set of entities at the point</returns>
        public static SelectionSet ssGetAtPoint(Point3d point, int pickSize, bool leavePline)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            double aspectRatio = aCommon.Methods.screenAspectRatio();

            // Same mapping as the two-argument overload: 0 to 9 pick a helper, and any other value
            // behaves like 3.
            switch (pickSize)
            {
                case 0:// [2017.09.19] this is small
                    aspectRatio = aCommon.Methods.screenAspectRatio();
                    break;
                case 1:
                    aspectRatio = aCommon.Methods.screenAspectRatio02();
                    break;
                case 2:
                    aspectRatio = aCommon.Methods.screenAspectRatio03();
                    break;
                case 3:// [2017.09.19] this is default size
                    aspectRatio = aCommon.Methods.screenAspectRatio04();
                    break;
                case 4:
                    aspectRatio = aCommon.Methods.screenAspectRatio05();
                    break;
                case 5:
                    aspectRatio = aCommon.Methods.screenAspectRatio06();
                    break;
                case 6:
                    aspectRatio = aCommon.Methods.screenAspectRatio07();
                    break;
                case 7:
                    aspectRatio = aCommon.Methods.screenAspectRatio08();
                    break;
                case 8:
                    aspectRatio = aCommon.Methods.screenAspectRatio09();
                    break;
                case 9:
                    aspectRatio = aCommon.Methods.screenAspectRatio10();
                    break;
                default:
                    aspectRatio = aCommon.Methods.screenAspectRatio04();
                    break;
            }

            // Corners sit at 45 and 225 degrees from the point, which gives a square centred on it
            // whose half-diagonal is aspectRatio.
            Point3d pointBL = aCommon.GeomExt.Polar(point, Common.Angles.Degrees_Radians_Conversion(45, false), aspectRatio);
            Point3d pointTR = aCommon.GeomExt.Polar(point, Common.Angles.Degrees_Radians_Conversion(225, false), aspectRatio);

            Point3dCollection point3DCollection = new Point3dCollection();
            point3DCollection.Add(pointTR);
            point3DCollection.Add(new Point3d(pointBL.X, pointTR.Y, point.Z));
            point3DCollection.Add(pointBL);
            point3DCollection.Add(new Point3d(pointTR.X, pointBL.Y, point.Z));

            // The selection is made before the marker is drawn, so the marker is not in it.
            PromptSelectionResult psr = ed.SelectCrossingPolygon(point3DCollection);

            // https://autocad.3dsource.com/t5/NET-Programming/KeepOptions-SelectNewOption-of-selection-of-last-pick-as-polyline/m-p/9792633
            if(leavePline)
            {
                // We lock the document to make certain there are
                // no modifications while we are touching the database
                using (DocumentLock loc = Application.DocumentManager.MdiActiveDocument.LockDocument())
                {
                    // Create our transaction in which to add the polyline
                    using (Transaction trans = doc.TransactionManager.StartTransaction())
                    {
                        // Get the space to which we want to add the polyline
                        BlockTableRecord btr =
                        (BlockTableRecord)trans.GetObject(
                            db.CurrentSpaceId,
                            OpenMode.ForWrite
                        );

                        // The marker width comes from the size helper used for pickSize 4,
                        // whatever pickSize was passed. The polyline is only added when this width
                        // is positive.
                        double startW = aCommon.Methods.screenAspectRatio05();
                        // Convert2d onto the world XY plane drops Z, so the marker lies in the XY
                        // plane of the current space.
                        Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);

                        // Create a filled polygon
                        if (point3DCollection.Count > 0 && startW > 0)
                        {
                            // The four vertices are always present here, so indexes 0 to 3 are
                            // valid.
                            Polyline line = new Polyline(point3DCollection.Count);
                            
                            // Each vertex is inserted at index 0, which stores them in reverse
                            // order. The closed square is the same either way. The equal start and
                            // end widths make each edge a wide band that fills the square.
                            line.AddVertexAt(0, point3DCollection[0].Convert2d(plane), 0, startW, startW);
                            line.AddVertexAt(0, point3DCollection[1].Convert2d(plane), 0, startW, startW);
                            line.AddVertexAt(0, point3DCollection[2].Convert2d(plane), 0, startW, startW);
                            line.AddVertexAt(0, point3DCollection[3].Convert2d(plane), 0, startW, startW);
                            line.SetDatabaseDefaults();
                            line.Closed = true;
                            
                            // Append the polyline and inform the transaction
                            btr.AppendEntity(line);

                            // The new polyline must be registered with the transaction, or it is
                            // not kept when the transaction commits.
                            trans.AddNewlyCreatedDBObject(line, true);
                        }

                        // Commit the transaction
                        trans.Commit();
                    }
                }
            }

            if (psr.Status != PromptStatus.OK)
                return null;

            return psr.Value;
        }



        // ==== Remove entities from selection set. ==== //

        /// <summary>
        /// Removes an entity from the selection set.
        /// </summary>
        /// <param name="ss">selection set to pass in</param>
        /// <param name="removeId">object to remove</param>
        /// <returns>new selection set</returns>
        public static ObjectId[] ssRemoveEntityFromSS(SelectionSet ss, ObjectId removeId)
        {
            ObjectId[] ids = ss.GetObjectIds();

            // Only the first match is dropped; see the array overload.
            if (ids.Contains(removeId))
                return ssRemoveEntityFromSS(ids, removeId);
            else
                return ids;
        }

        /// <summary>
        /// Removes an entity from an array of object ids.
        /// </summary>
        /// <param name="ids">object ids to pass in</param>
        /// <param name="removeId">ObjectID for object to remove</param>
        /// <returns>new selection set</returns>
        public static ObjectId[] ssRemoveEntityFromSS(ObjectId[] ids, ObjectId removeId)
        {
            // Only the first occurrence is removed, which matters because selections here may
            // allow duplicates. For example, [a, b, a] minus a gives [b, a]. When the id is
            // absent, the same array instance is returned, not a copy.
            if (ids.Contains(removeId))
            {
                int index = Array.IndexOf(ids, removeId);
                // The new array is exactly one shorter because exactly one element is skipped.
                ObjectId[] newIds = new ObjectId[ids.Length - 1];

                int j = 0;
                for (int i = 0; i < ids.Length; i++)
                {
                    if (i != index)
                    {
                        newIds[j] = ids[i];
                        j++;
                    }
                }

                return newIds;
            }
            else
                return ids;
        }
    }

    public class Commands
    {
        /// <summary>
        /// Session commands run in the application context, which is why the methods they call lock
        /// the document before writing.
        /// </summary>
        [Autodesk.AutoCAD.Runtime.CommandMethodAttribute("ssGetAtPoint", Autodesk.AutoCAD.Runtime.CommandFlags.Session)]
        public void ssGetAtPoint()
        {
            // Selects around the world origin with the default size.
            SelectionSet ss = Methods.ssGetAtPoint(Point3d.Origin);

            if (ss != null) Application.ShowAlertDialog("Entitys at point selected: " + ss.GetObjectIds().Count().ToString());
        }

        [Autodesk.AutoCAD.Runtime.CommandMethodAttribute("ssGetAtPoint2", Autodesk.AutoCAD.Runtime.CommandFlags.Session)]
        public void ssGetAtPoint2()
        {
            PromptPointOptions ppOpt = new PromptPointOptions("\nClick a point on a wall:");
            PromptPointResult ppRes = Application.DocumentManager.MdiActiveDocument.Editor.GetPoint(ppOpt);

            if(ppRes.Status == PromptStatus.OK)
            {
                Point3d point = ppRes.Value;

                //https://forums.autodesk.com/t5/net/make-pickfirst-behaviour-independent-user-choice-under-the-to/m-p/10052436#M108255

                SelectionSet ss = Methods.ssGetAtPoint(point, 9, true);            

                // A null result, from cancel or nothing found, shows no dialog.
                if (ss != null) Application.ShowAlertDialog("Entitys at point selected: " + ss.GetObjectIds().Count().ToString());
            }
        }

    }

}
