/*
 * Builds psSymbolHIW records from attributed block references. getpsSymbolHIT reads one
 * reference's name, placement and attribute values by tag. It then makes the symbol's enterprise
 * the catalog reader's active one to fetch price-line data, puts the previous enterprise back, and
 * attaches a catalog name and a preview icon. The catalog reader's active enterprise is state
 * shared across calls, and each call may change it and restore it. The two model-space scans find
 * the model-space block table record through the layout dictionary and pass every entity id
 * through getpsSymbolHIT inside their own transaction. They keep only records that came back with
 * an id and a block name, and the second scan also requires a matching part number.
 */
using System;
using System.Linq;
using blockTools;
using Common;
using psCommon;

namespace psAcCommon
{
    public class getpsSymbolHITMethods
    {
        /// <summary>
        /// Returns null only for a null id; any other id yields a record. That record stays at its
        /// default values when the id is not an attributed block reference, because every exception
        /// in the body is swallowed by the empty catch. When db is null the active document's
        /// database is used, so in that case a document must be active.
        /// </summary>
        public static psSymbolHIW getpsSymbolHIT(Autodesk.AutoCAD.DatabaseServices.ObjectId id, Autodesk.AutoCAD.DatabaseServices.Database db)
        {

            if (!id.IsNull)
			{

                Autodesk.AutoCAD.DatabaseServices.Database dbLocal;

                if (db == null)
                {
                    dbLocal = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                }
                else
                { 
                    dbLocal = db;
                }
                psSymbolHIW hitLocal = new psSymbolHIW();

                // Objects are only opened for read here. When this is called from the scans below,
                // this transaction nests inside theirs on the same database.
                using ( var tr = dbLocal.TransactionManager.StartTransaction()) //Visual Studio recommended using
                {
                    try
                    {
                        // This is a direct cast, so an entity of any other type throws
                        // InvalidCastException at this point. The empty catch absorbs it, and the
                        // caller gets a record with a null id and no block name.
                        Autodesk.AutoCAD.DatabaseServices.BlockReference blockReference = (Autodesk.AutoCAD.DatabaseServices.BlockReference)tr.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                        // A reference without attributes leaves the record empty. Only attributed
                        // references get their block name, id, rotation, scale factors and
                        // insertion point copied.
                        if (blockReference != null && blockReference.AttributeCollection.Count > 0)
                        {
                            hitLocal.blockName = blockReference.Name;
                            hitLocal.id = blockReference.Id;
                            hitLocal.rotation = blockReference.Rotation;
                            hitLocal.scale = blockReference.ScaleFactors;
                            hitLocal.position = blockReference.Position;
                            // Each attribute's tag is tested against the tag lists in Methods in a
                            // fixed order, and the first list that contains it wins, so a tag
                            // present in two lists fills only the earlier field. If two attributes
                            // match the same list, the later one overwrites the earlier. Each
                            // match copies the text, height, invisibility and width factor, and
                            // tags found in no list are ignored.
                            for (int i = 0; i < blockReference.AttributeCollection.Count; i++)
                            {
                                Autodesk.AutoCAD.DatabaseServices.AttributeReference acAttRef = (Autodesk.AutoCAD.DatabaseServices.AttributeReference)tr.GetObject(blockReference.AttributeCollection[i], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                                if (acAttRef != null)
                                {
                                    if(Methods.attDefsPartNum.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.partNumber = acAttRef.TextString;
                                        hitLocal.partNumberHeight = acAttRef.Height;
                                        hitLocal.partNumberInvisible = acAttRef.Invisible;
                                        hitLocal.partNumberWidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if (Methods.attDefsEnterpriseCode.Contains(acAttRef.Tag))
									{
										hitLocal.enterpriseCode = acAttRef.TextString;
                                        hitLocal.enterpriseCodeHeight = acAttRef.Height;
                                        hitLocal.enterpriseCodeInvisible = acAttRef.Invisible;
                                        hitLocal.enterpriseCodeWidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsCatalogCode.Contains(acAttRef.Tag))
									{
										hitLocal.catalogCode = acAttRef.TextString;
                                        hitLocal.catalogCodeHeight = acAttRef.Height;
                                        hitLocal.catalogCodeInvisible = acAttRef.Invisible;
                                        hitLocal.catalogCodeWidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsQty.Contains(acAttRef.Tag))
									{
										hitLocal.quantity = acAttRef.TextString;
                                        hitLocal.quantityHeight = acAttRef.Height;
                                        hitLocal.quantityInvisible = acAttRef.Invisible;
                                        hitLocal.quantityWidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsOptions.Contains(acAttRef.Tag))
									{
										hitLocal.options = acAttRef.TextString;
                                        hitLocal.optionsHeight = acAttRef.Height;
                                        hitLocal.optionsInvisible = acAttRef.Invisible;
                                        hitLocal.optionsWidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsDescrip.Contains(acAttRef.Tag))
									{
										hitLocal.description = acAttRef.TextString;
                                        hitLocal.descriptionHeight = acAttRef.Height;
                                        hitLocal.descriptionInvisible = acAttRef.Invisible;
                                        hitLocal.descriptionWidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsTag1.Contains(acAttRef.Tag))
									{
										hitLocal.tag1 = acAttRef.TextString;
                                        hitLocal.tag1Height = acAttRef.Height;
                                        hitLocal.tag1Invisible = acAttRef.Invisible;
                                        hitLocal.tag1WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsTag2.Contains(acAttRef.Tag))
									{
										hitLocal.tag2 = acAttRef.TextString;
                                        hitLocal.tag2Height = acAttRef.Height;
                                        hitLocal.tag2Invisible = acAttRef.Invisible;
                                        hitLocal.tag2WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsTag3.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.tag3 = acAttRef.TextString;
                                        hitLocal.tag3Height = acAttRef.Height;
                                        hitLocal.tag3Invisible = acAttRef.Invisible;
                                        hitLocal.tag3WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsTag4.Contains(acAttRef.Tag))
									{
										hitLocal.tag4 = acAttRef.TextString;
                                        hitLocal.tag4Height = acAttRef.Height;
                                        hitLocal.tag4Invisible = acAttRef.Invisible;
                                        hitLocal.tag4WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsTag5.Contains(acAttRef.Tag))
									{
										hitLocal.tag5 = acAttRef.TextString;
                                        hitLocal.tag5Height = acAttRef.Height;
                                        hitLocal.tag5Invisible = acAttRef.Invisible;
                                        hitLocal.tag5WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsIText.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.iText1 = acAttRef.TextString;
                                        hitLocal.iText1Height = acAttRef.Height;
                                        hitLocal.iText1Invisible = acAttRef.Invisible;
                                        hitLocal.iText1WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsIText2.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.iText2 = acAttRef.TextString;
                                        hitLocal.iText2Height = acAttRef.Height;
                                        hitLocal.iText2Invisible = acAttRef.Invisible;
                                        hitLocal.iText2WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsIText3.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.iText3 = acAttRef.TextString;
                                        hitLocal.iText3Height = acAttRef.Height;
                                        hitLocal.iText3Invisible = acAttRef.Invisible;
                                        hitLocal.iText3WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsIText4.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.iText4 = acAttRef.TextString;
                                        hitLocal.iText4Height = acAttRef.Height;
                                        hitLocal.iText4Invisible = acAttRef.Invisible;
                                        hitLocal.iText4WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsIText5.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.iText5 = acAttRef.TextString;
                                        hitLocal.iText5Height = acAttRef.Height;
                                        hitLocal.iText5Invisible = acAttRef.Invisible;
                                        hitLocal.iText5WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsIText6.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.iText6 = acAttRef.TextString;
                                        hitLocal.iText6Height = acAttRef.Height;
                                        hitLocal.iText6Invisible = acAttRef.Invisible;
                                        hitLocal.iText6WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsConn1.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.conn1 = acAttRef.TextString;
                                        hitLocal.conn1Height = acAttRef.Height;
                                        hitLocal.conn1Invisible = acAttRef.Invisible;
                                        hitLocal.conn1WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsConn2.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.conn2 = acAttRef.TextString;
                                        hitLocal.conn2Height = acAttRef.Height;
                                        hitLocal.conn2Invisible = acAttRef.Invisible;
                                        hitLocal.conn2WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsConn3.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.conn3 = acAttRef.TextString;
                                        hitLocal.conn3Height = acAttRef.Height;
                                        hitLocal.conn3Invisible = acAttRef.Invisible;
                                        hitLocal.conn3WidthFactor = acAttRef.WidthFactor;
                                    }
                                    else if(Methods.attDefsConn4.Contains(acAttRef.Tag))
                                    {
                                        hitLocal.conn4 = acAttRef.TextString;
                                        hitLocal.conn4Height = acAttRef.Height;
                                        hitLocal.conn4Invisible = acAttRef.Invisible;
                                        hitLocal.conn4WidthFactor = acAttRef.WidthFactor;
                                    }
                                }
                            }

                            // The active enterprise is captured before any switch, so the finally
                            // block can return the catalog reader to the enterprise that was
                            // active when this call began.
                            string origEnterpriseCode = psCommon.Methods.getPsActiveEnterpriseCode();

                            // The enterprise name is resolved only when an enterprise-code
                            // attribute was read, and the installed index only when a name came
                            // back. Without them, enterpriseCodeIndex keeps its default value.
                            if (hitLocal.enterpriseCode != null)
                            {
                                hitLocal.enterpriseName = psCommon.Methods.getPsEnterpriseName(hitLocal.enterpriseCode);
                            }
                            if (hitLocal.enterpriseName != null)
                            {
                                hitLocal.enterpriseCodeIndex = psCommon.Methods.getInstalledEnterpriseIndex(hitLocal.enterpriseName);
                            }

                            // The flag starts as true when the symbol's enterprise is already the
                            // active one. Otherwise a switch is tried only for a positive index,
                            // using the 64-bit or 32-bit catalog reader to match the process, and
                            // the flag takes that call's result. For example, an index of 3 calls
                            // SetActiveEnterprise(3), while an index of 0 or less makes no switch,
                            // so the price lookup below is skipped.
                            hitLocal.enterpriseCodeSet = hitLocal.enterpriseName == psCommon.Methods.getPsActiveEnterpriseName();
                            if (!hitLocal.enterpriseCodeSet && hitLocal.enterpriseCodeIndex > 0)
                            {
                                if (Environment.Is64BitProcess)
                                {
                                    hitLocal.enterpriseCodeSet = CatalogReader64.SetActiveEnterprise(hitLocal.enterpriseCodeIndex);
                                }
                                else
                                {
                                    hitLocal.enterpriseCodeSet = CatalogReader32.SetActiveEnterprise(hitLocal.enterpriseCodeIndex);
                                }
                            }

                            // The try/finally makes the enterprise restore run even if the
                            // price-line lookup throws. Such an exception then reaches the outer
                            // catch, which skips the catalog name and preview icon steps and
                            // returns the partly filled record.
                            try
                            {
                            // Price data is read only while the symbol's enterprise is active,
                            // because the lookup goes through whichever enterprise the catalog
                            // reader currently has set.
                            if(hitLocal.enterpriseCodeSet)
							{
								//dig out price line information from catalog reader
								string[][] pl = PriceLine.GetPL(hitLocal.partNumber, hitLocal.catalogCode, hitLocal.options);
                                // GetPL's result is read as rows: element 0 of rows 0 to 4
                                // supplies the description, list price, weight, volume and generic
                                // code. Each is copied only when it is not null, so a null entry
                                // leaves that field unchanged. Row 5 is stored whole as
                                // detailedOptions.
                                if (pl[0][0] != null)
                                {
                                    hitLocal.partDescription = pl[0][0];
                                }
                                if (pl[1][0] != null)
                                {
                                    hitLocal.listPrice = pl[1][0];
                                }
                                if (pl[2][0] != null)
                                {
                                    hitLocal.weight = pl[2][0];
                                }
                                if (pl[3][0] != null)
                                {
                                    hitLocal.volume = pl[3][0];
                                }
                                if (pl[4][0] != null)
                                {
                                    hitLocal.genericCode = pl[4][0];
                                }
                                hitLocal.detailedOptions = pl[5];
                            }
                            }
                            finally
                            {

                            //set the enterprise back
                            if (hitLocal.enterpriseName != null && origEnterpriseCode != null && hitLocal.enterpriseCode != origEnterpriseCode)
                            {
                                // This is reached only when the symbol had a known enterprise
                                // name, an original code was recorded and the two codes differ. It
                                // switches back only if the original enterprise is not already
                                // active and has a positive installed index. The result overwrites
                                // enterpriseCodeSet, so after a restore the flag reports the
                                // restore call rather than the earlier switch.
                                string origEnterpriseName = psCommon.Methods.getPsEnterpriseName(origEnterpriseCode);
                                int origIndex = psCommon.Methods.getInstalledEnterpriseIndex(origEnterpriseName);
                                if (origEnterpriseName != psCommon.Methods.getPsActiveEnterpriseName() && origIndex > 0)
                                {
                                    if (Environment.Is64BitProcess)
                                    {
                                        hitLocal.enterpriseCodeSet = CatalogReader64.SetActiveEnterprise(origIndex);
                                    }
                                    else
                                    {
                                        hitLocal.enterpriseCodeSet = CatalogReader32.SetActiveEnterprise(origIndex);
                                    }
                                }
                            }
                            }
                            // The catalog name is looked up only when both the enterprise name and
                            // code are known; otherwise catalogName keeps its default.
                            if(hitLocal.enterpriseName != null && hitLocal.enterpriseCode != null)
                            {
                                hitLocal.catalogName = psCommon.Methods.getEnterpriseCatalogName(hitLocal.enterpriseName, hitLocal.catalogCode, false);
                            }


                            // The block definition is looked up by the reference's name in the
                            // same database. A null id from that lookup skips the preview icon
                            // step entirely.
                            Autodesk.AutoCAD.DatabaseServices.ObjectId record = blockTools.Methods.getBlockTableRecordId(blockReference.Name, dbLocal);
                            if (record != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                            {
                                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(record, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                                if (btr != null)
                                {
                                    // If the definition has no preview icon, the block icon
                                    // command is run for that block name and the icon is read once
                                    // more. If it is still missing after that, previewIcon stays
                                    // null.
                                    hitLocal.previewIcon = Methods.getPreviewIcon(btr);
                                    if (hitLocal.previewIcon == null)
                                    {
                                        aCommon.Methods.runBlockIconCommand(blockReference.Name); //connect to Acad and hope there's a proper Icon registered for this type of symbol
                                        hitLocal.previewIcon = Methods.getPreviewIcon(btr);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                }
                // The record is returned even after a swallowed exception, so callers must check
                // id and blockName, as the scans below do.
                return hitLocal;
            }
			else { return null; }
        }

        /// <summary>
        /// Collects a record for every attributed block reference in model space of the active
        /// drawing. The whole layout dictionary is walked, but every layout whose block table
        /// record is not named *Model_Space is skipped. As a result, only model space is
        /// enumerated, and references on paper-space layouts are never returned.
        /// </summary>
        public static psSymbolHITCollection getAllPsBlockReferencesInModelSpaceCollection()
        {
            psSymbolHITCollection collection = new psSymbolHITCollection();

            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            using ( var tr = db.TransactionManager.StartTransaction()) //Visual Studio recommended using
            {
                Autodesk.AutoCAD.DatabaseServices.DBDictionary layoutDictionary = (Autodesk.AutoCAD.DatabaseServices.DBDictionary)tr.GetObject(db.LayoutDictionaryId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                using (Autodesk.AutoCAD.DatabaseServices.DbDictionaryEnumerator layoutEnumerator = layoutDictionary.GetEnumerator() )
                {
                    while (layoutEnumerator.MoveNext())
                    {
                        Autodesk.AutoCAD.DatabaseServices.DBDictionaryEntry lde = layoutEnumerator.Current;
                        Autodesk.AutoCAD.DatabaseServices.Layout l = (Autodesk.AutoCAD.DatabaseServices.Layout)tr.GetObject(lde.Value, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                        // The false argument means an erased block table record is not opened.
                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(l.BlockTableRecordId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead, false);
                        if (btr.Name != "*Model_Space")
                        {
                            continue;
                        }

                        using (Autodesk.AutoCAD.DatabaseServices.BlockTableRecordEnumerator blockEnumerator =  btr.GetEnumerator())
                        {
                            while ( blockEnumerator.MoveNext())
                            {
                                Autodesk.AutoCAD.DatabaseServices.ObjectId id = blockEnumerator.Current;

                                // Every entity id in model space, whatever its type, goes through
                                // getpsSymbolHIT with this database, and its transaction nests
                                // inside this one. Entities that are not attributed block
                                // references come back as empty records and are dropped by the
                                // check below.
                                psSymbolHIW hit = getpsSymbolHIT(id, db);

                                // A record is kept only when it has a real id and a block name
                                // that passes Common.valid.str. A null id appears when
                                // getpsSymbolHIT hit an exception before reading the reference or
                                // found no attributes.
                                if (hit != null && hit.id != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null  && Common.valid.str(hit.blockName) )
                                {
                                    collection.Add(hit);
                                }
                            }
                        }
                    }
                }
                // Committing closes the transaction normally; this method itself only reads
                // objects.
                tr.Commit();
            }
            return collection;
        }
        /// <summary>
        /// Runs the same model-space scan as the method above, adding a filter that keeps only
        /// symbols whose part-number attribute equals partNumber.
        /// </summary>
        public static psSymbolHITCollection getAllSpecificPsBlockReferencesInModelSpaceCollection(string partNumber)
        {
            psSymbolHITCollection collection = new psSymbolHITCollection();

            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            using (var tr = db.TransactionManager.StartTransaction()) //Visual Studio recommended using
            {
                Autodesk.AutoCAD.DatabaseServices.DBDictionary layoutDictionary = (Autodesk.AutoCAD.DatabaseServices.DBDictionary)tr.GetObject(db.LayoutDictionaryId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                using (Autodesk.AutoCAD.DatabaseServices.DbDictionaryEnumerator layoutEnumerator = layoutDictionary.GetEnumerator())
                {
                    while (layoutEnumerator.MoveNext())
                    {
                        Autodesk.AutoCAD.DatabaseServices.DBDictionaryEntry lde = layoutEnumerator.Current;
                        Autodesk.AutoCAD.DatabaseServices.Layout l = (Autodesk.AutoCAD.DatabaseServices.Layout)tr.GetObject(lde.Value, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(l.BlockTableRecordId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead, false);
                        if (btr.Name != "*Model_Space")
                        {
                            continue;
                        }

                        using (Autodesk.AutoCAD.DatabaseServices.BlockTableRecordEnumerator blockEnumerator = btr.GetEnumerator())
                        {
                            while (blockEnumerator.MoveNext())
                            {
                                Autodesk.AutoCAD.DatabaseServices.ObjectId id = blockEnumerator.Current;

                                psSymbolHIW hit = getpsSymbolHIT(id, db);

                                // Part numbers are compared with string ==, which is ordinal and
                                // case-sensitive. A null partNumber argument matches records whose
                                // part-number attribute was never read.
                                if (hit != null && hit.id != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null && Common.valid.str(hit.blockName) && hit.partNumber == partNumber)
                                {

                                    collection.Add(hit);
                                }
                            }
                        }
                    }
                }
                tr.Commit();
            }
            return collection;
        }

    }
}
