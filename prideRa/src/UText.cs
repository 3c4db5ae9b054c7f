/*
 * Copies chosen attribute values of the drawing's ProjectSymbol block inserts into each insert's
 * three user text attributes. The command first checks that the drawing holds any such inserts. It
 * then resets three static choice fields and shows a modal form; code outside this class must set
 * those fields, because nothing here sets them above -1. If all three hold a choice, the user
 * picks inserts, and one transaction rewrites the user text attributes of every picked insert that
 * has them. The transaction is then committed.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using System.Windows.Forms;
using psAcCommon;

namespace prideRa
{
  public class UText
  {
    // Application details
    public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
    public static string title = "LanleVel Ps User Text";
    public static string version = "Version 1.90";

    // Dialog Variables
    public static string[] attTags = new string[] { "Part Number",
      "Enterprise Code",
      "Catalog Code",
      "Option String",
      "Tag 1",
      "Tag 2",
      "Tag 3",
      "Tag 4",
      "Tag 5",
      "< Blank >"
    };
    /// <summary>
    /// Each choice is an index into attTags, and the switches below use the same order. 0 to 8 pick
    /// Part Number through Tag 5. 9 ("&lt; Blank &gt;") and any other value the switches don't list
    /// fall to default, which clears the attribute. -1 means no choice, and any -1 stops the
    /// command before selection.
    /// </summary>
    public static int uTextAttTag1 = -1;
    public static int uTextAttTag2 = -1;
    public static int uTextAttTag3 = -1;

    /// <summary>
    /// Runs the whole user text command. If the drawing has no ProjectSymbol inserts, it shows only
    /// the exit message box titled with title.
    /// </summary>
    public static void uTextMethod()
    {
      //Select some graphics to import
      ObjectIdCollection psInserts = Selection.ssGetAllPsInserts();
      // A null or empty result from the drawing-wide search goes to the else branch, so the form
      // is never shown for a drawing without ProjectSymbols.
      if ((psInserts != null) && (psInserts.Count > 0))
      {
        // Run the form to get the data from the user. Only its Select button sets the choices, so a
        // dialog closed with X or Help leaves them at -1 and ends the command.
        uTextAttTag1 = uTextAttTag2 = uTextAttTag3 = -1;
        // The form instance lives only for this call; the command reads only the static fields
        // afterwards.
        uTextForm designText = new uTextForm();
        designText.StartPosition = FormStartPosition.CenterParent;
#pragma warning disable CS0618 // Type or member is obsolete
        // ShowModalDialog blocks until the form closes, so the three choices are final when the
        // check below reads them. The last argument, false, asks AutoCAD not to save and restore
        // the dialog's size and position.
        Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, designText, false);
#pragma warning restore CS0618 // Type or member is obsolete
        // Check to see if the user wanted to retrieve the correct ps symbols
        if (uTextAttTag1 > -1 && uTextAttTag2 > -1 && uTextAttTag3 > -1)
        {
          // Pull the data
          ObjectIdCollection psInserts2 = Selection.ssGetPsInserts("Select ProjectSymbols to apply the new User Text values to: ");
          // Did the user select some stuff?
          if ((psInserts2 != null) && (psInserts2.Count > 0))
          {
            // The document, database and transaction come from the active document, the one the
            // selection prompt just ran in.
            Document activeDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor activeDocEditor = activeDoc.Editor;
            Database activeDocDatabase = activeDoc.Database;

            // All inserts are changed inside this single transaction. If an exception escapes
            // before Commit, the using block disposes the transaction uncommitted and AutoCAD
            // rolls back every change, not only the change to the failing insert.
            using (Transaction tr = activeDoc.TransactionManager.StartTransaction())
            {
              BlockTable blockTable = (BlockTable)tr.GetObject(activeDocDatabase.BlockTableId,
                OpenMode.ForRead);

              foreach (ObjectId psInsId in psInserts2)
              {
                // Each selected id is opened read-only first. Inserts that get no change below
                // stay unmodified.
                BlockReference psIns = (BlockReference)tr.GetObject(psInsId, OpenMode.ForRead);// psIns is the insert
                // Inserts without any attributes are skipped, as are those that fail the user text
                // check on the next line.
                if ((psIns != null) && (psIns.AttributeCollection.Count > 0))
                {
                  // Only inserts that carry a user text attribute are edited; all other selected
                  // inserts pass through untouched.
                  if (psAcCommon.Methods.hasUserTextAttribute(tr, psIns))
                  {
                    // The insert is opened for write once, before any of its three attributes
                    // change.
                    psIns.UpgradeOpen();
                    // Each of the three user text attributes is looked up on its own. If one is
                    // null, only that one is skipped; the other two are still written.
                    AttributeReference userTextAtt1 = psAcCommon.Methods.getUserTextAttribute1(tr, psIns);
                    if (userTextAtt1 != null)
                    {
                      // The attribute is opened for write before its TextString is set.
                      userTextAtt1.UpgradeOpen();
                      // The value is copied from another attribute of the same insert. For
                      // example, uTextAttTag1 = 2 copies the Catalog Code attribute's text into
                      // user text 1. With 9 the default branch writes an empty string.
                      switch (uTextAttTag1)
                      {
                        case 0: // Part Number
                          userTextAtt1.TextString = psAcCommon.Methods.getPartNumAttribute(tr, psIns).TextString;
                          break;
                        case 1: // Enterprise Code
                          userTextAtt1.TextString = psAcCommon.Methods.getEnterpriseCodeAttribute(tr, psIns).TextString;
                          break;
                        case 2: // Catalog Code
                          userTextAtt1.TextString = psAcCommon.Methods.getCatalogCodeAttribute(tr, psIns).TextString;
                          break;
                        case 3: //Option String
                          userTextAtt1.TextString = psAcCommon.Methods.getOptionsAttribute(tr, psIns).TextString;
                          break;
                        case 4: // Tag 1
                          userTextAtt1.TextString = psAcCommon.Methods.getTag1Attribute(tr, psIns).TextString;
                          break;
                        case 5: // Tag 2
                          userTextAtt1.TextString = psAcCommon.Methods.getTag2Attribute(tr, psIns).TextString;
                          break;
                        case 6: // Tag 3
                          userTextAtt1.TextString = psAcCommon.Methods.getTag3Attribute(tr, psIns).TextString;
                          break;
                        case 7: // Tag 4
                          userTextAtt1.TextString = psAcCommon.Methods.getTag4Attribute(tr, psIns).TextString;
                          break;
                        case 8: // Tag 5
                          userTextAtt1.TextString = psAcCommon.Methods.getTag5Attribute(tr, psIns).TextString;
                          break;
                        default: //Blank
                          userTextAtt1.TextString = "";
                          break;
                      }
                    }
                    // The second user text attribute uses the same index-to-source mapping, driven
                    // by uTextAttTag2. It is independent of the first, so both may copy the same
                    // source.
                    AttributeReference userTextAtt2 = psAcCommon.Methods.getUserTextAttribute2(tr, psIns);
                    if (userTextAtt2 != null)
                    {
                      userTextAtt2.UpgradeOpen();
                      switch (uTextAttTag2)
                      {
                        case 0: // Part Number
                          userTextAtt2.TextString = psAcCommon.Methods.getPartNumAttribute(tr, psIns).TextString;
                          break;
                        case 1: // Enterprise Code
                          userTextAtt2.TextString = psAcCommon.Methods.getEnterpriseCodeAttribute(tr, psIns).TextString;
                          break;
                        case 2: // Catalog Code
                          userTextAtt2.TextString = psAcCommon.Methods.getCatalogCodeAttribute(tr, psIns).TextString;
                          break;
                        case 3: //Option String
                          userTextAtt2.TextString = psAcCommon.Methods.getOptionsAttribute(tr, psIns).TextString;
                          break;
                        case 4: // Tag 1
                          userTextAtt2.TextString = psAcCommon.Methods.getTag1Attribute(tr, psIns).TextString;
                          break;
                        case 5: // Tag 2
                          userTextAtt2.TextString = psAcCommon.Methods.getTag2Attribute(tr, psIns).TextString;
                          break;
                        case 6: // Tag 3
                          userTextAtt2.TextString = psAcCommon.Methods.getTag3Attribute(tr, psIns).TextString;
                          break;
                        case 7: // Tag 4
                          userTextAtt2.TextString = psAcCommon.Methods.getTag4Attribute(tr, psIns).TextString;
                          break;
                        case 8: // Tag 5
                          userTextAtt2.TextString = psAcCommon.Methods.getTag5Attribute(tr, psIns).TextString;
                          break;
                        default: //Blank
                          userTextAtt2.TextString = "";
                          break;
                      }
                    }
                    // The third attribute follows the same mapping with uTextAttTag3. For example,
                    // choices 0, 9 and 4 set user text 1 to the Part Number, clear user text 2 and
                    // copy Tag 1 into user text 3.
                    AttributeReference userTextAtt3 = psAcCommon.Methods.getUserTextAttribute3(tr, psIns);
                    if (userTextAtt3 != null)
                    {
                      userTextAtt3.UpgradeOpen();
                      switch (uTextAttTag3)
                      {
                        case 0: // Part Number
                          userTextAtt3.TextString = psAcCommon.Methods.getPartNumAttribute(tr, psIns).TextString;
                          break;
                        case 1: // Enterprise Code
                          userTextAtt3.TextString = psAcCommon.Methods.getEnterpriseCodeAttribute(tr, psIns).TextString;
                          break;
                        case 2: // Catalog Code
                          userTextAtt3.TextString = psAcCommon.Methods.getCatalogCodeAttribute(tr, psIns).TextString;
                          break;
                        case 3: //Option String
                          userTextAtt3.TextString = psAcCommon.Methods.getOptionsAttribute(tr, psIns).TextString;
                          break;
                        case 4: // Tag 1
                          userTextAtt3.TextString = psAcCommon.Methods.getTag1Attribute(tr, psIns).TextString;
                          break;
                        case 5: // Tag 2
                          userTextAtt3.TextString = psAcCommon.Methods.getTag2Attribute(tr, psIns).TextString;
                          break;
                        case 6: // Tag 3
                          userTextAtt3.TextString = psAcCommon.Methods.getTag3Attribute(tr, psIns).TextString;
                          break;
                        case 7: // Tag 4
                          userTextAtt3.TextString = psAcCommon.Methods.getTag4Attribute(tr, psIns).TextString;
                          break;
                        case 8: // Tag 5
                          userTextAtt3.TextString = psAcCommon.Methods.getTag5Attribute(tr, psIns).TextString;
                          break;
                        default: //Blank
                          userTextAtt3.TextString = "";
                          break;
                      }
                    }
                  }
                }
              }
              // Commit writes the edits to every processed insert to the database together; before
              // this point none of them is saved.
              tr.Commit();
              tr.Dispose();
            }
          }
        }
      }
      else
        psAcCommon.Methods.noPsExitMessageBox(title);
    }

  }
}
