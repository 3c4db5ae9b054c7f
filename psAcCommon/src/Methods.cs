using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Drawing;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Microsoft.Win32;
using aCommon;

namespace psAcCommon
{
    /// <summary>
    /// Static fields initialize in textual order when the class is first touched, so every attDefs
    /// array below is read from the att.ini file then, once. If the file is missing, the first
    /// access to any member of this class ends the host process.
    /// </summary>
    public class Methods
    {
        private static System.Action<string> messageWriter;
        public static string softwareName = "psDevComments";
        /// <summary>
        /// The registry key path under HKCU/HKLM is built from the company name and softwareName.
        /// </summary>
        public static string regFolder = "Software\\" + psCommon.Methods.companyName + "\\" + softwareName;
        /// <summary>
        /// The debug flag is read once when the class loads. Registry changes made later are not
        /// seen until the add-in reloads.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        public static string sProjectSymbolsTypicalsPath = psCommon.Methods.psTypicalsPath;
        public static string sProjectSymbolsZipCopyFilesPath = psCommon.Methods.psZipCopyFilesPath;
        public static string sProjectSymbolsZipFilesPath = psCommon.Methods.syneTraPath;

        //array of attribute Tags read from ProjectSymbols att.ini file
        public static string[] attDefsPartNum = getAttIniAttributes("PartNum");
        /// <summary>
        /// Each attDefs array holds the tag names that count as one logical field, so a block can
        /// use any of several tag spellings and still be matched.
        /// </summary>
        public static string[] attDefsEnterpriseCode = getAttIniAttributes("Enterprise Code");
        public static string[] attDefsCatalogCode = getAttIniAttributes("Mfg");
        public static string[] attDefsQty = getAttIniAttributes("Qty");
        public static string[] attDefsOptions = getAttIniAttributes("Options");
        public static string[] attDefsTag1 = getAttIniAttributes("Tag1");
        public static string[] attDefsTag2 = getAttIniAttributes("Tag2");
        public static string[] attDefsTag3 = getAttIniAttributes("Tag3");
        public static string[] attDefsTag4 = getAttIniAttributes("Tag4");
        public static string[] attDefsTag5 = getAttIniAttributes("Tag5");
        public static string[] attDefsDescrip = getAttIniAttributes("Descrip");
        public static string[] attDefsIText = getAttIniAttributes("IText");
        public static string[] attDefsIText2 = getAttIniAttributes("IText2");
        public static string[] attDefsIText3 = getAttIniAttributes("IText3");
        public static string[] attDefsIText4 = getAttIniAttributes("IText4");
        public static string[] attDefsIText5 = getAttIniAttributes("IText5");
        public static string[] attDefsIText6 = getAttIniAttributes("IText6");
        public static string[] attDefsConn1 = getAttIniAttributes("Conn1");
        public static string[] attDefsConn2 = getAttIniAttributes("Conn2");
        public static string[] attDefsConn3 = getAttIniAttributes("Conn3");
        public static string[] attDefsConn4 = getAttIniAttributes("Conn4");

