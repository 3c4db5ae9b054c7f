/*
 * Builds symbol block definitions in the active drawing: a callout circle split by a line with
 * number and drawing attributes, a callout arrow, and a triangular detail-cut arrow. Each maker
 * returns without change when a block of its name already exists. The two arrow makers work out a
 * closed polyline from the shared base point and angle fields and pass it to
 * makeBlockWithPlineAndHatch, which puts it into a new block together with a solid hatch bounded
 * by it.
 */
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using aCommon;

using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace blockTools
{
   public class makeSymbols
   {
      public makeSymbols() {}

      public static Point3d basePoint = new Point3d(0,0,0);
      public static Plane planeXY = new Plane(new Point3d(0,0,0),Vector3d.ZAxis);
      public static Point2d basePoint2d = basePoint.Convert2d(planeXY);

      /// <summary>
      /// These angles are passed to Polar, which measures angles in radians.
      /// </summary>
      public static double a045 = Common.Angles.Degrees_Radians_Conversion(45.0,false);
      public static double a090 = Common.Angles.Degrees_Radians_Conversion(90.0,false);
      public static double a270 = Common.Angles.Degrees_Radians_Conversion(270.0,false);
      public static double a315 = Common.Angles.Degrees_Radians_Conversion(315.0,false);

      public static void makeCallout(string blockName, double radius)
      {
         if(!Methods.existBlock(blockName))
         {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            // The using block disposes the transaction, and any change not committed by then is
            // discarded.
            Transaction trans = db.TransactionManager.StartTransaction();
            using(trans)
            {
               // Opened for write because bt.Add inserts the new record.
               BlockTable bt = trans.GetObject(db.BlockTableId,OpenMode.ForWrite)
                  as BlockTable;

               BlockTableRecord btr = new BlockTableRecord();
               btr.Name = blockName;
               btr.Origin = basePoint;
               // The record is added to the table and the transaction before any entity is
               // appended, so it already belongs to the database when entities are added to it.
               bt.Add(btr);
               trans.AddNewlyCreatedDBObject(btr,true);

               ObjectIdCollection ids = new ObjectIdCollection();
               ObjectIdCollection cds = new ObjectIdCollection();

               Circle circ = new Circle(basePoint,Vector3d.ZAxis,radius);
               btr.AppendEntity(circ);
               trans.AddNewlyCreatedDBObject(circ,true);

               // The line spans the full diameter along the X axis and splits the circle into
               // upper and lower halves.
               Line line = new Line(new Point3d(-radius,0,0),new Point3d(radius,0,0));
               btr.AppendEntity(line);
               trans.AddNewlyCreatedDBObject(line,true);

               string shx = "Simplex";
               ObjectId styleID = textTools.Methods.assertOrMakeTextStyle(shx,shx+".shx");

               // With radius 0.1875 the number attribute sits at (0, 0.09375), centred in the
               // upper half, and the drawing attribute at (0, -0.09375) in the lower half.
               Point3d topPt = new Point3d(0,radius/2,0);
               AttributeDefinition number =
                  new AttributeDefinition(topPt,"","number",
                  "Enter number",styleID);
               // With a justification other than left, AlignmentPoint decides where the text goes,
               // so it is set to the same point as the position.
               number.Justify = AttachmentPoint.MiddleCenter;
               number.AlignmentPoint = topPt;
               btr.AppendEntity(number);
               trans.AddNewlyCreatedDBObject(number,true);

               Point3d bottomPt = new Point3d(0,-radius/2,0);
               AttributeDefinition drawing =
                  new AttributeDefinition(bottomPt,"","drawing",
                  "Enter drawing number",styleID);
               drawing.Justify = AttachmentPoint.MiddleCenter;
               drawing.AlignmentPoint = bottomPt;
               btr.AppendEntity(drawing);
               trans.AddNewlyCreatedDBObject(drawing,true);

               trans.Commit();
            }
         }
      }

      public static void makeCalloutArrow(string blockName, double radius)
      {
         if(!Methods.existBlock(blockName))
         {
            Point3d unitRadiusPoint = basePoint.Polar(a315,radius);
            // The lines are the downward vertical through the base point and a 45 degree line
            // through the point at radius on 315 degrees. With radius 0.1875 that point is
            // (0.1326, -0.1326), the lines cross at (0, -0.2652), and verticalSideLength is
            // 0.2652, the radius times the square root of 2.
            Point3d[] pts = aCommon.Methods.inters(basePoint,basePoint.Polar(a270,1),unitRadiusPoint,unitRadiusPoint.Polar(a045,1),false);
            double verticalSideLength;
            if(pts != null)
               verticalSideLength = basePoint.DistanceTo(new Point3d(pts[0].X,pts[0].Y,0));
            else
               return;
            Point2dCollection p2Ds = new Point2dCollection();
            // The vertices are (0,-r), (0,-L), (L,0), (0,L) and (0,r), where L is
            // verticalSideLength: a diamond tip to the right whose left side runs between the two
            // radius points.
            p2Ds.Add(basePoint2d.Polar(a270,radius));
            p2Ds.Add(basePoint2d.Polar(a270,verticalSideLength));
            p2Ds.Add(basePoint2d.Polar(0,verticalSideLength));
            p2Ds.Add(basePoint2d.Polar(a090,verticalSideLength));
            p2Ds.Add(basePoint2d.Polar(a090,radius));
            Polyline pl = new Polyline(5);
            pl.SetDatabaseDefaults();
            for(int i=0;i<p2Ds.Count;i++)
            {
               Point2d p2D = p2Ds[i];
               double bulge = 0;
               if(i==0)
                  bulge = 1.0;
               // Inserting at index 0 reverses the order, so the point added first, (0,-r),
               // carrying bulge 1.0, becomes the last vertex. Its segment is the closing one back
               // to (0,r), drawn as a half circle of radius r.
               pl.AddVertexAt(0,p2D,bulge,0,0);
            }
            pl.Closed = true;
            makeBlockWithPlineAndHatch(blockName,basePoint,pl);
         }
      }

      public static void makeDetailCutArrow(string blockName)
      {
         if(!Methods.existBlock(blockName))
         {
            // Sizes are fixed in drawing units: r offsets the arrow from the base point along X,
            // and horizontalStub is the height of its vertical side.
            double r = 0.03125;
            double horizontalStub = 0.25;

            double angle = 45.0;
            double angleRad = Common.Angles.Degrees_Radians_Conversion(angle,false);

            Point3d pt00 = basePoint.Polar(0,r);

            Point3d pt01 = pt00.Polar(a270,horizontalStub/2);

            // With these values pt00 is (0.03125, 0) and pt01 is (0.03125, -0.125); the horizontal
            // line through pt00 and the 45 degree line through pt01 cross at (0.15625, 0), the tip
            // of the triangle.
            Point3d[] pts = aCommon.Methods.inters(pt00,pt00.Polar(0,1),pt01,pt01.Polar(angleRad,1),false);
            if(pts==null) 
               return;

            // pt03 at (0.03125, 0.125) mirrors pt01, so the triangle is symmetric about the X
            // axis.
            Point3d pt03 = pt00.Polar(a090,horizontalStub/2);

            Point2dCollection p2Ds = new Point2dCollection();
            p2Ds.Add(pt01.Convert2d());
            p2Ds.Add(pts[0].Convert2d());
            p2Ds.Add(pt03.Convert2d());

            Polyline pl = new Polyline(3);
            pl.SetDatabaseDefaults();
            for(int i=0;i<p2Ds.Count;i++)
            {
               Point2d p2D = p2Ds[i];
               double bulge = 0;
               pl.AddVertexAt(0,p2D,bulge,0,0);
            }
            pl.Closed = true;
            makeBlockWithPlineAndHatch(blockName,basePoint,pl);
         }
      }

      /// <summary>
      /// The basePoint parameter hides the static field of the same name, so the caller's point
      /// becomes the block origin.
      /// </summary>
      public static void makeBlockWithPlineAndHatch(string blockName, Point3d basePoint, Polyline pLine)
      {
         if(!Methods.existBlock(blockName))
         {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            Transaction trans = db.TransactionManager.StartTransaction();
            using(trans)
            {
               BlockTable bt = trans.GetObject(db.BlockTableId,OpenMode.ForWrite)
                  as BlockTable;

               BlockTableRecord btr = new BlockTableRecord();
               btr.Name = blockName;
               btr.Origin = basePoint;
               bt.Add(btr);
               trans.AddNewlyCreatedDBObject(btr,true);

               // The polyline has to be in the database before the hatch is built, because the
               // hatch loop refers to it by its ObjectId.
               btr.AppendEntity(pLine);
               trans.AddNewlyCreatedDBObject(pLine,true);
               
               ObjectIdCollection ids = new ObjectIdCollection();
               ids.Clear();
               Hatch hatch = new Hatch();
               hatch.SetDatabaseDefaults();
               hatch.SetHatchPattern(HatchPatternType.PreDefined,"Solid");
               ids.Add(pLine.ObjectId);
               btr.AppendEntity(hatch);
               trans.AddNewlyCreatedDBObject(hatch,true);
               // Associativity is set before AppendLoop, which uses it to decide whether to link
               // the hatch to its boundary; false leaves the hatch unlinked from the polyline.
               hatch.Associative = false;
               hatch.AppendLoop(HatchLoopTypes.External,ids);
               trans.Commit();
            }
         }
      }
   }
}
