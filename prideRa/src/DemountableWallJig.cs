/*
 * Previews a demountable wall run while points are picked, as a DrawJig. Sampler reads the next
 * cursor point and the Undo and Close keywords. WorldDraw draws the wall's two faces, its end
 * lines and its panel joints between basePoint and the cursor. basePoint and cPoints are public
 * fields read during the drag, and results come back through bUndo, bClose and cursorPoint. A
 * nested message filter flips justificationIndex when Tab is pressed.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using adsk = Autodesk.AutoCAD;

using Common;
using aCommon;

namespace prideRa {
	public class DemountableWallJig : DrawJig {
		public DemountableWallJig() {
		}

		static Plane planeXY = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);

		/// <summary>
		/// These are captured once, at type initialization, so they refer to the document that was
		/// active when the class was first used, not to whichever one is active later.
		/// </summary>
		static Document acActiveDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
		static Database acCurDb = acActiveDoc.Database;
		static Editor acActiveDocEd = acActiveDoc.Editor;

		private static DemountableWallJig currentJig;

		public Point3d basePoint = Point3d.Origin;
		public Point3d cursorPoint;

		public int cPoints = 0;

		public int justificationIndex;
		private DBText text;

		public bool bUndo = false;
		public bool bClose = false;

		
		protected override SamplerStatus Sampler(JigPrompts prompts) {
			JigPromptPointOptions options = new JigPromptPointOptions("\nSelect a wall point: ");
			options.UserInputControls = UserInputControls.GovernedByOrthoMode | UserInputControls.NullResponseAccepted
				| UserInputControls.NoZeroResponseAccepted | UserInputControls.Accept3dCoordinates
				| UserInputControls.GovernedByUCSDetect;
			options.AppendKeywordsToMessage = true;
			// Undo is offered only once a point exists, and Close only from the third point on,
			// when an outline can have at least three corners.
			if (cPoints > 0) 
				options.Keywords.Add("Undo");
			if (cPoints > 2) 
				options.Keywords.Add("Close");
			options.BasePoint = basePoint;
			options.UseBasePoint = true;

			PromptPointResult pr = prompts.AcquirePoint(options);


			if (pr.Status == PromptStatus.Cancel) {
				return SamplerStatus.Cancel;
			}
			
			// A keyword only raises a flag and returns OK. Sampler never clears bUndo or bClose,
			// so they stay set until changed elsewhere.
			if (pr.Status == PromptStatus.Keyword) {
				if (pr.StringResult.Equals("Undo")) {
					bUndo = true;
					
					return SamplerStatus.OK;
				}
				
				if (pr.StringResult.Equals("Close")) {
					bClose = true;
					
					return SamplerStatus.OK;
				}
			}


			// Returning NoChange for an unchanged point lets the jig skip a redraw.
			if (pr.Value.IsEqualTo(cursorPoint)) {
				return SamplerStatus.NoChange;
			} else {
				cursorPoint = pr.Value;
				return SamplerStatus.OK;
			}
		}

		protected override bool WorldDraw(WorldDraw draw) {
			double depth = DemountableWall.panelDepth;
			double width = DemountableWall.panelWidth;
			double ang = 
				(
					cursorPoint.Convert2d(planeXY) 
					- basePoint.Convert2d(planeXY)
				).Angle;

			double angFwd = ang;
			double angLt = ang + Angles.radians090;
			double angRev = ang + Angles.radians180;
			double angRt = ang + Angles.radians270;

			double angFwdDeg = Common.Angles.Degrees_Radians_Conversion(angFwd, true);
			double angLtDeg = Common.Angles.Degrees_Radians_Conversion(angLt, true);
			double angRevDeg = Common.Angles.Degrees_Radians_Conversion(angRev, true);
			double angRtDeg = Common.Angles.Degrees_Radians_Conversion(angRt, true);

			// Panels are centred along the wall. With length 10 and width 4, panelCt is 2 and the
			// panels cover 8. The remaining 2 is split in half, so joints fall at 1, 5 and 9 along
			// the wall, with the end line at 10.
			double length = basePoint.DistanceTo(cursorPoint);
			double panelCt = Math.Truncate(length / width);
			double leftOverLength = panelCt * width;
			double offsetLength = length - leftOverLength;
			double halfOffsetLength = offsetLength / 2;

			// two outside lines.
			Point3d startPoint = GeomExt.Polar(
				basePoint
				, angLt
				, depth / 2
			);
			Point3d endPoint = GeomExt.Polar(
				cursorPoint
				, angLt
				, depth / 2
			);

			Line baseLine = new Line(
				startPoint, endPoint
			);
			draw.Geometry.Draw(baseLine);

			startPoint = GeomExt.Polar(
				basePoint
				, angRt
				, depth / 2
			);
			endPoint = GeomExt.Polar(
				cursorPoint
				, angRt
				, depth / 2
			);

			Line xLine = new Line(
				startPoint, endPoint
			);
			draw.Geometry.Draw(xLine);

			// This closes the start of the wall across its full depth, from the left face to the
			// right face.
			Line line = new Line(
				baseLine.StartPoint, xLine.StartPoint
			);
			draw.Geometry.Draw(line);

			startPoint = GeomExt.Polar(
				baseLine.StartPoint
				, angFwd
				, halfOffsetLength
			);
			endPoint = GeomExt.Polar(
				xLine.StartPoint
				, angFwd
				, halfOffsetLength
			);

			line = new Line(
				startPoint, endPoint
			);
			draw.Geometry.Draw(line);


			Point3d xPoint = startPoint;

			// Each joint starts on the left face and runs depth toward angRt, landing on the right
			// face. If the wall is shorter than one panel, panelCt is 0 and only the first offset
			// line is drawn.
			for (int i = 0; i < panelCt; i++) {
				startPoint = GeomExt.Polar(
					xPoint
					, angFwd
					, width
				);
				endPoint = GeomExt.Polar(
					startPoint
					, angRt
					, depth
				);

				line = new Line(
					startPoint, endPoint
				);
				draw.Geometry.Draw(line);

				xPoint = startPoint;
			}

			line = new Line(baseLine.EndPoint, xLine.EndPoint);
			draw.Geometry.Draw(line);

			return true;
		}

		/// <summary>
		/// Flips justificationIndex between 0 and 1; any other value becomes 0.
		/// </summary>
		public void MoveOffsetIndex() {
			if (justificationIndex == 0) justificationIndex = 1;
			else justificationIndex = 0;
		}
		
		private class JigMessageFilter : System.Windows.Forms.IMessageFilter {
			private int WM_KEYDOWN = 0x0100;

			/// <summary>
			/// On a Tab key-down it flips the current jig's index and sets the cursor to its own
			/// position to prompt a new sample. It then returns true so Tab is consumed; every
			/// other message passes through.
			/// </summary>
			public bool PreFilterMessage(ref System.Windows.Forms.Message m) {
				if (m.Msg == WM_KEYDOWN) {
					if ((int)m.WParam == 0x09) {  // tab
						DemountableWallJig.currentJig.MoveOffsetIndex();
						// Try redraw...                      
						System.Windows.Forms.Cursor.Position = System.Windows.Forms.Cursor.Position;
						return true;
					}
				} 

				return false;
			}
		}

		public void Cleanup() {
		}
	}
}
