/*
 * Wraps AutoCAD selection prompts so that only block references accepted by
 * Methods.isThisAProjectSymbol are returned: from objects the user picks, from the whole drawing,
 * or as a single insert. Each helper first collects ids and then drops any that fail that check.
 * The collection helpers can therefore return an empty collection but never null, while the
 * single-insert helper returns null when the user gives no selection.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace psAcCommon
{
	public class Selection
	{
		public const string sAll = "All";


		//ss_get_ps_inserts_or_all
		public static ObjectIdCollection ssGetPsInsertsOrAll(string prompt)
		{
			Editor ed;
			ed = Application.DocumentManager.MdiActiveDocument.Editor;

			ObjectIdCollection collection = new ObjectIdCollection();

			// DXF group 0 limits picks to INSERT entities, and group 66 with value 1 limits them
			// to inserts that have attributes following them.
			TypedValue[] acTypValAr = new TypedValue[2];
			acTypValAr.SetValue(new TypedValue(0, "INSERT"), 0);
			acTypValAr.SetValue(new TypedValue(66, 1), 1);
			SelectionFilter filter = new SelectionFilter(acTypValAr);

			Autodesk.AutoCAD.EditorInput.PromptSelectionOptions selops = new Autodesk.AutoCAD.EditorInput.PromptSelectionOptions();
			selops.AllowDuplicates = true;
			selops.MessageForAdding = prompt;


			var extendedKeywords = selops.Keywords;
			extendedKeywords.Add(sAll);
			var displayString = extendedKeywords.GetDisplayString(true);
			selops.MessageForAdding = "\n" + prompt + displayString;
			selops.MessageForRemoval = "\nRemove objects from selection or " + displayString;
			// Typing the All keyword replaces the captured collection with every project symbol in
			// the drawing. Any objects picked afterwards are still appended to it when the prompt
			// ends with OK.
			selops.KeywordInput += (sender, e) =>
			{
				collection = ssGetAllPsInserts();
			};


			PromptSelectionResult psr = ed.GetSelection(selops, filter);

			if (psr.Status == PromptStatus.OK)
			{
				ObjectId[] acObjIdAr = psr.Value.GetObjectIds();
				foreach (ObjectId id in acObjIdAr)
				{
					if (Methods.isThisAProjectSymbol(id)) //make sure it has all the attributes of a valid symbol
					{
						collection.Add(id);
					}
				}
			}
			return collection;
		}



		public static ObjectIdCollection ssGetAllPsInserts()
		{
			ObjectIdCollection unCheckedCollection = selectionSetTools.Methods.selectAllWithFilter("INSERT");
			ObjectIdCollection checkedCollection = new ObjectIdCollection();
			foreach (ObjectId id in unCheckedCollection)
			{
				if (Methods.isThisAProjectSymbol(id)) //make sure it has all the attributes of a valid symbol
				{
					checkedCollection.Add(id);
				}
			}
			return checkedCollection;
		}

		public static ObjectIdCollection ssGetPsInserts(string prompt)
		{
			ObjectIdCollection retCollection = new ObjectIdCollection();
			PromptSelectionResult ss = selectionSetTools.Methods.ssGetInsertsWithAttributes(prompt);
			if (ss.Status == PromptStatus.OK)
			{
				ObjectId[] ents = ss.Value.GetObjectIds();
				foreach (ObjectId id in ents) //loop through items and skip any that are invalid
				{
					if (Methods.isThisAProjectSymbol(id)) //make sure it has all the attributes of a valid symbol
					{
						retCollection.Add(id);
					}
				}
			}
			return retCollection;
		}

		//				ss_get_single_ps_insert
		public static SelectionSet ssGetSinglePsInsert(string prompt)
		{
			// Prompts again until the first picked object passes the project-symbol check. A null
			// selection set or a null id array ends the loop with null. Only element 0 of the
			// picked ids is tested.
			SelectionSet ss = null;
			ObjectId[] ents = null;
			do
			{
				ss = selectionSetTools.Methods.ssGetSingleInsert(prompt);
				if (ss == null)
				{
					return null;
				}
				ents = ss.GetObjectIds();
				if (ents == null)
				{
					return null;
				}
			}
			while (!Methods.isThisAProjectSymbol(ents[0]));
			return ss;
		}

	}
}
