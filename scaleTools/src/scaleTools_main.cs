/*
 * Rescales block references in AutoCAD, taking either the pick-first selection or a prompted
 * selection filtered to INSERT entities. A typed number is the target absolute scale, so it is
 * divided by each block's current X scale, while a keyword gives a direct multiplier. Each block
 * is then scaled in its own transaction. On load, a nested extension class prints the names of the
 * Commands public instance methods when the JIT optimizer is disabled, marking any names that
 * repeat without regard to case.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using System.Reflection;
using System.Diagnostics;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace scaleTools
{
	public class Methods
	{
		/// <summary>
		/// Scales uniformly about the insertion point, so the block keeps its position; ids that
		/// are not block references are left untouched, but the transaction still commits.
		/// </summary>
		public static void scaleBlock(Database db, ObjectId id, double scaleFactor)
		{
			using (Transaction t = db.TransactionManager.StartTransaction())
			{
				BlockReference br = t.GetObject(id, OpenMode.ForRead) as BlockReference;
				if (br != null)
				{
					// The object was opened for read, and TransformBy needs write access.
					br.UpgradeOpen();
					br.TransformBy(Matrix3d.Scaling(scaleFactor, br.Position));
				}
				t.Commit();
			}
		}
	}

	public class Commands
	{
		public static bool dev = false;

		[CommandMethod("scaleBlocks", CommandFlags.Modal | CommandFlags.UsePickSet)]
		public void scaleBlocks()
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
			Database db = doc.Database;
			Editor ed = doc.Editor;

			// Starts empty so the length check below is simply false when both selections fail.
			ObjectId[] ids = new ObjectId[] { };

			//get implied selection set
			PromptSelectionResult selResult = ed.SelectImplied();
			if (selResult.Status == PromptStatus.OK)
			{
				SelectionSet ss = selResult.Value;
				ids = ss.GetObjectIds();
			}
			else//no selection
			{
				//filter to only allow block references
				TypedValue[] typedValues = new TypedValue[] { new TypedValue((int)DxfCode.Start, "INSERT") };
				PromptSelectionResult psr = selectionSetTools.Methods.ssGetWithFilter(typedValues, "Select a block to scale");
				if (psr.Status == PromptStatus.OK)
				{
					SelectionSet ss = psr.Value;
					ids = ss.GetObjectIds();
				}
			}

			//if there are blocks
			if (ids.Length > 0)
			{
				PromptDoubleOptions pdop = new PromptDoubleOptions("Enter new scale factor");
				pdop.AllowNegative = false;
				pdop.AllowZero = false;
				pdop.DefaultValue = 2;
				pdop.UseDefaultValue = true;
				pdop.Keywords.Add("Half");
				pdop.Keywords.Add("Double");
				pdop.Keywords.Add("Quarter");
				// The prompt is asked only once, and its answer applies to every selected block;
				// zero and negative values are rejected.
				PromptDoubleResult pdr = ed.GetDouble(pdop);

				for (int i = 0; i < ids.Length; i++)
				{
					ObjectId bref = ids[i];
					double scaleFactor = 0;

					//find current scale... if different x and y scaling...well, don't do that!
					double currentScale = 0;
					using (Transaction t = doc.TransactionManager.StartTransaction())
					{
						try
						{
							BlockReference br = t.GetObject(bref, OpenMode.ForRead) as BlockReference;
							// Only the X scale is read; a non-block object gives a null reference
							// whose exception is swallowed, leaving currentScale at 0.
							currentScale = br.ScaleFactors.X;
						}
						catch { }
						t.Commit();
					}
	
					
					if(pdr.Status == PromptStatus.OK)
					{
						// For example, entering 4 for a block at X scale 2 gives factor 2, so the
						// block ends at scale 4; a zero or negative current scale skips the block.
						if (currentScale > 0)
							scaleFactor = pdr.Value / currentScale;
					}
					else if (pdr.Status == PromptStatus.Keyword)
					{
						if (pdr.StringResult == "Half")
							scaleFactor = 0.5;
						else if (pdr.StringResult == "Double")
							scaleFactor = 2;
						else if (pdr.StringResult == "Quarter")
							scaleFactor = 0.25;
					}
					// The factor stays 0 on cancel or an unreadable scale, so nothing is changed.
					if (scaleFactor > 0)
						Methods.scaleBlock(db, bref, scaleFactor);
				}
			}
		}
		public class scaleToolsPrintCommands : IExtensionApplication
		{
			public void Initialize()
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				var attributes = assembly.GetCustomAttributes(typeof(DebuggableAttribute), false);
				if (attributes.Length > 0 && attributes[0] is DebuggableAttribute)
				{
					var debuggableAttribute = attributes[0] as DebuggableAttribute;
					if (debuggableAttribute.IsJITOptimizerDisabled)
					{
						Type t = typeof(Commands);
						var methodInfos =
							t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

						var names = new string[methodInfos.Length];
						for (var i = 0; i < methodInfos.Length; i++)
						{
							var info = methodInfos[i];
							var name = info.Name;
							names[i] = name.ToUpper();

							Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", name);
							// IndexOf returns the first match; if that is earlier than i, the same
							// upper-cased name was already listed.
							if (Array.IndexOf(names, name.ToUpper()) < i)
								Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\tDUPLICATE!");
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
