/*
 * Demonstration commands for storing data in a drawing and reading it back. They cover xrecords
 * under the key "test" in the named objects dictionary, xdata on picked entities (including a
 * whole file packed as binary chunks), parent-to-child links kept as handles, and entries in
 * extension dictionaries. Each command works on the active document: it either opens objects in
 * its own transaction or passes a picked ObjectId to the Methods helpers. Commands pair up through
 * shared keys. The "test" key links the set and get xrecord commands, the "file" application name
 * links AddFileToSelected with SaveFileFromSelected and ShowFileFromSelected, and "child" links
 * LinkParentChild with ShowChildOfSelected.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using aCommon;
using zoomTools;
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace dictionaryTools
{
    public class Commands
    {

        /// <summary>
        /// Prints every key of the named objects dictionary, one per line. The key appears before
        /// the newline, so each name follows whatever the command line already shows.
        /// </summary>
        [CommandMethod("listDictionaries")]
        public static void SetDictionary()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acCurEd = acDoc.Editor;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                DBDictionary BlockDict = (DBDictionary)acTrans.GetObject(acCurDb.NamedObjectsDictionaryId, OpenMode.ForRead);

                // Enumerating a DBDictionary yields DBDictionaryEntry values carrying the key and
                // the entry's ObjectId; only the key is printed.
                foreach (DBDictionaryEntry item in BlockDict)
                {
                    acCurEd.WriteMessage(item.Key + "\n");
                }

                // Nothing was changed, so the commit just ends the read-only transaction.
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Reads the object stored under "test" in the named objects dictionary and prints the
        /// first value of its data.
        /// </summary>
        [CommandMethod("getXrecordStringTest")]
        public static void GetXrecordStringTest()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acCurEd = acDoc.Editor;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    string dictName = "test";
                    DBDictionary BlockDict = (DBDictionary)acTrans.GetObject(acCurDb.NamedObjectsDictionaryId, OpenMode.ForWrite);

                    if (BlockDict.Contains(dictName))
                    {
                        ObjectId lineId = BlockDict.GetAt(dictName);
                        // The cast throws if the key holds something other than an Xrecord; the
                        // catch below then aborts and nothing is printed.
                        Xrecord xRec = (Xrecord)acTrans.GetObject(BlockDict.GetAt(dictName), OpenMode.ForRead);
                        ResultBuffer rb = xRec.Data;
                        // Xrecord.Data is null when the xrecord was created without data, which is
                        // reported as an invalid value.
                        if (rb != null)
                        {
                            TypedValue[] tvs = rb.AsArray();

                            // Only the first TypedValue is shown, whatever its type. A non-null
                            // buffer with no values gives an empty array, so tvs[0] throws and the
                            // catch aborts silently.
                            acCurEd.WriteMessage(tvs[0].Value.ToString());
                        }
                        else
                        {
                            acCurEd.WriteMessage("\nxRecord value invalid.");
                        }
                    }
                    else { acCurEd.WriteMessage("\nxRecord " + dictName + " not found."); }
                    acTrans.Commit();
                }
                catch (System.Exception)
                {
                    // Any failure inside the try ends here with no message to the user; the
                    // transaction is rolled back.
                    acTrans.Abort();
                }
            }
        }

        /// <summary>
        /// Prompts for a string and stores it as the single value of a new xrecord under "test",
        /// replacing whatever was there.
        /// </summary>
        [CommandMethod("setXrecordStringTest")]
        public static void SetXrecordStringTest()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acCurEd = acDoc.Editor;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    string dictName = "test";
                    PromptStringOptions pso = new PromptStringOptions("Enter xRecord value: ");
                    // Without AllowSpaces a space would end the input the way Enter does; with it,
                    // "two words" is stored as one string.
                    pso.AllowSpaces = true;
                    PromptResult pr = acCurEd.GetString(pso);

                    // On Esc or any other non-OK status nothing is written; the commit below then
                    // ends an unchanged transaction.
                    if (pr.Status == PromptStatus.OK)
                    {
                        string val = pr.StringResult;
                        DBDictionary BlockDict = (DBDictionary)acTrans.GetObject(acCurDb.NamedObjectsDictionaryId, OpenMode.ForWrite);
                        // An existing entry under the key is erased first, so the new xrecord
                        // takes the key. If that entry is not an Xrecord, the cast throws and the
                        // whole command aborts, leaving the old entry in place.
                        if (BlockDict.Contains(dictName))
                        {
                            Xrecord xRec1 = (Xrecord)acTrans.GetObject(BlockDict.GetAt(dictName), OpenMode.ForWrite);
                            xRec1.Erase();
                        }

                        ResultBuffer rb = new ResultBuffer();
                        Xrecord xRec = new Xrecord();
                        // DxfCode.Text is group code 1, the ordinary string code used in xrecord
                        // data.
                        rb.Add(new TypedValue((int)DxfCode.Text, val));
                        xRec.Data = rb;
                        // SetAt makes the dictionary the xrecord's owner and adds it to the
                        // database. AddNewlyCreatedDBObject must come after that, so the
                        // transaction tracks the new object and commits or aborts it with the
                        // rest.
                        BlockDict.SetAt(dictName, xRec);
                        acTrans.AddNewlyCreatedDBObject(xRec, true);
                    }

                    // The erase of the old entry and the addition of the new one are committed
                    // together; an exception before this point undoes both.
                    acTrans.Commit();
                }
                catch (System.Exception)
                {
                    acTrans.Abort();
                }
            }
        }

        /// <summary>
        /// Identical in steps to GetXrecordStringTest and reads the same "test" key, so it prints
        /// the first value stored by either set command, string or integer.
        /// </summary>
        [CommandMethod("getXrecordIntegerTest")]
        public static void GetXrecordIntegerTest()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acCurEd = acDoc.Editor;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    string dictName = "test";
                    DBDictionary BlockDict = (DBDictionary)acTrans.GetObject(acCurDb.NamedObjectsDictionaryId, OpenMode.ForWrite);

                    if (BlockDict.Contains(dictName))
                    {
                        ObjectId lineId = BlockDict.GetAt(dictName);
                        Xrecord xRec = (Xrecord)acTrans.GetObject(BlockDict.GetAt(dictName), OpenMode.ForRead);
                        ResultBuffer rb = xRec.Data;
                        if (rb != null)
                        {
                            TypedValue[] tvs = rb.AsArray();

                            acCurEd.WriteMessage(tvs[0].Value.ToString());
                        }
                        else
                        {
                            acCurEd.WriteMessage("\nxRecord value invalid.");
                        }
                    }
                    else { acCurEd.WriteMessage("\nxRecord " + dictName + " not found."); }
                    acTrans.Commit();
                }
                catch (System.Exception)
                {
                    acTrans.Abort();
                }
            }
        }

        /// <summary>
        /// Prompts for a whole number and stores it as the single value of a new xrecord under
        /// "test", replacing the existing entry as the string version does.
        /// </summary>
        [CommandMethod("setXrecordIntegerTest")]
        public static void SetXrecordIntegerTest()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acCurEd = acDoc.Editor;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    string dictName = "test";
                    PromptIntegerOptions pso = new PromptIntegerOptions("Enter xRecord value: ");
                    // GetInteger accepts only integer input; Esc returns a non-OK status and
                    // nothing is stored. For example, entering 42 stores one value that
                    // GetXrecordIntegerTest prints as "42".
                    PromptIntegerResult pr = acCurEd.GetInteger(pso);

                    if (pr.Status == PromptStatus.OK)
                    {
                        int val = pr.Value;
                        DBDictionary BlockDict = (DBDictionary)acTrans.GetObject(acCurDb.NamedObjectsDictionaryId, OpenMode.ForWrite);
                        if (BlockDict.Contains(dictName))
                        {
                            Xrecord xRec1 = (Xrecord)acTrans.GetObject(BlockDict.GetAt(dictName), OpenMode.ForWrite);
                            xRec1.Erase();
                        }

                        ResultBuffer rb = new ResultBuffer();
                        Xrecord xRec = new Xrecord();
                        rb.Add(new TypedValue((int)DxfCode.Int16, val));
                        xRec.Data = rb;
                        BlockDict.SetAt(dictName, xRec);
                        acTrans.AddNewlyCreatedDBObject(xRec, true);
                    }

                    acTrans.Commit();
                }
                catch (System.Exception)
                {
                    acTrans.Abort();
                }
            }
        }

        /// <summary>
        /// Builds one xdata buffer holding a value of every xdata kind under the application name
        /// "AppName", then attaches it to a picked entity. GetSelXData and AppendSelXData use the
        /// same name.
        /// </summary>
        [CommandMethod("AddSelXData")]
        public void AddSelXData()
        {
            //form resultbuffer
            ResultBuffer xData = new ResultBuffer();
            // The application name (group 1001) must come first; the values after it belong to
            // that application's group.
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "AppName"));
            //strings
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "Text"));
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataLayerName, "Roads"));
            //bytearray
            byte[] ba = new byte[5];
            // Five bytes stored as one binary chunk.
            ba[0] = 1; ba[1] = 2; ba[2] = 3; ba[3] = 4; ba[4] = 5;
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataBinaryChunk, ba));
            //handle
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, "188"));
            //points
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataXCoord, new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0)));
            // World position, world displacement and world direction codes each take a Point3d;
            // their values are transformed with the entity when it is moved, scaled or rotated,
            // unlike the plain X coordinate above.
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataWorldXCoord, new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0)));
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataWorldXDisp, new Autodesk.AutoCAD.Geometry.Point3d(1, 1, 0)));
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataWorldXDir, new Autodesk.AutoCAD.Geometry.Point3d(-3, -3, 0)));
            //Reals,Distances,ScaleFactors
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataReal, Math.PI));
            // A distance and a scale factor are reals that AutoCAD scales along with the entity;
            // the plain real above is left as it is.
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataDist, 2));
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataScale, 4));
            //Int16s
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataInteger16, Int16.MinValue));
            // The smallest and largest 16-bit values, -32768 and 32767, followed by the 32-bit
            // extremes.
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataInteger16, Int16.MaxValue));
            //Int32s
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataInteger32, Int32.MinValue));
            xData.Add(new TypedValue((int)DxfCode.ExtendedDataInteger32, Int32.MaxValue));
            // The entity is picked only after the buffer is complete; the buffer and the id are
            // then handed to Methods.AddXData.
            ObjectId entId = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.
              MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;
            //add the xdata
            Methods.AddXData(entId, xData);
        }

        /// <summary>
        /// Packs a chosen file into the picked entity's xdata under the application name "file".
        /// The group holds the file name, then "{", the file's bytes in chunks of up to 127, and
        /// "}".
        /// </summary>
        [CommandMethod("AddFileToSelected")]
        public void AddFileToSelected()
        {

            OpenFileDialog ofd = new OpenFileDialog();
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FileInfo CustFile = new FileInfo(ofd.FileName);
                // Files over 16000 bytes are refused with a message before anything is read or
                // picked.
                if (CustFile.Length > 16000)
                {
                    MessageBox.Show("The selected file is too large for XData.");
                }
                else
                {

                    ResultBuffer xData = new ResultBuffer();
                    // Group codes: 1001 is the application name, 1000 a string (here the file name
                    // without its folder), and 1002 a control string whose braces enclose the
                    // data.
                    xData.Add(new TypedValue(1001, "file"));
                    xData.Add(new TypedValue(1000, CustFile.Name));
                    xData.Add(new TypedValue(1002, "{"));
                    // FileShare.ReadWrite lets the file be read even while another program has it
                    // open for writing.
                    BinaryReader br = new BinaryReader(CustFile.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                    byte[] chunk = null;
                    // ReadBytes returns fewer bytes near the end and an empty array at the end of
                    // the stream, which stops the loop. A 300-byte file gives chunks of 127, 127
                    // and 46; an empty file gives only the two braces.
                    chunk = br.ReadBytes(127);
                    while (chunk.Length > 0)
                    {
                        // Group 1004 is a binary chunk; each holds one ReadBytes result.
                        xData.Add(new TypedValue(1004, chunk));
                        chunk = br.ReadBytes(127);
                    }
                    xData.Add(new TypedValue(1002, "}"));
                    br.Close();

                    // The entity is picked after the whole file has been read into the buffer.
                    ObjectId entId = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;

                    Methods.AddXData(entId, xData);
                }
            }

        }

        /// <summary>
        /// Picks an entity, asks for a folder, then has Methods.WriteBinaryXData rebuild the file
        /// stored under "file" in that folder. If the folder dialog is cancelled, nothing is
        /// written.
        /// </summary>
        [CommandMethod("SaveFileFromSelected")]
        public void SaveFileFromSelected()
        {
            ObjectId entId = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;

            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                FileInfo savedFile = null;

                savedFile = Methods.WriteBinaryXData(entId, "file", new DirectoryInfo(fbd.SelectedPath));
            }
        }

        /// <summary>
        /// Rebuilds the file stored under "file" in a cache folder and opens it.
        /// </summary>
        [CommandMethod("ShowFileFromSelected")]
        public void ShowFileFromSelected()
        {
            ObjectId entId = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;

            FileInfo savedFile = null;
            // Mono gives no Internet cache folder; the temporary folder serves there.
            string cacheFolder = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
            DirectoryInfo di = new DirectoryInfo(cacheFolder.Length > 0 ? cacheFolder : Path.GetTempPath());
            savedFile = Methods.WriteBinaryXData(entId, "file", di);
            // Process.Start on a file path opens it with the program associated with its
            // extension.
            Process.Start(savedFile.FullName);
        }

        /// <summary>
        /// Writes each value of the "AppName" xdata group to the debug output as its type code and
        /// value.
        /// </summary>
        [CommandMethod("GetSelXData")]
        public void GetSelXData()
        {
            ObjectId entId = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.
              MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;
            ResultBuffer rb = Methods.GetXData(entId, "AppName");
            if (rb != null)
            {
                foreach (TypedValue tv in rb)
                {
                    // Debug.WriteLine is compiled only in DEBUG builds, so in a release build this
                    // command shows nothing.
                    Debug.WriteLine(tv.TypeCode + "\t" + tv.Value.ToString());
                }
            }
            else
            {
                Debug.WriteLine("NO XData under that AppName.");
            }
        }

        /// <summary>
        /// Writes every xdata buffer returned for the picked entity to the debug output. A blank
        /// line goes before each 1001 application name, so each application's group starts a new
        /// block.
        /// </summary>
        [CommandMethod("GetSelAllXData")]
        public void GetSelAllXData()
        {
            ObjectId entId = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.
              MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;
            ResultBuffer[] rb = Methods.GetAllXData(entId);
            foreach (ResultBuffer rb2 in rb)
            {
                // Null entries in the returned array are skipped.
                if (rb2 != null)
                {

                    foreach (TypedValue tv in rb2)
                    {
                        if (tv.TypeCode == 1001)
                        { Debug.WriteLine(""); }
                        Debug.WriteLine(tv.TypeCode + "\t" + tv.Value.ToString());
                    }

                }
            }
        }

        /// <summary>
        /// Records the child entity's handle in the parent's xdata under the application name
        /// "child". Handles stay the same when a drawing is saved and reopened, whereas ObjectIds
        /// do not.
        /// </summary>
        [CommandMethod("LinkParentChild")]
        public void LinkParentChild()
        {
            ObjectId Parent = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.
              MdiActiveDocument.Editor.GetEntity("Select Parent:").ObjectId;

            ObjectId Child = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.
              MdiActiveDocument.Editor.GetEntity("Select Child:").ObjectId;

            // The handle is taken from the working database; the picks come from the active
            // document, which is normally the working one.
            string childHandle = aCommon.Methods.HandleFromObjectID(HostApplicationServices.WorkingDatabase, Child);

            // The first link creates the group: its name, then the handle. Each later link appends
            // one more 1005 handle, so a parent can list several children in the order they were
            // linked.
            if (Methods.GetXData(Parent, "child") == null)
            {
                ResultBuffer resBuf = new ResultBuffer();
                resBuf.Add(new TypedValue(1001, "child"));
                // ExtendedDataHandle is group 1005, the same code the append branch uses, so every
                // handle in the group has one form.
                resBuf.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, childHandle));

                Methods.AddXData(Parent, resBuf);
            }
            else
            {
                Methods.AppendXData(Parent, "child", new TypedValue(1005, childHandle));
            }
        }

        /// <summary>
        /// Zooms to the child recorded first on the picked parent.
        /// </summary>
        [CommandMethod("ShowChildOfSelected")]
        public void ShowChildOfSelected()
        {
            ObjectId entId = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.
              MdiActiveDocument.Editor.GetEntity("Select Parent:").ObjectId;

            ResultBuffer rb = Methods.GetXData(entId, "child");
            if (rb != null)
            {
                TypedValue[] test = rb.AsArray();

                // Index 0 is the 1001 "child" name and index 1 the first handle; handles appended
                // later are not shown.
                string ChildHandle = test[1].Value.ToString();
                // The handle is resolved in the parent's own database, the one it was recorded
                // from.
                ObjectId childId = aCommon.Methods.objectIDFromHandle(entId.Database, ChildHandle);
                zoomTools.Methods.ZoomToObject(childId, Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument, 1.5);
            }
        }

        /// <summary>
        /// Adds one more string, "Text2", to the end of the picked entity's "AppName" xdata group.
        /// </summary>
        [CommandMethod("AppendSelXData")]
        public void AppendSelXData()
        {
            ObjectId entId = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.
              MdiActiveDocument.Editor.GetEntity("Select:").ObjectId;
            Methods.AppendXData(entId, "AppName", new TypedValue((int)DxfCode.ExtendedDataAsciiString, "Text2"));
        }

        /// <summary>
        /// For every block table record that has an extension dictionary, writes its name and entry
        /// count, then each key with its ObjectId, to the debug output.
        /// </summary>
        [CommandMethod("SeeExtDictionary")]
        public void SeeExtDictionary()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            // ObjectId.GetObject opens objects through the top transaction, which is this one. The
            // transaction is disposed without a commit, which aborts it; only reads happen here.
            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)acDoc.Database.BlockTableId.GetObject(OpenMode.ForRead);
                //Go through the Blocks
                foreach (ObjectId OID in bt)
                {
                    BlockTableRecord btr = (BlockTableRecord)OID.GetObject(OpenMode.ForRead);
                    ObjectId dictId = btr.ExtensionDictionary;
                    if (!dictId.IsNull)
                    {
                        DBDictionary dict = (DBDictionary)dictId.GetObject(OpenMode.ForRead);
                        Debug.WriteLine(btr.Name + "\t has " + dict.Count);
                        foreach (DBDictionaryEntry dbde in dict)
                        {
                            Debug.WriteLine("\t" + dbde.Key + "\t" + dbde.Value.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands a buffer of two text values to Methods.AddToExtDictionary for the picked entity
        /// under the key "AU2009_Store".
        /// </summary>
        [CommandMethod("AddExtDictionaryToSel")]
        public void AddExtDictionaryToSel()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            ObjectId entId = acDoc.Editor.GetEntity("Select:").ObjectId;

            ResultBuffer resBuf = new ResultBuffer(
              new TypedValue(Convert.ToInt16(DxfCode.Text), "testing"));
            resBuf.Add(
             new TypedValue(Convert.ToInt16(DxfCode.Text), "testing2"));
            Methods.AddToExtDictionary(entId, "AU2009_Store", resBuf);
        }

        /// <summary>
        /// Packs a chosen file like AddFileToSelected, but into the picked entity's extension
        /// dictionary under "file". It uses the non-xdata codes Text, ControlString and
        /// BinaryChunk, and has no size check.
        /// </summary>
        [CommandMethod("AddExtDictionaryBinaryToSel")]
        public void AddExtDictionaryBinaryToSel()
        {

            OpenFileDialog ofd = new OpenFileDialog();
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FileInfo CustFile = new FileInfo(ofd.FileName);
                Document acDoc = Application.DocumentManager.MdiActiveDocument;
                ObjectId entId = acDoc.Editor.GetEntity("Select:").ObjectId;

                ResultBuffer resBuf =
                  new ResultBuffer(
                  new TypedValue(Convert.ToInt16(DxfCode.Text), "file"));
                resBuf.Add(
                    new TypedValue(Convert.ToInt16(DxfCode.Text), CustFile.Name));
                resBuf.Add(
                    new TypedValue(Convert.ToInt16(DxfCode.ControlString), "{"));
                BinaryReader br = new BinaryReader(CustFile.Open(FileMode.Open));
                byte[] chunk = null;
                chunk = br.ReadBytes(127);
                // Chunks of up to 127 bytes, ending when ReadBytes returns an empty array, as in
                // AddFileToSelected.
                while (chunk.Length > 0)
                {
                    resBuf.Add(
                        new TypedValue(Convert.ToInt16(DxfCode.BinaryChunk), chunk));
                    chunk = br.ReadBytes(127);
                }
                br.Close();
                resBuf.Add(
                    new TypedValue(Convert.ToInt16(DxfCode.ControlString), "}"));
                Methods.AddToExtDictionary(entId, "file", resBuf);
            }
        }

        /// <summary>
        /// Rebuilds the file stored under "file" in the picked entity's extension dictionary into a
        /// cache folder and opens it with its associated program.
        /// </summary>
        [CommandMethod("ShowExtDictionaryFileSel")]
        public void ShowExtDictionaryFileSel()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            ObjectId entId = acDoc.Editor.GetEntity("Select:").ObjectId;

            // Mono gives no Internet cache folder; the temporary folder serves there.
            string cacheFolder = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
            DirectoryInfo di = new DirectoryInfo(cacheFolder.Length > 0 ? cacheFolder : Path.GetTempPath());
            FileInfo saveFile = Methods.WriteBinaryExtDictinoary(entId, "file", di);
            Process.Start(saveFile.FullName);
        }

        /// <summary>
        /// Uses the four-argument overload, which takes both a dictionary key ("AU2009_Store") and
        /// an xrecord key ("AU2009_XRecord") for the two text values.
        /// </summary>
        [CommandMethod("AddDictionaryToSel")]
        public void AddDictionaryToSel()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            ObjectId entId = acDoc.Editor.GetEntity("Select:").ObjectId;

            ResultBuffer resBuf =
              new ResultBuffer(
                new TypedValue(Convert.ToInt16(DxfCode.Text), "cool"),
                new TypedValue(Convert.ToInt16(DxfCode.Text), "cool2")
                );
            Methods.AddToExtDictionary(entId, "AU2009_Store", "AU2009_XRecord", resBuf);
        }

        /// <summary>
        /// Passes the named objects dictionary's own id where the other commands pass an entity id.
        /// GetExtDictionaryNOD reads the named objects dictionary's extension dictionary.
        /// </summary>
        [CommandMethod("AddExtDictionaryToNOD")]
        public void AddExtDictionaryToNOD()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;

            ResultBuffer resBuf =
              new ResultBuffer(
                new TypedValue(Convert.ToInt16(DxfCode.Text), "testing5"));

            Methods.AddToExtDictionary(acDoc.Database.NamedObjectsDictionaryId, "AU2009_Store", resBuf);
        }

        /// <summary>
        /// Writes the picked entity's extension dictionary to the debug output through
        /// Methods.DebugDictionary, starting at level 0. An entity without one prints nothing.
        /// </summary>
        [CommandMethod("GetExtDictionarySel")]
        public void GetExtDictionarySel()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;

            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
            {
                Entity ent = (Entity)acDoc.Editor.GetEntity("Select:").ObjectId.GetObject(OpenMode.ForRead);
                ObjectId dictId = ent.ExtensionDictionary;
                if (!dictId.IsNull)
                {
                    DBDictionary dict = (DBDictionary)dictId.GetObject(OpenMode.ForRead);
                    Methods.DebugDictionary(dict, 0);
                }
            }
        }

        /// <summary>
        /// Same as GetExtDictionarySel, but for the extension dictionary attached to the named
        /// objects dictionary itself.
        /// </summary>
        [CommandMethod("GetExtDictionaryNOD")]
        public void GetExtDictionaryNOD()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
            {
                DBDictionary dict = (DBDictionary)acDoc.Database.NamedObjectsDictionaryId.GetObject(OpenMode.ForRead);
                ObjectId dictId = dict.ExtensionDictionary;
                if (!dictId.IsNull)
                {
                    DBDictionary entDict = (DBDictionary)dictId.GetObject(OpenMode.ForRead);
                    Methods.DebugDictionary(entDict, 0);
                }
            }
        }
    }
}
