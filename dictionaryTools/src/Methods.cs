/*
 * Reads and writes custom data attached to AutoCAD drawing objects: extension dictionaries holding
 * xrecords or nested dictionaries, XData under registered application names, and string or integer
 * xrecords in the drawing's named objects dictionary. Each method opens its own transaction on the
 * relevant database, so calls are independent and share no state. Writers commit on success, and
 * readers leave the drawing unchanged. AddXData registers the application name through AddXDataApp
 * before assigning XData, because AutoCAD rejects XData whose application is not in the
 * registered-application table. Two exporters pull binary chunks bracketed by brace control
 * strings out of XData or an xrecord and write them to a file whose name is checked by
 * GetFileInFolder.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Common;
using System;
using System.Diagnostics;
using System.IO;

namespace dictionaryTools
{
  /// <summary>
  /// Stateless static helpers: the class has no fields, so its methods can be called in any order.
  /// </summary>
  public class Methods
  {
    /// <summary>
    /// Stores EntryData as an xrecord named EntryName directly in the object's extension
    /// dictionary. Any entry of that name is replaced, since DBDictionary.SetAt overwrites by key.
    /// </summary>
    public static void AddToExtDictionary(ObjectId EntityID, string EntryName, ResultBuffer EntryData)
    {
      // ObjectId.GetObject below relies on this being the top transaction. If an exception escapes
      // before Commit, disposing the transaction rolls the write back.
      using (Transaction transaction = EntityID.Database.TransactionManager.StartTransaction())
      {
        DBObject @object = EntityID.GetObject(OpenMode.ForWrite);
        Xrecord xrecord = new Xrecord();
        xrecord.Data = EntryData;
        // Any exception from creating the extension dictionary is discarded, so the next step
        // opens whatever extension dictionary the object already has.
        try
        {
          @object.CreateExtensionDictionary();
        }
        catch
        {
        }
        DBDictionary dbDictionary = (DBDictionary) @object.ExtensionDictionary.GetObject(OpenMode.ForWrite);
        // SetAt makes the new xrecord database-resident. AddNewlyCreatedDBObject then has to
        // follow so the transaction owns the xrecord and keeps it on commit.
        dbDictionary.SetAt(EntryName, xrecord);
        transaction.AddNewlyCreatedDBObject(xrecord, true);
        transaction.Commit();
      }
    }

    /// <summary>
    /// Adds an empty sub-dictionary named DictionaryName to the object's extension dictionary. An
    /// existing entry of that name is replaced by the new, empty one, dropping whatever it held.
    /// </summary>
    public static void AddToExtDictionary(ObjectId EntityID, string DictionaryName)
    {
      using (Transaction transaction = EntityID.Database.TransactionManager.StartTransaction())
      {
        DBObject @object = EntityID.GetObject(OpenMode.ForWrite);
        try
        {
          @object.CreateExtensionDictionary();
        }
        catch
        {
        }
        DBDictionary dbDictionary1 = (DBDictionary) @object.ExtensionDictionary.GetObject(OpenMode.ForWrite);
        DBDictionary dbDictionary2 = new DBDictionary();
        dbDictionary1.SetAt(DictionaryName, dbDictionary2);
        transaction.AddNewlyCreatedDBObject(dbDictionary2, true);
        transaction.Commit();
      }
    }

    /// <summary>
    /// Stores EntryData as xrecord XRecordName inside sub-dictionary DictionaryName of the object's
    /// extension dictionary. The sub-dictionary is reused if present and created otherwise, and an
    /// existing xrecord of that name is overwritten.
    /// </summary>
    public static void AddToExtDictionary(ObjectId EntityID, string DictionaryName, string XRecordName, ResultBuffer EntryData)
    {
      using (Transaction transaction = EntityID.Database.TransactionManager.StartTransaction())
      {
        DBObject @object = EntityID.GetObject(OpenMode.ForWrite);
        try
        {
          @object.CreateExtensionDictionary();
        }
        catch
        {
        }
        DBDictionary dbDictionary1 = (DBDictionary) @object.ExtensionDictionary.GetObject(OpenMode.ForWrite);
        try
        {
          dbDictionary1.CreateExtensionDictionary();
        }
        catch
        {
        }
        DBDictionary dbDictionary2 = null;
        // GetAt throws when the key is missing, and the cast throws when the entry is not a
        // dictionary. In either case the catch puts a new empty dictionary under DictionaryName,
        // replacing a non-dictionary entry. Example: on the first call for "Settings" the lookup
        // fails, so "Settings" is created and the xrecord lands in it.
        try
        {
          dbDictionary2 = (DBDictionary) dbDictionary1.GetAt(DictionaryName).GetObject(OpenMode.ForWrite);
        }
        catch (Exception ex)
        {
          dbDictionary2 = new DBDictionary();
          dbDictionary1.SetAt(DictionaryName, dbDictionary2);
          transaction.AddNewlyCreatedDBObject(dbDictionary2, true);
          Debug.WriteLine(ex.ToString());
        }
        try
        {
          dbDictionary2.CreateExtensionDictionary();
        }
        catch
        {
        }
        Xrecord xrecord = new Xrecord();
        xrecord.Data = EntryData;
        dbDictionary2.SetAt(XRecordName, xrecord);
        transaction.AddNewlyCreatedDBObject(xrecord, true);
        transaction.Commit();
      }
    }

    /// <summary>
    /// Replaces the entity's XData with BufferIn. The first TypedValue must carry the application
    /// name, normally as group 1001, because its value is registered before the XData is assigned.
    /// </summary>
    public static void AddXData(ObjectId EntityID, ResultBuffer BufferIn)
    {
      dictionaryTools.Methods.AddXDataApp(BufferIn.AsArray()[0].Value.ToString());
      using (Transaction transaction = EntityID.Database.TransactionManager.StartTransaction())
      {
        Entity entity = (Entity) EntityID.GetObject(OpenMode.ForWrite);
        entity.XData = BufferIn;
        transaction.Commit();
      }
    }

    /// <summary>
    /// Adds AppName to the active document's registered-application table if it is not there yet; a
    /// name already present leaves the table unchanged. This works on the active document's
    /// database, not on any entity's database.
    /// </summary>
    public static void AddXDataApp(string AppName)
    {
      Autodesk.AutoCAD.ApplicationServices.Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Autodesk.AutoCAD.DatabaseServices.Transaction transaction = ((Autodesk.AutoCAD.DatabaseServices.TransactionManager) mdiActiveDocument.TransactionManager).StartTransaction();
      try
      {
        RegAppTable regAppTable = (RegAppTable) mdiActiveDocument.Database.RegAppTableId.GetObject(OpenMode.ForWrite);
        if (!regAppTable.Has(AppName))
        {
          RegAppTableRecord appTableRecord = new RegAppTableRecord();
          appTableRecord.Name = AppName;
          regAppTable.Add((SymbolTableRecord) appTableRecord);
          transaction.AddNewlyCreatedDBObject(appTableRecord, true);
        }
        transaction.Commit();
      }
      finally
      {
        if (transaction != null)
          transaction.Dispose();
      }
    }

    /// <summary>
    /// Adds one TypedValue to the end of the XData stored under AppName and writes the buffer back.
    /// The buffer from GetXDataForApplication starts with the application name, so only that
    /// application's XData is rewritten.
    /// </summary>
    public static void AppendXData(ObjectId EntityID, string AppName, TypedValue XDataToAppend)
    {
      using (Transaction transaction = EntityID.Database.TransactionManager.StartTransaction())
      {
        Entity entity = (Entity) EntityID.GetObject(OpenMode.ForWrite);
        ResultBuffer resultBuffer = entity.GetXDataForApplication(AppName);
        resultBuffer.Add(XDataToAppend);
        entity.XData = resultBuffer;
        transaction.Commit();
      }
    }

    /// <summary>
    /// Writes an indented tree of a dictionary to the debug output, recursing into sub-dictionaries
    /// and printing xrecords through DebugXRecordData. Indentation is five spaces per Level, so
    /// entries at Level 2 start after ten spaces. Each call opens its own transaction so the entry
    /// ids can be opened, then disposes it without committing because nothing is changed.
    /// </summary>
    public static void DebugDictionary(DBDictionary DictionaryIn, int Level)
    {
      Transaction transaction = DictionaryIn.Database.TransactionManager.StartTransaction();
      try
      {
        DbDictionaryEnumerator enumerator = DictionaryIn.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            DBDictionaryEntry current = enumerator.Current;
            Debug.WriteLine("".PadLeft(Level * 5, ' ') + "->" + current.Key);
            DBObject dbObject = current.Value.GetObject(OpenMode.ForRead);
            if (dbObject is DBDictionary)
              dictionaryTools.Methods.DebugDictionary((DBDictionary) dbObject, Level + 1);
            else if (dbObject is Xrecord)
              dictionaryTools.Methods.DebugXRecordData((Xrecord) dbObject, Level + 1);
            else
              Debug.WriteLine("***UNSUPPORTED***" + "".PadLeft(5, ' ') + dbObject.ToString());
          }
        }
        finally
        {
          if (enumerator != null)
            enumerator.Dispose();
        }
      }
      finally
      {
        if (transaction != null)
          transaction.Dispose();
      }
    }

    /// <summary>
    /// Prints the runtime type of the xrecord's buffer and only its first value, indented like the
    /// dictionary tree. An xrecord with no data prints nothing.
    /// </summary>
    public static void DebugXRecordData(Xrecord XRecordIn, int Level)
    {
      ResultBuffer data = XRecordIn.Data;
      if (data == null)
        return;
      TypedValue[] typedValueArray = data.AsArray();
      Debug.WriteLine("".PadLeft(Level * 5, ' ') + data.GetType().ToString() + "\t" + typedValueArray[0].Value.ToString());
    }

    /// <summary>
    /// Returns an array whose last slot holds the entity's whole XData for all applications; that
    /// slot is null when the entity has none. The transaction is aborted because nothing is
    /// written.
    /// </summary>
    public static ResultBuffer[] GetAllXData(ObjectId EntityID)
    {
      ResultBuffer[] resultBufferArray = new ResultBuffer[0];
      using (Transaction transaction = EntityID.Database.TransactionManager.StartTransaction())
      {
        Entity entity = (Entity) EntityID.GetObject(OpenMode.ForRead);
        resultBufferArray = (ResultBuffer[]) Common.Methods.ResizeArray((Array) resultBufferArray, resultBufferArray.Length + 1);
        resultBufferArray[resultBufferArray.Length - 1] = entity.XData;
        transaction.Abort();
      }
      return resultBufferArray;
    }

    /// <summary>
    /// Prints the first value of the xrecord stored under key in the named objects dictionary to
    /// the command line. When the key is missing or the xrecord has no data, it prints a message
    /// instead. Any exception aborts the transaction and is discarded, so the caller gets no output
    /// and no error.
    /// </summary>
    public static void getDrawingXrecordInteger(string key)
    {
      Autodesk.AutoCAD.ApplicationServices.Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Database database = mdiActiveDocument.Database;
      Editor editor = mdiActiveDocument.Editor;
      using (Autodesk.AutoCAD.DatabaseServices.Transaction transaction = database.TransactionManager.StartTransaction())
      {
        try
        {
          DBDictionary dbDictionary = (DBDictionary) transaction.GetObject(database.NamedObjectsDictionaryId, OpenMode.ForRead);
          if (dbDictionary.Contains(key))
          {
            Xrecord xrecord = (Xrecord) transaction.GetObject(dbDictionary.GetAt(key), OpenMode.ForRead);
            ResultBuffer data = xrecord.Data;
            if (data != null)
            {
              TypedValue[] typedValueArray = data.AsArray();
              editor.WriteMessage(typedValueArray[0].Value.ToString());
            }
            else
              editor.WriteMessage("\nxRecord value invalid.");
          }
          else
            editor.WriteMessage("\nxRecord " + key + " not found.");
          transaction.Commit();
        }
        catch (Exception ex)
        {
          transaction.Abort();
        }
      }
    }

    /// <summary>
    /// Same lookup and output as getDrawingXrecordInteger: the first value is printed through
    /// ToString whatever its type.
    /// </summary>
    public static void getDrawingXrecordString(string key)
    {
      Autodesk.AutoCAD.ApplicationServices.Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Database database = mdiActiveDocument.Database;
      Editor editor = mdiActiveDocument.Editor;
      using (Autodesk.AutoCAD.DatabaseServices.Transaction transaction = database.TransactionManager.StartTransaction())
      {
        try
        {
          DBDictionary dbDictionary = (DBDictionary) transaction.GetObject(database.NamedObjectsDictionaryId, OpenMode.ForRead);
          if (dbDictionary.Contains(key))
          {
            Xrecord xrecord = (Xrecord) transaction.GetObject(dbDictionary.GetAt(key), OpenMode.ForRead);
            ResultBuffer data = xrecord.Data;
            if (data != null)
            {
              TypedValue[] typedValueArray = data.AsArray();
              editor.WriteMessage(typedValueArray[0].Value.ToString());
            }
            else
              editor.WriteMessage("\nxRecord value invalid.");
          }
          else
            editor.WriteMessage("\nxRecord " + key + " not found.");
          transaction.Commit();
        }
        catch (Exception ex)
        {
          transaction.Abort();
        }
      }
    }

    public static ResultBuffer GetXData(ObjectId EntityID, string AppName)
    {
      using (Transaction transaction = EntityID.Database.TransactionManager.StartTransaction())
      {
        try
        {
          Entity entity = (Entity) transaction.GetObject(EntityID, OpenMode.ForRead);
          ResultBuffer resultBuffer = entity.GetXDataForApplication(AppName);
          transaction.Commit();
          return resultBuffer;
        }
        catch
        {
          transaction.Abort();
        }
        return null;
      }
    }

    /// <summary>
    /// Lists every key of the drawing's named objects dictionary on the command line, one per line.
    /// Nothing in the drawing is changed.
    /// </summary>
    public static void SetDictionary()
    {
      Autodesk.AutoCAD.ApplicationServices.Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Database database = mdiActiveDocument.Database;
      Editor editor = mdiActiveDocument.Editor;
      using (Autodesk.AutoCAD.DatabaseServices.Transaction transaction = database.TransactionManager.StartTransaction())
      {
        DBDictionary dbDictionary = (DBDictionary) transaction.GetObject(database.NamedObjectsDictionaryId, OpenMode.ForRead);
        DbDictionaryEnumerator enumerator = dbDictionary.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            DBDictionaryEntry current = enumerator.Current;
            editor.WriteMessage(current.Key + "\n");
          }
        }
        finally
        {
          if (enumerator != null)
            enumerator.Dispose();
        }
        transaction.Commit();
      }
    }

    /// <summary>
    /// Stores value as a single text item (DxfCode.Text) in an xrecord under key in the named
    /// objects dictionary. An existing xrecord under key is erased and a new one is set in its
    /// place. If anything throws, the abort also rolls back the erase, so the old xrecord stays.
    /// </summary>
    public static void setDrawingXrecordString(string key, string value)
    {
      Autodesk.AutoCAD.ApplicationServices.Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Database database = mdiActiveDocument.Database;
      using (Autodesk.AutoCAD.DatabaseServices.Transaction transaction = database.TransactionManager.StartTransaction())
      {
        try
        {
          DBDictionary dbDictionary = (DBDictionary) transaction.GetObject(database.NamedObjectsDictionaryId, OpenMode.ForWrite);
          if (dbDictionary.Contains(key))
          {
            Xrecord xrecord = (Xrecord) transaction.GetObject(dbDictionary.GetAt(key), OpenMode.ForWrite);
            xrecord.Erase();
          }
          ResultBuffer resultBuffer = new ResultBuffer();
          Xrecord dbObject = new Xrecord();
          resultBuffer.Add(new TypedValue((int) DxfCode.Text, value));
          dbObject.Data = resultBuffer;
          dbDictionary.SetAt(key, dbObject);
          transaction.AddNewlyCreatedDBObject(dbObject, true);
          transaction.Commit();
        }
        catch (Exception ex)
        {
          transaction.Abort();
        }
      }
    }

    /// <summary>
    /// Same replace-then-add sequence as setDrawingXrecordString, but the value is stored under DXF
    /// group code 70.
    /// </summary>
    public static void setDrawingXrecordInteger(string key, int value)
    {
      Autodesk.AutoCAD.ApplicationServices.Document mdiActiveDocument = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Database database = mdiActiveDocument.Database;
      using (Autodesk.AutoCAD.DatabaseServices.Transaction transaction = database.TransactionManager.StartTransaction())
      {
        try
        {
          DBDictionary dbDictionary = (DBDictionary) transaction.GetObject(database.NamedObjectsDictionaryId, OpenMode.ForWrite);
          if (dbDictionary.Contains(key))
          {
            Xrecord xrecord = (Xrecord) transaction.GetObject(dbDictionary.GetAt(key), OpenMode.ForWrite);
            xrecord.Erase();
          }
          ResultBuffer resultBuffer = new ResultBuffer();
          Xrecord xrecord1 = new Xrecord();
          resultBuffer.Add(new TypedValue(70, value));
          xrecord1.Data = resultBuffer;
          dbDictionary.SetAt(key, xrecord1);
          transaction.AddNewlyCreatedDBObject(xrecord1, true);
          transaction.Commit();
        }
        catch (Exception ex)
        {
          transaction.Abort();
        }
      }
    }

    /// <summary>
    /// Exports binary data held in the entity's XData for AppName to a file in FolderName and
    /// returns that file. The file name comes from the second value, after the application name,
    /// and an existing file is deleted first. Only 1004 binary chunks between a 1002 "{" and the
    /// next 1002 "}" are written, in order. Example: app, "a.bin", "{", chunk A, chunk B, "}",
    /// chunk C writes A then B to a.bin.
    /// </summary>
    public static FileInfo WriteBinaryXData(ObjectId EntityID, string AppName, DirectoryInfo FolderName)
    {
      FileInfo fileInfo = (FileInfo) null;
      Autodesk.AutoCAD.DatabaseServices.Transaction transaction = EntityID.Database.TransactionManager.StartTransaction();
      try
      {
        Entity entity = (Entity) EntityID.GetObject(OpenMode.ForRead);
        ResultBuffer data = entity.GetXDataForApplication(AppName);
        bool flag = false;
        fileInfo = dictionaryTools.Methods.GetFileInFolder(FolderName, data.AsArray()[1].Value.ToString());
        if (fileInfo.Exists)
          fileInfo.Delete();
        BinaryWriter binaryWriter = new BinaryWriter((Stream) fileInfo.OpenWrite());
        foreach (TypedValue typedValue in data)
        {
          // 1002 is the control-string group code. With nested braces, the first "}" already stops
          // writing.
          if (typedValue.TypeCode == 1002)
          {
            string str = typedValue.Value.ToString();
            if (str != null)
            {
              switch (str)
              {
                case "{":
                  flag = true;
                  break;
                case "}":
                  flag = false;
                  break;
              }
            }
          }
          if (flag && typedValue.TypeCode == 1004)
            binaryWriter.Write((byte[]) typedValue.Value);
        }
        binaryWriter.Flush();
        binaryWriter.Close();
      }
      finally
      {
        if (transaction != null)
          transaction.Dispose();
      }
      return fileInfo;
    }

    /// <summary>
    /// Same export as WriteBinaryXData, but reads the xrecord named AppName from the entity's
    /// extension dictionary. Its second value again supplies the file name.
    /// </summary>
    public static FileInfo WriteBinaryExtDictinoary(ObjectId EntityID, string AppName, DirectoryInfo FolderName)
    {
      FileInfo fileInfo = (FileInfo) null;
      Autodesk.AutoCAD.DatabaseServices.Transaction transaction = EntityID.Database.TransactionManager.StartTransaction();
      try
      {
        Entity entity = (Entity) EntityID.GetObject(OpenMode.ForRead);
        DBDictionary dbDictionary = (DBDictionary) entity.ExtensionDictionary.GetObject(OpenMode.ForRead);
        Xrecord xrecord = (Xrecord) dbDictionary.GetAt(AppName).GetObject(OpenMode.ForRead);
        ResultBuffer data = xrecord.Data;
        bool flag = false;
        fileInfo = dictionaryTools.Methods.GetFileInFolder(FolderName, data.AsArray()[1].Value.ToString());
        if (fileInfo.Exists)
          fileInfo.Delete();
        BinaryWriter binaryWriter = new BinaryWriter((Stream) fileInfo.OpenWrite());
        foreach (TypedValue typedValue in data)
        {
          // DxfCode.ControlString and DxfCode.BinaryChunk are the same 1002 and 1004 group codes
          // that WriteBinaryXData compares against as literals.
          if (typedValue.TypeCode == Convert.ToInt16(DxfCode.ControlString))
          {
            string str = typedValue.Value.ToString();
            if (str != null)
            {
              switch (str)
              {
                case "{":
                  flag = true;
                  break;
                case "}":
                  flag = false;
                  break;
              }
            }
          }
          if (flag && typedValue.TypeCode == Convert.ToInt16(DxfCode.BinaryChunk))
            binaryWriter.Write((byte[]) typedValue.Value);
        }
        binaryWriter.Flush();
        binaryWriter.Close();
      }
      finally
      {
        if (transaction != null)
          transaction.Dispose();
      }
      return fileInfo;
    }

    /// <summary>
    /// Resolves FileName against FolderName and throws ArgumentException unless the result stays
    /// inside that folder. The prefix gets a trailing separator so that a sibling such as C:\output
    /// is not taken for C:\out. Example: folder C:\out with "..\x.bin" resolves to C:\x.bin, which
    /// does not start with C:\out\, so it throws; "a.bin" gives C:\out\a.bin. A rooted FileName
    /// replaces the folder in Path.Combine and is accepted only if it still points inside the
    /// folder. The comparison ignores case.
    /// </summary>
    private static FileInfo GetFileInFolder(DirectoryInfo FolderName, string FileName)
    {
      string folder = Path.GetFullPath(FolderName.FullName);
      string prefix = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
      string fullPath = Path.GetFullPath(Path.Combine(folder, FileName));
      if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
        throw new ArgumentException("The stored file name does not lie inside the target folder.", "FileName");
      return new FileInfo(fullPath);
    }
  }
}
