namespace psAcCommon
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.Runtime;
    using aCommon;
    using blockTools;
    using Common;
    using psCommon;
    using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

    // Class methods used to get the Power Systems information from a Project Symbol block reference
    public class getPsSymbolMethods
    {
        /// <summary>
        /// Passes true for createBlockIcon. The overload never reads that flag, so this call
        /// behaves the same as any other.
        /// </summary>
        public static psSymbol getPsSymbol(ObjectId id, Database db)
        {
            return (getPsSymbol(id, db, true));
        }

        /// <summary>
        /// Returns null only for a null id. Any other id always yields a psSymbol. If the object is
        /// not a block reference, or has no attributes, or any step throws, the empty catch
        /// swallows it and the caller gets a blank psSymbol with a null blockName and a null id.
        /// Callers filter on those two fields.
        /// </summary>
        public static psSymbol getPsSymbol(ObjectId id, Database db, bool createBlockIcon)
        {
            if (!id.IsNull)
            {
                Database database;

                // Get the open Database instance for the drawing
                if (db == null)
                    database = AcadApp.DocumentManager.MdiActiveDocument.Database;
                else
                    database = db;

                psSymbol ps = new psSymbol();

                using (Transaction acTrans = database.TransactionManager.StartTransaction())
                {
                    // Get the data from the block reference attributes
                    try
                    {
                        // The direct cast throws for any entity that is not a block reference. The
                        // empty catch below turns that into a blank psSymbol, which is how model
                        // space scans skip lines, text and other entities.
                        BlockReference br = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);

                        if (br != null && br.AttributeCollection.Count > 0)
                        {
                            ps.blockName = br.Name;
                            ps.id = br.Id;
                            ps.rotation = br.Rotation;
                            ps.scale = br.ScaleFactors;
                            ps.position = br.Position;

                            // Get all the Power Systems attribute values
                            String[,] names = blockTools.Methods.getAllAttributeTagsAndValues(br, database);

                            ps.partNumber = Methods.getPartNumAttributeValue(names);
                            ps.enterpriseCode = Methods.getEnterpriseCodeAttributeValue(names);
                            ps.catalogCode = Methods.getCatalogCodeAttributeValue(names);
                            ps.quantity = Methods.getQtyAttributeValue(names);
                            ps.options = Methods.getOptionsAttributeValue(names);
                            ps.description = Methods.getDescripAttributeValue(names);
                            ps.tag1 = Methods.getTag1AttributeValue(names);
                            ps.tag2 = Methods.getTag2AttributeValue(names);
                            ps.tag3 = Methods.getTag3AttributeValue(names);
                            ps.tag4 = Methods.getTag4AttributeValue(names);
                            ps.tag5 = Methods.getTag5AttributeValue(names);
                            ps.iText1 = Methods.getIText1AttributeValue(names);
                            ps.iText2 = Methods.getIText2AttributeValue(names);
                            ps.iText3 = Methods.getIText3AttributeValue(names);
                            ps.iText4 = Methods.getIText4AttributeValue(names);
                            ps.iText5 = Methods.getIText5AttributeValue(names);
                            ps.iText6 = Methods.getIText6AttributeValue(names);
                            ps.conn1 = Methods.getConn1AttributeValue(names);
                            ps.conn2 = Methods.getConn2AttributeValue(names);
                            ps.conn3 = Methods.getConn3AttributeValue(names);
                            ps.conn4 = Methods.getConn4AttributeValue(names);

                            // Get the enterprise that is currently active
                            String activeEnterpriseCode = psCommon.Methods.getPsActiveEnterpriseCode();

                            // Get the enterprise name and installed index of the symbol
                            if (!String.IsNullOrEmpty(ps.enterpriseCode))
                                ps.enterpriseName = psCommon.Methods.getPsEnterpriseName(ps.enterpriseCode);

                            // enterpriseCodeIndex stays at its default unless the name lookup
                            // succeeds. The activation below only runs for an index greater than
                            // zero.
                            if (!String.IsNullOrEmpty(ps.enterpriseName))
                                ps.enterpriseCodeIndex = psCommon.Methods.getInstalledEnterpriseIndex(ps.enterpriseName);

                            // enterpriseCodeSet gates the price line lookup further down. It is
                            // true when the symbol's enterprise name matches the active one. When
                            // both names are null, they also compare equal.
                            ps.enterpriseCodeSet = ps.enterpriseName == psCommon.Methods.getPsActiveEnterpriseName();

                            // Activate the enterprise of the symbol if it is installed but not active
                            if (!ps.enterpriseCodeSet && ps.enterpriseCodeIndex > 0)
                            {
                                // The catalog reader has separate 32-bit and 64-bit entry points,
                                // so the call is picked by the process bitness.
                                if (Environment.Is64BitProcess)
                                    ps.enterpriseCodeSet = CatalogReader64.SetActiveEnterprise(ps.enterpriseCodeIndex);
                                else
                                    ps.enterpriseCodeSet = CatalogReader32.SetActiveEnterprise(ps.enterpriseCodeIndex);
                            }

                            // Get the catalog name
                            if (!String.IsNullOrEmpty(ps.enterpriseName) && !String.IsNullOrEmpty(ps.enterpriseCode))
                                ps.catalogName = psCommon.Methods.getEnterpriseCatalogName(ps.enterpriseName, ps.catalogCode, false);

                            // Get the price line information of the part
                            if (ps.enterpriseCodeSet)
                            {
                                // Each row of the price line result is read at column 0:
                                // description, list price, weight, volume and generic code, in
                                // that order. Row 5 is kept whole as the detailed options. An
                                // empty cell leaves the field at its previous value.
                                String[][] priceLine = PriceLine.GetPL(ps.partNumber, ps.catalogCode, ps.options);

                                if (!String.IsNullOrEmpty(priceLine[0][0]))
                                    ps.partDescription = priceLine[0][0];

                                if (!String.IsNullOrEmpty(priceLine[1][0]))
                                    ps.listPrice = priceLine[1][0];

                                if (!String.IsNullOrEmpty(priceLine[2][0]))
                                    ps.weight = priceLine[2][0];

                                if (!String.IsNullOrEmpty(priceLine[3][0]))
                                    ps.volume = priceLine[3][0];

                                if (!String.IsNullOrEmpty(priceLine[4][0]))
                                    ps.genericCode = priceLine[4][0];

                                ps.detailedOptions = priceLine[5];
                            }

                            // This block runs when the symbol's enterprise code differs from the
                            // code read at the start, and switches back to that enterprise once the
                            // price line has been read.
                            if (!String.IsNullOrEmpty(ps.enterpriseName) && !String.IsNullOrEmpty(activeEnterpriseCode) && ps.enterpriseCode != activeEnterpriseCode)
                            {
                                String activeEnterpriseName = psCommon.Methods.getPsEnterpriseName(activeEnterpriseCode);
                                int activeEnterpriseIndex = psCommon.Methods.getInstalledEnterpriseIndex(activeEnterpriseName);

                                // The active enterprise name is read again here because the
                                // activation above may already have changed it.
                                if (activeEnterpriseName != psCommon.Methods.getPsActiveEnterpriseName() && activeEnterpriseIndex > 0)
                                {
                                    if (Environment.Is64BitProcess)
                                        ps.enterpriseCodeSet = CatalogReader64.SetActiveEnterprise(activeEnterpriseIndex);
                                    else
                                        ps.enterpriseCodeSet = CatalogReader32.SetActiveEnterprise(activeEnterpriseIndex);
                                }
                            }

                            // Determine the psSymbolType
                            ps.isPanelBuilder = psSymbolMethods.isPanelBuilder(ps);
                            // Order matters: isSymbol2d is derived from the other three flags, so
                            // it must be computed last.
                            ps.isSymbol2d3d = psSymbolMethods.isSymbol2d3d(ps);
                            ps.isSymbol3d = psSymbolMethods.isSymbol3d(ps);
                            ps.isSymbol2d = psSymbolMethods.isSymbol2d(ps.isPanelBuilder, ps.isSymbol2d3d, ps.isSymbol3d);

                            // Get the 2D and 3D block names
                            if (ps.isPanelBuilder)
                            {
                                // Drops the three-character "PB_" prefix. For example,
                                // "PB_4100-6630-S" becomes "4100-6630-S". The 3D name is the part
                                // number plus "-3".
                                ps.symbol2d = ps.blockName.Substring(3);
                                ps.symbol3d = String.Format("{0}-3", ps.partNumber);
                            }

                            if (ps.isSymbol2d)
                                ps.symbol2d = ps.blockName;
                            else if (ps.isSymbol2d3d)
                            {
                                // symbol2d is set only when the block holds exactly two nested
                                // references that resolve to a 2D and a 3D name. Otherwise it
                                // stays unset.
                                String[] blockNames = psSymbolMethods.get2dAnd3dBlockNames(br, database, acTrans);

                                if (valid.str(blockNames[0]) && valid.str(blockNames[1]))
                                    ps.symbol2d = blockNames[0];
                            }
                        }
                    }
                    catch { }
                }

                return ps;
            }
            else
                return null;
        }

        /// <summary>
        /// Loops until the user picks a project symbol or cancels. A cancel or an empty selection
        /// returns null. Only the first selected object is used.
        /// </summary>
        public static psSymbol selectPsSymbol(String prompt)
        {
            ObjectId[] idArray;
            ObjectId id = ObjectId.Null;
            psSymbol ps = null;

            do
            {
                SelectionSet acSSet = selectionSetTools.Methods.ssGetSingleInsert(prompt);

                // Exit if the user cancelled out of the ssGetSingle() command
                if (acSSet == null)
                    return null;

                idArray = acSSet.GetObjectIds();

                // Return if the array is empty
                if (idArray == null)
                    return null;
            } while (!Methods.isThisAProjectSymbol(idArray[0]));

            if (!idArray[0].IsNull)
                ps = getPsSymbol(idArray[0], null);

            return ps;
        }

        /// <summary>
        /// Returns null when the selection yields no collection. Otherwise it returns an array,
        /// which may be empty, holding only entries that resolved to a block reference with a name.
        /// </summary>
        public static psSymbol[] selectPsSymbols(String prompt)
        {
            psSymbol[] ps = new psSymbol[0];

            // Get a list of the Power Systems block references using interactive selection
            ObjectIdCollection blockRefs = Selection.ssGetPsInserts(prompt);

            // Return null if the list is empty
            if (blockRefs == null)
                return null;
            else
            {
                foreach (ObjectId id in blockRefs)
                {
                    psSymbol tmpPs = getPsSymbol(id, null);

                    // Add the psSymbol object to the return array
                    if (tmpPs != null && tmpPs.id != ObjectId.Null && valid.str(tmpPs.blockName))
                    {
                        // The array grows by one per match, so building the result costs time
                        // quadratic in the number of symbols found.
                        ps = (psSymbol[])Common.Methods.ResizeArray(ps, ps.Length + 1);
                        ps[ps.Length - 1] = tmpPs;
                    }
                }
            }

            return ps;
        }

        // This method does not bring in or load the Point Databases, only the partNumbers are identified)
        public static psSymbol getPsSymbol_Lite(ObjectId id, Database acDb, Transaction acTrans)
        {
            if (!id.IsNull)
            {
                psSymbol ps = new psSymbol();

                // Get the data from the block reference attributes
                try
                {
                    // A non-block-reference entity throws on this cast. The empty catch leaves the
                    // returned psSymbol blank.
                    BlockReference br = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);

                    if (br != null)
                    {
                        if (br.AttributeCollection.Count > 0)
                        {
                            ps.blockName = br.Name;
                            ps.id = br.Id;
                            ps.rotation = br.Rotation;
                            ps.scale = br.ScaleFactors;
                            ps.position = br.Position;

                            // Get all the Power Systems attribute values
                            String[,] names = blockTools.Methods.getAllAttributeTagsAndValues(br, acDb);

                            ps.partNumber = Methods.getPartNumAttributeValue(names);
                            ps.enterpriseCode = Methods.getEnterpriseCodeAttributeValue(names);
                            ps.catalogCode = Methods.getCatalogCodeAttributeValue(names);
                            ps.quantity = Methods.getQtyAttributeValue(names);
                            ps.options = Methods.getOptionsAttributeValue(names);
                            ps.description = Methods.getDescripAttributeValue(names);
                            ps.tag1 = Methods.getTag1AttributeValue(names);
                            ps.tag2 = Methods.getTag2AttributeValue(names);
                            ps.tag3 = Methods.getTag3AttributeValue(names);
                            ps.tag4 = Methods.getTag4AttributeValue(names);
                            ps.tag5 = Methods.getTag5AttributeValue(names);
                            ps.iText1 = Methods.getIText1AttributeValue(names);
                            ps.iText2 = Methods.getIText2AttributeValue(names);
                            ps.iText3 = Methods.getIText3AttributeValue(names);
                            ps.iText4 = Methods.getIText4AttributeValue(names);
                            ps.iText5 = Methods.getIText5AttributeValue(names);
                            ps.iText6 = Methods.getIText6AttributeValue(names);
                            ps.conn1 = Methods.getConn1AttributeValue(names);
                            ps.conn2 = Methods.getConn2AttributeValue(names);
                            ps.conn3 = Methods.getConn3AttributeValue(names);
                            ps.conn4 = Methods.getConn4AttributeValue(names);

                            // Determine the psSymbolType
                            ps.isPanelBuilder = psSymbolMethods.isPanelBuilder(ps);
                            ps.isSymbol2d3d = psSymbolMethods.isSymbol2d3d(ps);
                            ps.isSymbol3d = psSymbolMethods.isSymbol3d(ps);
                            ps.isSymbol2d = psSymbolMethods.isSymbol2d(ps.isPanelBuilder, ps.isSymbol2d3d, ps.isSymbol3d);

                            // Get the 2D and 3D block names
                            if (ps.isPanelBuilder)
                            {
                                ps.symbol2d = ps.blockName.Substring(3);
                                ps.symbol3d = String.Format("{0}-3", ps.partNumber);
                            }

                            if (ps.isSymbol2d)
                                ps.symbol2d = ps.blockName;
                            else if (ps.isSymbol2d3d)
                            {
                                String[] blockNames = psSymbolMethods.get2dAnd3dBlockNames(br, acDb, acTrans);

                                if (valid.str(blockNames[0]) && valid.str(blockNames[1]))
                                    ps.symbol2d = blockNames[0];
                            }
                        }
                    }
                }
                catch { }

                return ps;
            }
            else
                return null;
        }

        /// <summary>
        /// createBlockIcon is accepted but never read. All entities are read inside one transaction
        /// that this method owns.
        /// </summary>
        public static psSymbol[] getAllPsBlockReferencesInModelSpace_Lite(bool createBlockIcon)
        {
            psSymbol[] ps = new psSymbol[0];

            // Get the current open Database instance for the drawing
            Database acCurDb = AcadApp.DocumentManager.MdiActiveDocument.Database;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Get the layout dictionary
                DBDictionary acLayDict = (DBDictionary)acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead);

                // Enumerate through the dictionary entries
                foreach (DBDictionaryEntry acDbDictEnt in acLayDict)
                {
                    // Every layout is opened, but only the model space record is scanned. Paper
                    // space block references are never returned.
                    Layout acLay = (Layout)acTrans.GetObject(acDbDictEnt.Value, OpenMode.ForRead);

                    // Ignore all layouts except the Model Space layout
                    // Use this if condition if you have many block references you need to find and don't want to go through the layouts first
                    // The returned array will only contain the Model_Space block references
                    BlockTableRecord ms = (BlockTableRecord)acTrans.GetObject(acLay.BlockTableRecordId, OpenMode.ForRead, false);

                    if (ms.Name != Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace)
                        continue;
                    else
                    {
                        // The wait cursor is restored only if the loop finishes. An exception
                        // escaping the loop leaves it set.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                        // Enumerate through the entities in the block table record
                        foreach (ObjectId acObjId in ms)
                        {
                            // Get the Power Systems symbol
                            psSymbol tmpPs = getPsSymbol_Lite(acObjId, acCurDb, acTrans);

                            // Add the psSymbol object to the return array
                            if (tmpPs != null && tmpPs.id != ObjectId.Null && valid.str(tmpPs.blockName))
                            {
                                ps = (psSymbol[])Common.Methods.ResizeArray(ps, ps.Length + 1);
                                ps[ps.Length - 1] = tmpPs;
                            }
                        }

                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                } // foreach

                acTrans.Commit();
            } // transaction

            return ps;
        }

        // Use getAllPsBlockReferencesInModelSpace with no params and let it set the createBlockIcon to true by default   
        public static psSymbol[] getAllPsBlockReferencesInModelSpace(bool createBlockIcon)
        {
            // Declare variables
            psSymbol[] ps = new psSymbol[0];
            // The progress form is only shown and updated past 100 entities, so smaller drawings
            // run without a dialog. The form is still constructed either way.
            Boolean showProgressBar = false;

            // Get a pointer to the current database
            Database acCurDb = AcadApp.DocumentManager.MdiActiveDocument.Database;

            // Start StartTransaction.
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Get the layout dictionary
                DBDictionary acLayDict = (DBDictionary)acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead);

                // Enumerate through the dictionary entries
                foreach (DBDictionaryEntry acDbDictEnt in acLayDict)
                {
                    Layout acLay = (Layout)acTrans.GetObject(acDbDictEnt.Value, OpenMode.ForRead);

                    // Ignore all layouts except the Model Space layout
                    // Use this if condition if you have many block references you need to find and don't want to go through the layouts first
                    // The returned array will only contain the Model_Space block references
                    BlockTableRecord ms = (BlockTableRecord)acTrans.GetObject(acLay.BlockTableRecordId, OpenMode.ForRead, false);

                    if (ms.Name != Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace)
                        continue;
                    else
                    {
                        // Let the user know that this subroutine may take some time if the list is large and let the user know the number of
                        // block references so that the user knows that this does not freeze AutoCAD and can continue working until the list is retrieved
                        int blockCount = blockTools.Methods.getBlockEntityCountModelSpace();

                        // Show the form that lets the user know that this process can take some time and they can do other tasks until the
                        // list is retrieved
                        progressBar progBar = new progressBar("Retrieving ProjectSymbols", blockCount);
                        progBar.StartPosition = FormStartPosition.CenterScreen;

                        // blockCount comes from a separate model space count. It sizes the bar and
                        // decides whether it is shown.
                        if (blockCount > 100)
                        {
                            // Show the form that lets the user know that this may take some time if the list is large
                            showProgressBar = true;

                            // The form is shown modeless, so AutoCAD stays usable while the scan
                            // runs.
                            Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(
                              Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, progBar, true);
                        }

                        // Enumerate through the entities in the block table record
                        foreach (ObjectId acObjId in ms)
                        {
                            // Get the Power Systems symbol
                            psSymbol tmpPs = getPsSymbol(acObjId, acCurDb, createBlockIcon);

                            // Add the psSymbol object to the return array
                            if (tmpPs != null && tmpPs.id != ObjectId.Null && valid.str(tmpPs.blockName))
                            {
                                ps = (psSymbol[])Common.Methods.ResizeArray(ps, ps.Length + 1);
                                ps[ps.Length - 1] = tmpPs;
                            }

                            // Update theprogress bar
                            if (showProgressBar)
                                progBar.Increment();
                        }

                        // Close the progress bar
                        if (showProgressBar)
                            progBar.Close();
                    }
                } // foreach

                acTrans.Commit();
            } // transaction

            return ps;
        }

        public static psSymbol[] getAllPsBlockReferencesInModelSpace()
        {
            return (getAllPsBlockReferencesInModelSpace(true));
        }

        /// <summary>
        /// Matching on partNumber is an exact, case-sensitive string comparison. A null partNumber
        /// matches symbols whose part number attribute is missing.
        /// </summary>
        public static psSymbol[] getAllSpecificPsBlockReferencesInModelSpace(String partNumber)
        {
            psSymbol[] ps = new psSymbol[0];

            // Get the current open Database instance for the drawing
            Database acCurDb = AcadApp.DocumentManager.MdiActiveDocument.Database;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Get the layout dictionary
                DBDictionary acLayDict = (DBDictionary)acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead);

                // Enumerate through the dictionary entries
                foreach (DBDictionaryEntry acDbDictEnt in acLayDict)
                {
                    Layout acLay = (Layout)acTrans.GetObject(acDbDictEnt.Value, OpenMode.ForRead);

                    // Ignore all layouts except the Model Space layout
                    // Use this if condition if you have many block references you need to find and don't want to go through the layouts first
                    // The returned array will only contain the Model_Space block references
                    BlockTableRecord ms = (BlockTableRecord)acTrans.GetObject(acLay.BlockTableRecordId, OpenMode.ForRead, false);

                    if (ms.Name != Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace)
                        continue;
                    else
                    {
                        // Enumerate through the entities in the block table record
                        foreach (ObjectId acObjId in ms)
                        {
                            // Get the Power Systems symbol
                            psSymbol tmpPs = getPsSymbol(acObjId, acCurDb);

                            // Add the psSymbol object to the return array
                            if (tmpPs != null && tmpPs.id != ObjectId.Null && valid.str(tmpPs.blockName) && tmpPs.partNumber == partNumber)
                            {
                                ps = (psSymbol[])Common.Methods.ResizeArray(ps, ps.Length + 1);
                                ps[ps.Length - 1] = tmpPs;
                            }
                        }
                    }
                } // foreach

                acTrans.Commit();
            } // transaction

            return ps;
        }

        // Determine if the .dwg file is an open Database .dwg. If so, then just select the block references that are already open.
        // If not, then open the Database .dwg and read only the model space and get a list of the block reference names. This method
        // allows the user to open and read drawings that include Power Systems block references from unopen drawings and list the block names in the file.
        // This is used in the plotFloorPlans where the user can select drawings for plotting without opening every drawing. The program uses this feature to
        // also determine if the selected file includes Power Systems block references.
        public static psSymbol[] getBlockReferenceNames(String dwgPathAndFilename)
        {
            // Declare variables
            psSymbol[] ps = null;

            // Create an instance of the .dwg file to test
            System.IO.FileInfo fInfo = new System.IO.FileInfo(dwgPathAndFilename);

            // Only list block names if the file exists
            if (fInfo.Exists)
            {
                // Create an instance of the Database
                using (Database db = new Database(false, true))
                {
                    // The file is opened with read sharing and is never added to the document
                    // manager. Symbols are read straight from the side database.
                    db.ReadDwgFile(fInfo.FullName, System.IO.FileShare.Read, true, null);

                    // Because db is not null here, the whole scan, including each getPsSymbol
                    // call, reads this file's database instead of the active drawing.
                    ps = getOneOfEachPsInModelSpace(db);
                    db.Dispose();
                }
            }

            return (ps);
        }

        public static psSymbol[] getOneOfEachPsInModelSpace()
        {
            psSymbol[] ps = getOneOfEachPsInModelSpace(null);

            return (ps);
        }

        // Return all of the Power Systems block references in the Model_Space layout, but ignore duplicates
        public static psSymbol[] getOneOfEachPsInModelSpace(Database db)
        {
            // Get the current drawing database instance
            psSymbol[] ps = new psSymbol[0];
            Database acCurDb;

            if (db == null)
                acCurDb = AcadApp.DocumentManager.MdiActiveDocument.Database;
            else
                acCurDb = db;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                DBDictionary acLayDict = (DBDictionary)acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead);

                // Declare variables
                String[] partNumbers = new String[0];
                String[] blockNames = new String[0];

                // Section that goes through only the "Model" layout in a drawing file
                foreach (DBDictionaryEntry acDbDictEnt in acLayDict)
                {
                    Layout acLay = (Layout)acTrans.GetObject(acDbDictEnt.Value, OpenMode.ForRead);

                    // Ignore all layouts except the Model Space layout
                    // Use this if condition if you have many block references you need to find and don't want to go thru the layouts first
                    BlockTableRecord ms = (BlockTableRecord)acTrans.GetObject(acLay.BlockTableRecordId, OpenMode.ForRead, false);

                    if (ms.Name != Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace)
                        continue;
                    else
                    {
                        // Enumerate through the power systems instruments in the block table record
                        foreach (ObjectId acObjId in ms)
                        {
                            // Get the block reference object
                            try
                            {
                                // Non-block-reference entities throw on this cast and are skipped
                                // by the empty catch.
                                BlockReference br = (BlockReference)acTrans.GetObject(acObjId, OpenMode.ForRead);

                                // Get the data from the block reference attributes
                                if (br != null)
                                {
                                    if (br.AttributeCollection.Count > 0)
                                    {
                                        // Get the Power Systems type
                                        psSymbol tmpPs = getPsSymbol(acObjId, acCurDb);

                                        // Blank psSymbols also have a part number, usually null,
                                        // so the first block reference with attributes but no part
                                        // number takes the null slot. Later ones like it are
                                        // dropped.
                                        if (tmpPs != null && !partNumbers.Contains(tmpPs.partNumber))
                                        {
                                            // Add the new block name to the list
                                            blockNames = (String[])Common.Methods.ResizeArray(blockNames, blockNames.Length + 1);
                                            blockNames[blockNames.Length - 1] = tmpPs.blockName;

                                            // Add the new part number to the list
                                            partNumbers = (String[])Common.Methods.ResizeArray(partNumbers, partNumbers.Length + 1);
                                            partNumbers[partNumbers.Length - 1] = tmpPs.partNumber;

                                            // Add the psSymbol object to the return array
                                            ps = (psSymbol[])Common.Methods.ResizeArray(ps, ps.Length + 1);
                                            ps[ps.Length - 1] = tmpPs;
                                        }
                                    }
                                } // if
                            }
                            catch { }
                        }
                    }
                } // foreach

                acTrans.Commit();
            } // transaction

            return ps;
        }
    }
}
