/*
 * Sets the height of a wall, which is stored on a pair of lines, and builds the two offset lines
 * of a wall segment. The no-argument WallHeightMethod has the user pick a line, offers to turn a
 * non-wall line into a wall, then passes it to the overload. The overload finds the partner line,
 * collects the heights already on both, asks for a height in a modal form and writes it to each
 * line through applyWallHeight, with the partner's handle. WallClass offsets a start-to-end
 * segment by half a width on each side and trims each side to any neighbouring lines.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{ 
public class WallHeight
	{
		public static void WallHeightMethod()
		{
        	ObjectId lineID = ObjectId.Null;
        	PromptEntityResult perWall = Methods.getWallLinePER();
        	if (perWall.Status == PromptStatus.OK)
        	{
            	// lineID stays null unless the picked line is already a wall or the user agrees to
            	// convert it.
            	if (Methods.isWall(perWall.ObjectId)) lineID = perWall.ObjectId;

            	if (lineID.IsNull)
            	{
                	DialogResult res = MessageBox.Show("The line selected is not a wall line.\n\nWould you to make it one?", "Start up", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                	if (res == DialogResult.Yes)
                	{
                    	lineID = perWall.ObjectId;
                    	// After conversion the same line continues into the height prompt.
                    	Methods.matchWallLines(lineID, false);
                	}
            	}

            	// Answering No, or picking nothing, leaves lineID null, so nothing further
            	// happens.
            	if (!lineID.IsNull) WallHeightMethod(lineID, ObjectId.Null);
        	}
		}
		

///     <returns>Wall height else 0.</returns>
public static double WallHeightMethod(ObjectId selectedWallId, ObjectId otherWallId)
		{
			// Stays 0 when either id is missing, the dialog is cancelled or the entered height is
			// not positive.
			double res = 0;

			if (!selectedWallId.IsNull)
			{
				// if only one id was sent find the other 
				if (otherWallId == ObjectId.Null) otherWallId = aCommon.Methods.objectIDFromHandle(AcApp.DocumentManager.MdiActiveDocument.Database, Methods.getOtherWallLineHandle(selectedWallId));
				// When the partner handle cannot be resolved to an id, nothing is shown or
				// changed.
				if (!otherWallId.IsNull)
				{
					using (Transaction acTrans = AcApp.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
					{
						Line selectedWallLine = (Line)acTrans.GetObject(selectedWallId, OpenMode.ForRead);
						Line otherWallLine = (Line)acTrans.GetObject(otherWallId, OpenMode.ForRead);

						double selectedWallLength = Methods.getWallHeight(selectedWallId);
						double otherWallLength = Methods.getWallHeight(otherWallId);

						// The array grows by one for each height that ends up in it.
						double[] knownLenghts = new double[]{};

						// Differing heights are each kept only when positive; e.g. 2400 and 0 give
						// [2400], 2400 and 2700 give [2400, 2700].
						if (selectedWallLength != otherWallLength)
						{
							if (selectedWallLength > 0)
							{
								knownLenghts = (double[])Common.Methods.ResizeArray(knownLenghts, knownLenghts.Length + 1);
								knownLenghts[knownLenghts.Length - 1] = selectedWallLength;
							}
							if (otherWallLength > 0)
							{
								knownLenghts = (double[])Common.Methods.ResizeArray(knownLenghts, knownLenghts.Length + 1);
								knownLenghts[knownLenghts.Length - 1] = otherWallLength;
							}
						}
						else
						{
							// Equal heights give one entry, even when both are 0, which yields
							// [0].
							knownLenghts = (double[])Common.Methods.ResizeArray(knownLenghts, knownLenghts.Length + 1);
							knownLenghts[knownLenghts.Length - 1] = selectedWallLength;
						}

						// The collected heights are handed to the form.
						WallHeightForm wallHeightForm = new WallHeightForm(knownLenghts);

						// Position the dialog in the center of the AutoCAD window
						wallHeightForm.StartPosition =
							FormStartPosition.CenterParent;

						// Let the ShowModalDialog method know you want to display
						// an AutoCAD-aware modal dialog
						AcApp.ShowModalDialog(AcApp.MainWindow.Handle,
										   wallHeightForm,
										   false);
						if (wallHeightForm.DialogResult == DialogResult.OK)
						{
							if (wallHeightForm.wallHeight > 0) res = wallHeightForm.wallHeight;
						}

						// Each call stores the height on one line together with the handle of the
						// other, so both lines point at each other.
						if(selectedWallLine != null && otherWallLine != null && res > 0)
						{
							applyWallHeight(otherWallLine, selectedWallLine, res);
							applyWallHeight(selectedWallLine, otherWallLine, res);
						}
						// The transaction is committed even when no height was written.
						acTrans.Commit();
					}
				}
			}
			return res;
		}// WallHeightMethod()

		/// <summary>
		/// Writes the new wall height and the other line's handle, keeping a jamb line's title and
		/// its door or window heights.
		/// </summary>
		public static void applyWallHeight(Line wallLine, Line otherWallLine, double height)
		{
			// The xdata is read by id, and the new values are written through Wall.applyWallXData
			// by id as well.
			ResultBuffer rb = dictionaryTools.Methods.GetXData(wallLine.ObjectId, Commands.psDrawWallsSoftwareName);
			// With no xdata the array is empty, which falls through to the plain wall segment
			// title.
			TypedValue[] tv = rb == null ? new TypedValue[0] : rb.AsArray();
			// Index 1 holds the title; a missing title defaults to a plain segment.
			string title = tv.Length > 1 ? tv[1].Value.ToString() : Wall.xDataWallSeg;
			// A jamb line keeps index 4, and a window jamb also index 5; these entries must hold
			// doubles or the cast throws.
			if (title == Wall.xDataWallOpeningJamb && tv.Length > 4)
				Wall.applyWallXData(title, otherWallLine.Handle.ToString(), height, (double)tv[4].Value, wallLine.ObjectId);
			else if (title == Wall.xDataWallWindowJamb && tv.Length > 5)
				Wall.applyWallXData(title, otherWallLine.Handle.ToString(), height, (double)tv[4].Value, (double)tv[5].Value, wallLine.ObjectId);
			else
				Wall.applyWallXData(Wall.xDataWallSeg, otherWallLine.Handle.ToString(), height, wallLine.ObjectId);
		}
	} //class WallHeight
	public class WallClass
	{
		/// <summary>
		/// These four statics are shared by every WallClass instance, and each constructor
		/// overwrites them, so after a new instance is built they describe that instance, not
		/// earlier ones.
		/// </summary>
		private static double _width;
		private static Point3dCollection _rawPoints;
		private static Point3d _startPoint;
		private static Point3d _endPoint;

		private static double width { get { return _width; } set { _width = value; } }
		public static Point3dCollection rawPoints { get { return _rawPoints; } set { _rawPoints = value; } }
		public static Point3d startPoint { get { return _startPoint; } set { _startPoint = value; } }
		public static Point3d endPoint { get { return _endPoint; } set { _endPoint = value; } }
		/// <summary>
		/// These four corner points are never set within this class.
		/// </summary>
		private Point3d _leftStartPoint;
		private Point3d _leftEndPoint;
		private Point3d _rightStartPoint;
		private Point3d _rightEndPoint;

		private Point3d leftStartPoint { get { return _leftStartPoint; } set { _leftStartPoint = value; } }
		private Point3d leftEndPoint { get { return _leftEndPoint; } set { _leftEndPoint = value; } }
		private Point3d rightStartPoint { get { return _rightStartPoint; } set { _rightStartPoint = value; } }
		private Point3d rightEndPoint { get { return _rightEndPoint; } set { _rightEndPoint = value; } }

		/// <summary>
		/// The prev and next lines are the neighbouring wall lines that each side is trimmed
		/// against; a side with a null neighbour keeps its raw end.
		/// </summary>
		private Line _prevLeftLine;
		private Line _prevRightLine;
		private Line _leftLine;
		private Line _rightLine;
		private Line _nextLeftLine;
		private Line _nextRightLine;

		private Line prevLeftLine { get { return _prevLeftLine; } set { _prevLeftLine = value; } }
		private Line prevRightLine { get { return _prevRightLine; } set { _prevRightLine = value; } }
		public Line leftLine { get { return _leftLine; } set { _leftLine = value; } }
		public Line rightLine { get { return _rightLine; } set { _rightLine = value; } }
		private Line nextLeftLine { get { return _nextLeftLine; } set { _nextLeftLine = value; } }
		private Line nextRightLine { get { return _nextRightLine; } set { _nextRightLine = value; } }

		/// <summary>
		/// Lengths are captured once in makeLines and are not recomputed if leftLine or rightLine
		/// is replaced.
		/// </summary>
		private double _leftLength;
		private double _rightLength;

		public double leftLength { get { return _leftLength; } set { _leftLength = value; } }
		public double rightLength { get { return _rightLength; } set { _rightLength = value; } }

		/// <summary>
		/// With no neighbours, both sides keep their untrimmed offset ends.
		/// </summary>
		public WallClass(Point3d _startPoint, Point3d _endPoint, double _width)
		{
			startPoint = _startPoint;
			endPoint = _endPoint;
			width = _width;
			makeLines();
		}

		/// <summary>
		/// Only the start ends are trimmed, against the previous segment's lines.
		/// </summary>
		public WallClass(Point3d _startPoint, Point3d _endPoint, double _width, Line _prevLeftLine, Line _prevRightLine)
		{
			startPoint = _startPoint;
			endPoint = _endPoint;
			width = _width;
			prevLeftLine = _prevLeftLine;
			prevRightLine = _prevRightLine;
			makeLines();
		}

		/// <summary>
		/// Both ends of each side are trimmed.
		/// </summary>
		public WallClass(Point3d _startPoint, Point3d _endPoint, double _width, Line _nextLeftLine, Line _nextRightLine, Line _prevLeftLine, Line _prevRightLine)
		{
			startPoint = _startPoint;
			endPoint = _endPoint;
			width = _width;
			nextLeftLine = _nextLeftLine;
			nextRightLine = _nextRightLine;
			prevLeftLine = _prevLeftLine;
			prevRightLine = _prevRightLine;
			makeLines();
		}

		private void makeLines()
		{	
            // The points depend on the global Wall.wallJustification at construction time; indices
            // 0–1 form the left side and 2–3 the right.
            rawPoints = WallJig.getPoints(Wall.wallJustification, startPoint, endPoint, angleBtwPoints(), halfWallWidth());
            
            leftLine = lineLeft();
			rightLine = lineRight();

            // If getPoints does not return exactly four points, leftLine is null and reading
            // Length throws.
            leftLength = leftLine.Length;
            rightLength = rightLine.Length;
        }

		private double halfWallWidth()
		{
			return (width / 2);
		}

		private double angleBtwPoints()
		{	
			Plane plane = new Plane(new Point3d(0,0,0), Vector3d.ZAxis);
			// The vector runs from end to start, so start (0,0) and end (10,0) give (-10,0) with
			// angle π.
			Vector2d vector = startPoint.Convert2d(plane) - endPoint.Convert2d(plane);
			return vector.Angle;
		}

		private double angle090()
		{
            double angle90 = Common.Angles.Degrees_Radians_Conversion(90, false);
			
			double angle = angleBtwPoints();

			// The sum is not wrapped, so it can exceed one full turn.
			double fin = angle + angle90;

			return fin;
		}

		private double angle270()
		{
			double angle90 = Common.Angles.Degrees_Radians_Conversion(270, false);

			double angle = angleBtwPoints();

			// Like angle090, the result is not wrapped back into a single turn.
			double fin = angle + angle90;

			return fin;
		}


		private Line lineLeft()
		{
			_ = startPoint;
            _ = endPoint;

            if (rawPoints != null && rawPoints.Count == 4)
			{
				Point3dCollection leftLinePoints = new Point3dCollection();
				leftLinePoints.Add(rawPoints[0]);
				leftLinePoints.Add(rawPoints[1]);
				// The left side is trimmed only against the left lines of the neighbouring
				// segments.
				Point3dCollection linePoints = getLinePoints(leftLinePoints, prevLeftLine, nextLeftLine);
				if (linePoints != null && linePoints.Count == 2)
				{
					Line line = new Line(linePoints[0], linePoints[1]);
					return line;
				}
			}
			return null;
			
		}

		private Line lineRight()
		{
			_ = startPoint;
            _ = endPoint;

            if (rawPoints != null && rawPoints.Count == 4)
			{
				Point3dCollection leftLinePoints = new Point3dCollection();
				leftLinePoints.Add(rawPoints[2]);
				leftLinePoints.Add(rawPoints[3]);
				// The right side is trimmed only against the right lines of the neighbouring
				// segments.
				Point3dCollection linePoints = getLinePoints(leftLinePoints, prevRightLine, nextRightLine);
				if (linePoints != null && linePoints.Count == 2)
				{
					Line line = new Line(linePoints[0], linePoints[1]);
					return line;
				}
			}
			return null;
			
		}

        private Point3dCollection getLinePoints(Point3dCollection points, Line prevLine, Line nextLine)
        {
			
            // Any input other than exactly two points returns null, which makes lineLeft and
            // lineRight return null.
            if (points != null && points.Count == 2)
            {
                Point3d newStartPoint = new Point3d();
                if (prevLine != null)
                {
                    // The first result from inters replaces the start; e.g. side (0,1)-(10,1)
                    // against a neighbour on x = -1 would start at (-1,1).
                    Point3d[] prevInters = aCommon.Methods.inters(prevLine.StartPoint, prevLine.EndPoint, points[0], points[1], false);
                    if (prevInters.Length > 0) newStartPoint = prevInters[0];
                }
                // An unset point equals the origin, so no intersection, or an intersection exactly
                // at the origin, falls back to the raw point.
                if (newStartPoint == Point3d.Origin) newStartPoint = points[0];
                
                Point3d newEndPoint = new Point3d();
                if (nextLine != null)
                {
                    Point3d[] nextInters = aCommon.Methods.inters(nextLine.StartPoint, nextLine.EndPoint, points[0], points[1], false);
                    if (nextInters.Length > 0) newEndPoint = nextInters[0];
                }
                // The end point follows the same rule, trimmed against nextLine.
                if (newEndPoint == Point3d.Origin) newEndPoint = points[1];
                
                Point3dCollection fin = new Point3dCollection();
                fin.Add(newStartPoint);
                fin.Add(newEndPoint);
                return fin;
            }
            else return null;
        }

	}//class WallClass

}