        /*
         * Command and file system related methods
         */
        public static DirectoryInfo existPsTypicalsFolder()
        {
            return new DirectoryInfo(sProjectSymbolsTypicalsPath);
        }
        public static DirectoryInfo existSyneTraFolder()
        {
            return new DirectoryInfo(sProjectSymbolsZipFilesPath);
        }
        public static DirectoryInfo existPsZipCopyFilesFolder()
        {
            return new DirectoryInfo(sProjectSymbolsZipCopyFilesPath);
        }
        /// <summary>
        /// Delete all files and subfolders in the ProjectSymbols zip copy files folder.
        /// </summary>
        /// <returns>
        /// true if directory exists and has no file in it
        /// </returns>
        public static bool deleteAllInPsZipCopyFilesFolder()
        {
            // Succeeds only if the folder still exists afterwards and holds no files at its top
            // level.
            Common.Directories.deleteDirectoryFilesAndSubfolders(sProjectSymbolsZipCopyFilesPath);
            DirectoryInfo newDi = existPsZipCopyFilesFolder();
            if (newDi.Exists && newDi.GetFiles().Count() == 0)
                return true;
            return false;
        }
        public static bool deleteAllInSyneTraFolder()
        {
            // Removes top-level files only; subfolders and their contents stay. Directory.GetFiles
            // throws if the folder does not exist.
            Array.ForEach(Directory.GetFiles(sProjectSymbolsZipFilesPath), delegate(string path) { File.Delete(path); });
            DirectoryInfo newDi = existSyneTraFolder();
            // The result checks top-level files only, so leftover subfolders still give true.
            if (newDi.Exists && newDi.GetFiles().Count() == 0)
                return true;
            return false;
        }
        public static string[] getAllCatalogCodeValues(psSymbol[] pss)
        {
            string[] catalogCodes = new string[] { };

            // Keeps the first-seen order and skips null or empty codes. Example: codes "A", "",
            // "B", "A" give { "A", "B" }. The array grows by one per new value.
            for (int i = 0; i < pss.Count(); i++)
            {
                psSymbol ps = pss[i];
                if (!catalogCodes.Contains(ps.catalogCode))
                {
                    if (!string.IsNullOrEmpty(ps.catalogCode))
                    {
                        catalogCodes = (string[])Common.Methods.ResizeArray(catalogCodes, catalogCodes.Length + 1);
                        catalogCodes[catalogCodes.Length - 1] = ps.catalogCode;
                    }
                }
            }

            return catalogCodes;
        }
        /// <summary>
        /// Command to return all possible values for a specific tag.
        /// Create an empty string[] tags.
        /// Read entire ps table of values and iterate through the rows.
        /// Check if the current row value we are looking at is already in string[] tags.
        /// Check if the specific tag in the ps is not an empty value.
        /// Add it to the tags array.
        /// </summary>
        /// <param name="pss"></param>
        /// <param name="tagNumber"></param>
        /// <returns></returns>
        public static string[] getAllTagNumberValues(psSymbol[] pss, int tagNumber)
        {
            string[] tags = new string[] { };

            for (int i = 0; i < pss.Count(); i++)
            {
                string tag = null;
                psSymbol ps = pss[i];

                // Any tagNumber other than 1-4, including 0 or 6, reads tag5.
                switch (tagNumber)
                {
                    case 1:
                        tag = ps.tag1;
                        break;
                    case 2:
                        tag = ps.tag2;
                        break;
                    case 3:
                        tag = ps.tag3;
                        break;
                    case 4:
                        tag = ps.tag4;
                        break;
                    default:
                        tag = ps.tag5;
                        break;
                }

                // Null or empty tags are never added, and duplicates are dropped with an exact,
                // case-sensitive compare.
                if (!string.IsNullOrEmpty(tag) && !tags.Contains(tag))
                {
                    tags = (string[])Common.Methods.ResizeArray(tags, tags.Length + 1);
                    tags[tags.Length - 1] = tag;
                }
            }

            return tags;
        }
        /// <summary>
        /// Obtain a string of psAttributes from ProjectSymbols att.ini file.
        /// </summary>
        /// <param name="attGroup">ProjectSymbols Attribute name section on att.ini file.</param>
        /// <returns></returns>
        public static string[] getAttIniAttributes(string attGroup)
        {
            string attIniFilePath = null;
            // Picks the att.ini file by the AutoCAD major version. For 19 and 20 the workspace
            // check selects the OEM variant. For any other version attIniFilePath stays null when
            // it reaches FileInfo.
            int acadVer = aCommon.Methods.acadVersion();

            if (acadVer == 17)
                attIniFilePath = psCommon.Methods.psAttR17PathFilename;
            else if (acadVer == 18)
                attIniFilePath = psCommon.Methods.psAttR18PathFilename;
            else if (acadVer == 19)
            {
                if (aCommon.Methods.isWorkSpace())
                    attIniFilePath = psCommon.Methods.psAttR19OEMPathFilename;
                else
                    attIniFilePath = psCommon.Methods.psAttR19PathFilename;
            }
            else if (acadVer == 20)
            {
                if (aCommon.Methods.isWorkSpace())
                    attIniFilePath = psCommon.Methods.psAttR20OEMPathFilename;
                else
                    attIniFilePath = psCommon.Methods.psAttR20PathFilename;
            }

            FileInfo f = new FileInfo(attIniFilePath);
            if (f.Exists)
                return psCommon.Methods.getAttIniAttributes(true, attIniFilePath, attGroup);
            else
            {
                // The message promises termination, and Environment.Exit(0) below ends the whole
                // process, not just this command.
                MessageBox.Show("Cannot find att.ini file at this path: " + "\r\n" + attIniFilePath + "\r\r\n" + " ProjectSymbols will be terminated.", "File does not exists", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Environment.Exit(0);
                psCommon.Methods.FileDoesNotExistMsg("att.ini", attIniFilePath);
                return null;
            }
        }
        public static Bitmap getPreviewIcon(BlockTableRecord btr)
        {
            Bitmap btrIcon = null;

            // Returns null when btr is null or the block has no preview icon.
            if (btr != null && btr.HasPreviewIcon)
                btrIcon = btr.PreviewIcon;

            return btrIcon;
        }
        public static string getPsReleasePath()
        {
            // Returns the install folder with a trailing backslash, or null for any version other
            // than 17-20.
            string acadVersion = aCommon.Methods.acadVersionStr();

            //2007/2008/2009
            if (acadVersion == "17")
                return string.Format("{0}\\", psCommon.Methods.getPsProgramFiles2007());
            //2010/2011/2012
            else if (acadVersion == "18")
                return string.Format("{0}\\", psCommon.Methods.getPsProgramFiles2010());
            //2013
            else if (acadVersion == "19")
            {
                if (aCommon.Methods.isWorkSpace())
                    return string.Format("{0}\\", psCommon.Methods.getPsProgramFilesOEM2013());
                else
                    return string.Format("{0}\\", psCommon.Methods.getPsProgramFiles2013());
            }
            //2014/2015
            else if (acadVersion == "20")
            {
                if (aCommon.Methods.isWorkSpace())
                    return string.Format("{0}\\", psCommon.Methods.getPsProgramFilesOEM2015());
                else
                    return string.Format("{0}\\", psCommon.Methods.getPsProgramFiles2015());
            }
            else
                return null;
        }
        /// <summary>
        /// Get the first User Text Attribute from a selected BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of ProjectSymbols User Text.</returns>
        public static AttributeReference getUserTextAttribute1(Transaction acTrans, BlockReference br)
        {
            foreach (ObjectId id in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);

                // An exact, case-sensitive tag match. The first attribute tagged PSUT1 is
                // returned, or null when there is none.
                if (ar.Tag == "PSUT1")
                    return ar;
            }
            return null;
        }
        /// <summary>
        /// Get the second User Text Attribute from a selected BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of ProjectSymbols User Text.</returns>
        public static AttributeReference getUserTextAttribute2(Transaction acTrans, BlockReference br)
        {
            foreach (ObjectId id in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);

                // Same lookup as getUserTextAttribute1, for tag PSUT2.
                if (ar.Tag == "PSUT2")
                    return ar;
            }
            return null;
        }
        /// <summary>
        /// Get the third User Text Attribute from a selected BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of ProjectSymbols User Text.</returns>
        public static AttributeReference getUserTextAttribute3(Transaction acTrans, BlockReference br)
        {
            foreach (ObjectId id in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);

                // Same lookup as getUserTextAttribute1, for tag PSUT3.
                if (ar.Tag == "PSUT3")
                    return ar;
            }
            return null;
        }
        /// <summary>
        /// Get the Part Number Attribute from a selected BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of ProjectSymbols Part Number.</returns>
        public static AttributeReference getPartNumAttribute(Transaction acTrans, BlockReference br)
        {
            return getAttributeReference(acTrans, br, attDefsPartNum);
        }
        /// <summary>
        /// Get the Catalog Code Attribute from a selected BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of ProjectSymbols Catalog Code.</returns>
        public static AttributeReference getCatalogCodeAttribute(Transaction acTrans, BlockReference br)
        {
            return getAttributeReference(acTrans, br, attDefsCatalogCode);
        }
        /// <summary>
        /// Get the Enterprise Code Attribute from a selected BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of ProjectSymbols Enterprise Code.</returns>
        public static AttributeReference getEnterpriseCodeAttribute(Transaction acTrans, BlockReference br)
        {
            return getAttributeReference(acTrans, br, attDefsEnterpriseCode);
        }
        /// <summary>
        /// Get the Option Attribute from a selected BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of ProjectSymbols Options.</returns>
        public static AttributeReference getOptionsAttribute(Transaction acTrans, BlockReference br)
        {
            return getAttributeReference(acTrans, br, attDefsOptions);
        }
        /// <summary>
        /// Get Tag1 Attribute from a selected BlockReference
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of Project Symbols Tag1.</returns>
        public static AttributeReference getTag1Attribute(Transaction acTrans, BlockReference br)
        {
            return getAttributeReference(acTrans, br, attDefsTag1);
        }
        /// <summary>
        /// Get Tag2 Attribute from a selected BlockReference
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of Project Symbols Tag2.</returns>
        public static AttributeReference getTag2Attribute(Transaction acTrans, BlockReference br)
        {
            return getAttributeReference(acTrans, br, attDefsTag2);
        }
        /// <summary>
        /// Get Tag3 Attribute from a selected BlockReference
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of Project Symbols Tag3.</returns>
        public static AttributeReference getTag3Attribute(Transaction acTrans, BlockReference br)
        {
            return getAttributeReference(acTrans, br, attDefsTag3);
        }
        /// <summary>
        /// Get Tag4 Attribute from a selected BlockReference
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of Project Symbols Tag4.</returns>
        public static AttributeReference getTag4Attribute(Transaction acTrans, BlockReference br)
        {
            return getAttributeReference(acTrans, br, attDefsTag4);
        }
        /// <summary>
        /// Get Tag5 Attribute from a selected BlockReference
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns>AttributeReference of Project Symbols Tag5.</returns>
        public static AttributeReference getTag5Attribute(Transaction acTrans, BlockReference br)
        {
            return getAttributeReference(acTrans, br, attDefsTag5);
        }
        /// <summary>
        /// Get Attribute from specific AttributeReference collection.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="attTags">String Collection of acceptable attributes.</param>
        /// <returns>AttributeReference of found attribute.</returns>
        public static AttributeReference getAttributeReference(Transaction acTrans, BlockReference br, string[] attTags)
        {
            // Returns the first attribute, in collection order, whose tag exactly matches any name
            // in attTags. It is opened ForRead, so writers must upgrade it.
            foreach (ObjectId id in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);

                if (attTags.Contains(ar.Tag))
                    return ar;
            }
            return null;
        }
        /// <summary>
        /// Get all attribute values from block.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="btr"></param>
        /// <returns>String collection that contains atrribute tags and values associated to it.</returns>
        public static string[] getAllPsAttributeValues(Transaction acTrans, BlockTableRecord btr)
        {
            // There are 18 fixed slots. Index map: 0 enterprise code, 1 part number, 4 catalog
            // code, 5 options, 6-11 IText1-6, 12 qty, 13 descrip, 14-17 Conn1-4. Slots 2 and 3 are
            // never written here and stay null. Callers index by these positions, so keep them
            // stable.
            string[] attValues = new string[18];

            // The block record is only enumerated when it has attribute definitions.
            if (btr.HasAttributeDefinitions) //super crucial logic. do not remove.
            {
                foreach (ObjectId id in btr)
                {
                    // Non-attribute entities in the block record come back null from the 'as' cast
                    // and are skipped.
                    AttributeDefinition ad = acTrans.GetObject(id, OpenMode.ForRead) as AttributeDefinition;
                    if (ad != null)
                    {
                        // This reads definition defaults, not values on a placed reference. The
                        // else-if order decides the slot when a tag appears in more than one
                        // group; catalog code is checked first.
                        if (attDefsCatalogCode.Contains(ad.Tag))
                            attValues[4] = ad.TextString;
                        else if (attDefsPartNum.Contains(ad.Tag))
                            attValues[1] = ad.TextString;
                        else if (attDefsEnterpriseCode.Contains(ad.Tag))
                            attValues[0] = ad.TextString;
                        else if (attDefsOptions.Contains(ad.Tag))
                            attValues[5] = ad.TextString;
                        else if (attDefsIText.Contains(ad.Tag))
                            attValues[6] = ad.TextString;
                        else if (attDefsIText2.Contains(ad.Tag))
                            attValues[7] = ad.TextString;
                        else if (attDefsIText3.Contains(ad.Tag))
                            attValues[8] = ad.TextString;
                        else if (attDefsIText4.Contains(ad.Tag))
                            attValues[9] = ad.TextString;
                        else if (attDefsIText5.Contains(ad.Tag))
                            attValues[10] = ad.TextString;
                        else if (attDefsIText6.Contains(ad.Tag))
                            attValues[11] = ad.TextString;
                        else if (attDefsQty.Contains(ad.Tag))
                            attValues[12] = ad.TextString;
                        else if (attDefsDescrip.Contains(ad.Tag))
                            attValues[13] = ad.TextString;
                        else if (attDefsConn1.Contains(ad.Tag))
                            attValues[14] = ad.TextString;
                        else if (attDefsConn2.Contains(ad.Tag))
                            attValues[15] = ad.TextString;
                        else if (attDefsConn3.Contains(ad.Tag))
                            attValues[16] = ad.TextString;
                        else if (attDefsConn4.Contains(ad.Tag))
                            attValues[17] = ad.TextString;
                    }
                }
            }
            return attValues;
        }
        /// <summary>
        /// Get Part Number Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getPartNumAttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsPartNum);
        }
        /// <summary>
        /// Get Catalog Code Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getCatalogCodeAttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsCatalogCode);
        }
        /// <summary>
        /// Get Enterprise Code Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getEnterpriseCodeAttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsEnterpriseCode);
        }
        /// <summary>
        /// Get Quantity Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getQtyAttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsQty);
        }
        /// <summary>
        /// Get Option Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getOptionsAttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsOptions);
        }
        /// <summary>
        /// Get Description Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getDescripAttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsDescrip);
        }
        /// <summary>
        /// Get Tag1 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getTag1AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsTag1);
        }
        /// <summary>
        /// Get Tag2 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getTag2AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsTag2);
        }
        /// <summary>
        /// Get Tag3 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getTag3AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsTag3);
        }
        /// <summary>
        /// Get Tag4 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getTag4AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsTag4);
        }
        /// <summary>
        /// Get Tag5 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getTag5AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsTag5);
        }
        /// <summary>
        /// Get IText Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getIText1AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText);
        }
        /// <summary>
        /// Get IText2 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getIText2AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText2);
        }
        /// <summary>
        /// Get IText3 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getIText3AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText3);
        }
        /// <summary>
        /// Get IText4 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getIText4AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText4);
        }
        /// <summary>
        /// Get IText5 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getIText5AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText5);
        }
        /// <summary>
        /// Get IText6 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getIText6AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsIText6);
        }
        /// <summary>
        /// Get Conn1 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getConn1AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsConn1);
        }
        /// <summary>
        /// Get Conn2 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getConn2AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsConn2);
        }
        /// <summary>
        /// Get Conn3 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getConn3AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsConn3);
        }
        /// <summary>
        /// Get Conn4 Attribute value from string collection of block tag and values.
        /// </summary>
        /// <param name="tagsValues">String collection of block tag and values.</param>
        /// <returns>String collection of block tag and values.</returns>
        public static string getConn4AttributeValue(string[,] tagsValues)
        {
            return getAttributeValue(tagsValues, attDefsConn4);
        }
        /// <summary>
        /// Get Attribute value from string collection where block tag and values.
        /// </summary>
        /// <param name="tagsValues"></param>
        /// <param name="attDefsTag"></param>
        /// <returns></returns>
        public static string getAttributeValue(string[,] tagsValues, string[] attDefsTag)
        {
            ////iterate through the tagsValues string collection of all tags associated to a ProjectSymbol
            for (int i = 0; i < tagsValues.GetLength(0); i++)
            {
                // Column 0 holds the tag and column 1 its value. The first row whose tag matches
                // any name in attDefsTag wins, so the row order of tagsValues decides duplicates.
                string tag = tagsValues[i, 0]; //current tag value

                //go agains the attDef string collection
                for (int j = 0; j < attDefsTag.Length; j++)
                {
                    // The comparison ignores case, unlike the Contains lookups elsewhere in this
                    // class, which need the exact case.
                    if (string.Compare(attDefsTag[j], tag, true) == 0) //loose comparison
                        return tagsValues[i, 1];
                }
            }
            return null;
        }
        public static string getAttributeValue(string tag, psSymbol ps)
        {
            // The exact-case Contains checks run in this order. If a tag is listed under two
            // groups in att.ini, the earlier branch decides which psSymbol field is returned. An
            // unknown tag gives null.
            if (attDefsPartNum.Contains(tag))
                return ps.partNumber;
            else if (attDefsEnterpriseCode.Contains(tag))
                return ps.enterpriseCode;
            else if (attDefsCatalogCode.Contains(tag))
                return ps.catalogCode;
            else if (attDefsQty.Contains(tag))
                return ps.quantity;
            else if (attDefsOptions.Contains(tag))
                return ps.options;
            else if (attDefsTag1.Contains(tag))
                return ps.tag1;
            else if (attDefsTag2.Contains(tag))
                return ps.tag2;
            else if (attDefsTag3.Contains(tag))
                return ps.tag3;
            else if (attDefsTag4.Contains(tag))
                return ps.tag4;
            else if (attDefsTag5.Contains(tag))
                return ps.tag5;
            else if (attDefsDescrip.Contains(tag))
                return ps.description;
            else if (attDefsIText.Contains(tag))
                return ps.iText1;
            else if (attDefsIText2.Contains(tag))
                return ps.iText2;
            else if (attDefsIText3.Contains(tag))
                return ps.iText3;
            else if (attDefsIText4.Contains(tag))
                return ps.iText4;
            else if (attDefsIText5.Contains(tag))
                return ps.iText5;
            else if (attDefsIText6.Contains(tag))
                return ps.iText6;
            else if (attDefsConn1.Contains(tag))
                return ps.conn1;
            else if (attDefsConn2.Contains(tag))
                return ps.conn2;
            else if (attDefsConn3.Contains(tag))
                return ps.conn3;
            else if (attDefsConn4.Contains(tag))
                return ps.conn4;
            else
                return null;
        }
        /// <summary>
        /// Determine if block reference contains Project Symbols User Text.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <returns></returns>
        public static bool hasUserTextAttribute(Transaction acTrans, BlockReference br)
        {
            foreach (ObjectId id in br.AttributeCollection)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);

                // Only PSUT1 is checked; a block carrying just PSUT2 or PSUT3 reports false.
                if (ar.Tag == "PSUT1")
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Determine if object/ObjectId is a ProjectSymbol
        /// </summary>
        /// <param name="id">ObjectId of modelspace, selected entity, or selected block reference.</param>
        /// <returns>True if ObjectId is confirmed to be one ProjectSymbols.</returns>
        public static bool isThisAProjectSymbol(ObjectId id)
        {
            return isThisAProjectSymbol(null, id);
        }
        /// <summary>
        /// Determine if object/ObjectId is a ProjectSymbol
        /// </summary>
        /// <param name="db">If working with alien database. Usually use null to stay against current database AutoCAD document model space. In this case, stay with null.</param>
        /// <param name="id">ObjectId of modelspace, selected entity, or selected block reference.</param>
        /// <returns>True if ObjectId is confirmed to be one ProjectSymbols.</returns>
        public static bool isThisAProjectSymbol(Database db, ObjectId id)
        {
            Database tDB = null;
            // A null db means the active document's database. With no active document this
            // property chain has no database to return.
            if (db == null)
                tDB = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            else
                tDB = db;

            bool result = false;

            using (Transaction acTrans = tDB.TransactionManager.StartTransaction())
            {
                // An 'as' cast, so an id that is not a BlockReference gives null and fails the
                // null check.
                BlockReference br = acTrans.GetObject(id, OpenMode.ForRead) as BlockReference;

                //if it is a block with attributes
                if (br != null && br.AttributeCollection.Count > 0)
                {
                    for (int i = 0; i < br.AttributeCollection.Count; i++)
                    {
                        AttributeReference ar = (AttributeReference)acTrans.GetObject(br.AttributeCollection[i], OpenMode.ForRead);

                        if (ar != null)
                        {
                            //if it contains project symbols part number
                            if (attDefsPartNum.Contains(ar.Tag))
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                }
                // Committed although nothing was changed. Disposing without Commit would abort the
                // transaction instead.
                acTrans.Commit();
            }

            return result;
        }
        /// <summary>
        /// Create Project Symbols zip copy files folder and confirm it exists.
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo makePsZipCopyFilesFolder()
        {
            DirectoryInfo tDi = existPsZipCopyFilesFolder();
            // DirectoryInfo caches Exists when it is created, so a fresh instance is taken after
            // creating the folder to see the real state.
            if (!tDi.Exists)
                Directory.CreateDirectory(string.Format("{0}\\", sProjectSymbolsZipCopyFilesPath, "\\"));
            tDi = existPsZipCopyFilesFolder();
            if (tDi.Exists)
                return tDi;
            // A null result means the folder could not be confirmed after the create attempt.
            return null;
        }
        public static DirectoryInfo makeSyneTraFolder()
        {
            DirectoryInfo tDi = existSyneTraFolder();
            if (!tDi.Exists)
                Directory.CreateDirectory(string.Format("{0}\\", sProjectSymbolsZipFilesPath, "\\"));
            tDi = existSyneTraFolder();
            if (tDi.Exists)
                return tDi;
            return null;
        }
        /// <summary>
        /// Create Project Symbols typicals folder and confirm it exists.
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo makeTypicalsFolder()
        {
            DirectoryInfo tDi = existPsTypicalsFolder();
            if (!tDi.Exists)
            {
                // The progress messages are written only when the registry debug flag was set when
                // the class loaded.
                if (dev)
                    aCommon.Methods.pln(string.Format("{0} does not exist and is being created.", tDi.FullName));
                Directory.CreateDirectory(string.Format("{0}\\", sProjectSymbolsTypicalsPath, "\\"));
            }
            tDi = existPsTypicalsFolder();
            if (tDi.Exists)
            {
                if (dev)
                    aCommon.Methods.pln(string.Format("{0} does exist.", tDi.FullName));
                return tDi;
            }
            return null;
        }
        public static string makeUniqueSymbol3d(string symbol3d)
        {
            // Example: "VALVE" gives "VALVE-3". Input rejected by Common.valid.str gives null.
            if (Common.valid.str(symbol3d))
                return string.Format("{0}-3", symbol3d);
            return null;
        }
        public static void noPsExitMessageBox(string title)
        {
            MessageBox.Show("There are no ProjectSymbols in this drawing and because of that this command is closing.", title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        public static void setAttributeValues(Transaction acTrans, BlockReference br, psSymbol ps)
        {
            // Writes catalog code, enterprise code, part number, options, tags and ITexts.
            // Quantity, description and the Conn values are not written by this overload.
            setCatalogCodeAttributeValues(acTrans, br, ps.catalogCode);
            setEnterpriseCodeAttributeValues(acTrans, br, ps.enterpriseCode);
            setPartNumberAttributeValues(acTrans, br, ps.partNumber);
            setOptionAttributeValues(acTrans, br, ps.options);

            // The order must be tag1..tag5 to match the index positions setTagAttributeValues
            // expects.
            string[] tags = new string[] { ps.tag1, ps.tag2, ps.tag3, ps.tag4, ps.tag5 };
            setTagAttributeValues(acTrans, br, tags);

            // The order must be iText1..iText6 to match the index positions
            // setITextAttributeValues expects.
            string[] iTexts = new string[] { ps.iText1, ps.iText2, ps.iText3, ps.iText4, ps.iText5, ps.iText6 };
            setITextAttributeValues(acTrans, br, iTexts);
        }
        /// <summary>
        /// Set attribute values in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="attDefs">Attribute Definition Collection that is section specific.</param>
        /// <param name="newValue">New value to be applied.</param>
        public static void setAttributeValues(Transaction acTrans, BlockReference br, string[] attDefs, string newValue)
        {
            if (br != null)
            {
                AttributeCollection acAttCol = br.AttributeCollection;
                foreach (ObjectId id in acAttCol)
                {
                    AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);
                    if (ar != null && attDefs.Contains(ar.Tag))
                    {
                        // The attribute was opened ForRead, so it must be upgraded to write before
                        // TextString can be set, inside the caller's transaction.
                        ar.UpgradeOpen();
                        // newValue is written as given, including null or empty. This differs from
                        // the IText and Tag setters that take only a values array.
                        ar.TextString = newValue;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Set Catalog Code Attribute value in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="newValue"></param>
        public static void setCatalogCodeAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        {
            string[] tags = attDefsCatalogCode;
            setAttributeValues(acTrans, br, tags, newValue);
        }
        /// <summary>
        /// Set Conn1-4 Attribute values in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="newConnValues"></param>
        public static void setConnAttributeValues(Transaction acTrans, BlockReference br, string[] newConnValues)
        {
            // newConnValues must have at least 4 entries: index 0-3 map to Conn1-Conn4. Every
            // matching attribute is written, not just the first. Null or empty values are written
            // too.
            AttributeCollection acAttCol = br.AttributeCollection;
            foreach (ObjectId id in acAttCol)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);
                if (ar != null)
                {
                    // Writing is skipped when the text already equals the new value, so unchanged
                    // attributes are never upgraded for write.
                    if (attDefsConn1.Contains(ar.Tag) && ar.TextString != newConnValues[0])
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newConnValues[0];
                    }
                    else if (attDefsConn2.Contains(ar.Tag) && ar.TextString != newConnValues[1])
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newConnValues[1];
                    }
                    else if (attDefsConn3.Contains(ar.Tag) && ar.TextString != newConnValues[2])
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newConnValues[2];
                    }
                    else if (attDefsConn4.Contains(ar.Tag) && ar.TextString != newConnValues[3])
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newConnValues[3];
                    }
                }
            }
        }
        /// <summary>
        /// Set Description Attribute value in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="newValue"></param>
        public static void setDescriptionAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        {
            string[] tags = attDefsDescrip;
            setAttributeValues(acTrans, br, tags, newValue);
        }
        /// <summary>
        /// Set Enterprise Code Attribute value in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="newValue"></param>
        public static void setEnterpriseCodeAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        {
            string[] tags = attDefsEnterpriseCode;
            setAttributeValues(acTrans, br, tags, newValue);
        }
        /// <summary>
        /// Set IText1-6 Attribute values in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="setITextValues"></param>
        /// <param name="iTextValues"></param>
        public static void setITextAttributeValues(Transaction acTrans, BlockReference br, bool[] setITextValues, string[] iTextValues)
        {
            // Both arrays are indexed 0-5 for IText1-IText6 and need at least 6 entries. A false
            // flag leaves that field untouched whatever its value, including null.
            string[] iTexts1 = attDefsIText;
            string[] iTexts2 = attDefsIText2;
            string[] iTexts3 = attDefsIText3;
            string[] iTexts4 = attDefsIText4;
            string[] iTexts5 = attDefsIText5;
            string[] iTexts6 = attDefsIText6;
            AttributeCollection acAttCol = br.AttributeCollection;
            foreach (ObjectId id in acAttCol)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);
                if (ar != null)
                {
                    // Because of the else-if chain, an attribute whose tag is in more than one
                    // IText group is written only for the first enabled group.
                    if (setITextValues[0] && iTexts1.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[0];
                    }
                    else if (setITextValues[1] && iTexts2.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[1];
                    }
                    else if (setITextValues[2] && iTexts3.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[2];
                    }
                    else if (setITextValues[3] && iTexts4.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[3];
                    }
                    else if (setITextValues[4] && iTexts5.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[4];
                    }
                    else if (setITextValues[5] && iTexts6.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = iTextValues[5];
                    }
                }
            }
        }
        /// <summary>
        /// Set IText1-6 Attribute values in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="newITextValues"></param>
        public static void setITextAttributeValues(Transaction acTrans, BlockReference br, string[] newITextValues)
        {
            AttributeCollection acAttCol = br.AttributeCollection;
            foreach (ObjectId id in acAttCol)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);
                if (ar != null)
                {
                    // A null or empty new value never overwrites existing text, so this overload
                    // cannot clear an IText. Use the bool[] overload for that.
                    if (attDefsIText.Contains(ar.Tag) && ar.TextString != newITextValues[0] && !string.IsNullOrEmpty(newITextValues[0]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[0];
                    }
                    else if (attDefsIText2.Contains(ar.Tag) && ar.TextString != newITextValues[1] && !string.IsNullOrEmpty(newITextValues[1]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[1];
                    }
                    else if (attDefsIText3.Contains(ar.Tag) && ar.TextString != newITextValues[2] && !string.IsNullOrEmpty(newITextValues[2]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[2];
                    }
                    else if (attDefsIText4.Contains(ar.Tag) && ar.TextString != newITextValues[3] && !string.IsNullOrEmpty(newITextValues[3]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[3];
                    }
                    else if (attDefsIText5.Contains(ar.Tag) && ar.TextString != newITextValues[4] && !string.IsNullOrEmpty(newITextValues[4]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[4];
                    }
                    else if (attDefsIText6.Contains(ar.Tag) && ar.TextString != newITextValues[5] && !string.IsNullOrEmpty(newITextValues[5]))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newITextValues[5];
                    }
                }
            }
        }
        /// <summary>
        /// Set Option Attribute value in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="newValue"></param>
        public static void setOptionAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        {
            string[] tags = attDefsOptions;
            setAttributeValues(acTrans, br, tags, newValue);
        }
        /// <summary>
        /// Set Option Attribute value in BlockReference.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="id"></param>
        /// <param name="newValue"></param>
        public static void setOptionAttributeValues(Database db, ObjectId id, string newValue)
        {
            Database tDb = null;
            if (db == null)
                tDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            else
                tDb = db;

            string[] tags = attDefsOptions;
            // Runs in its own transaction on db, or on the active document when db is null. The
            // caller must not have this attribute open in another transaction.
            using (Transaction acTrans = tDb.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockReference br = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);
                    if (br != null)
                    {
                        AttributeCollection acAttCol = br.AttributeCollection;
                        foreach (ObjectId id2 in acAttCol)
                        {
                            AttributeReference ar = (AttributeReference)acTrans.GetObject(id2, OpenMode.ForRead);
                            if (ar != null && tags.Contains(ar.Tag))
                            {
                                ar.UpgradeOpen();
                                ar.TextString = newValue;
                                break;
                            }
                        }
                    }
                }
                catch { }

                acTrans.Commit();
            }
            return;
        }
        /// <summary>
        /// Set Part Number Attribute value in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="newValue"></param>
        public static void setPartNumberAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        {
            string[] tags = attDefsPartNum;
            setAttributeValues(acTrans, br, tags, newValue);
        }
        /// <summary>
        /// Set Quantity Attribute value in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="newValue"></param>
        public static void setQuantityAttributeValues(Transaction acTrans, BlockReference br, string newValue)
        {
            string[] tags = attDefsQty;
            setAttributeValues(acTrans, br, tags, newValue);
        }
        /// <summary>
        /// Set Tag1-Tag5 Attribute values in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="setTagValues"></param>
        /// <param name="tagsValues"></param>
        public static void setTagAttributeValues(Transaction acTrans, BlockReference br, bool[] setTagValues, string[] tagsValues)
        {
            // Indexes 0-4 map to Tag1-Tag5. Both arrays need at least 5 entries. A false flag
            // leaves that tag as it is; a true flag writes the value even if null or empty.
            AttributeCollection acAttCol = br.AttributeCollection;
            foreach (ObjectId id in acAttCol)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);
                if (ar != null)
                {
                    if (setTagValues[0] && attDefsTag1.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[0];
                    }
                    else if (setTagValues[1] && attDefsTag2.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[1];
                    }
                    else if (setTagValues[2] && attDefsTag3.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[2];
                    }
                    else if (setTagValues[3] && attDefsTag4.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[3];
                    }
                    else if (setTagValues[4] && attDefsTag5.Contains(ar.Tag))
                    {
                        ar.UpgradeOpen();
                        ar.TextString = tagsValues[4];
                    }
                }
            }
        }
        /// <summary>
        /// Set Tag1-Tag5 Attribute values in BlockReference.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="br"></param>
        /// <param name="newTagsValues"></param>
        public static void setTagAttributeValues(Transaction acTrans, BlockReference br, string[] newTagsValues)
        {
            AttributeCollection acAttCol = br.AttributeCollection;
            foreach (ObjectId id in acAttCol)
            {
                AttributeReference ar = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);
                if (ar != null)
                {
                    // Values that fail Common.valid.str are not written, and neither are values
                    // equal to the current text. Only valid, changed values trigger UpgradeOpen.
                    if (attDefsTag1.Contains(ar.Tag) && Common.valid.str(newTagsValues[0]) && ar.TextString != newTagsValues[0])
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[0];
                    }
                    else if (attDefsTag2.Contains(ar.Tag) && Common.valid.str(newTagsValues[1]) && ar.TextString != newTagsValues[1])
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[1];
                    }
                    else if (attDefsTag3.Contains(ar.Tag) && Common.valid.str(newTagsValues[2]) && ar.TextString != newTagsValues[2])
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[2];
                    }
                    else if (attDefsTag4.Contains(ar.Tag) && Common.valid.str(newTagsValues[3]) && ar.TextString != newTagsValues[3])
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[3];
                    }
                    else if (attDefsTag5.Contains(ar.Tag) && Common.valid.str(newTagsValues[4]) && ar.TextString != newTagsValues[4])
                    {
                        ar.UpgradeOpen();
                        ar.TextString = newTagsValues[4];
                    }
                }
            }
        }
    }
}
