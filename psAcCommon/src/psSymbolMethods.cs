namespace psAcCommon
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.AutoCAD.DatabaseServices;
    using Common;

    public class psSymbolMethods
    {
        /// <summary>
        /// Throws when blockName is null or shorter than three characters. The prefix check ignores
        /// case.
        /// </summary>
        public static Boolean isPanelBuilder(psSymbol ps)
        {
            Boolean panelBuilder = false;

            // Example = PB_4100-6630-S or PB_4100-6620
            // Don't need to check the enterprise and catalog code because PB_ is only used by the PanelBuilder so it
            // will always have the same enterprise and catalog code
            if (String.Compare(ps.blockName.Substring(0, 3), "PB_", true) == 0)
                panelBuilder = true;

            return panelBuilder;
        }

        public static Boolean isSymbol2d(Boolean isPanelBuilder, Boolean isSymbol2d3d, Boolean isSymbol3d)
        {
            if (!isPanelBuilder && !isSymbol2d3d && !isSymbol3d)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The block name must exactly equal enterprise_catalog_partNumber, compared
        /// case-sensitively. For example, codes "E", "C" and part "2075-31/13" give
        /// "E_C_2075-31_13". The Contains checks run first, and a null partNumber or code makes
        /// Contains throw.
        /// </summary>
        public static Boolean isSymbol2d3d(psSymbol ps)
        {
            Boolean symbol2d3d = false;

            // Need to check the enterprise and catalog code as well as the part number to make sure these symbols are part of the symbol's enterprise and
            // catalog code and not just a random symbol that has the same block name format
            if (ps != null && valid.str(ps.blockName) && ps.blockName.Contains(ps.partNumber.Replace('/', '_')) &&
                ps.blockName.Contains(ps.enterpriseCode) && ps.blockName.Contains(ps.catalogCode) &&
                String.Compare(ps.blockName, make2d3dBlockName(ps.enterpriseCode, ps.catalogCode, ps.partNumber)) == 0)
                symbol2d3d = true;

            return symbol2d3d;
        }

        /// <summary>
        /// Throws when blockName is shorter than two characters. The block name must also contain
        /// the part number.
        /// </summary>
        public static Boolean isSymbol3d(psSymbol ps)
        {
            Boolean symbol3d = false;

            // 3d symbol block names end with -3
            if (ps != null && valid.str(ps.blockName) && ps.blockName.Contains(ps.partNumber) && 
                ps.blockName.Substring(ps.blockName.Length - 2) == "-3")
                symbol3d = true;

            return symbol3d;
        }

        /// <summary>
        /// Returns a two-element array that stays all null unless the block definition holds
        /// exactly two nested references. Of that pair, the one ending in "-3" goes in slot 1 and
        /// the other in slot 0. If several non-layout records share the name, the last one found is
        /// used.
        /// </summary>
        public static String[] get2dAnd3dBlockNames(BlockReference br, Database acDb, Transaction acTrans)
        {
            String[] blockNames = new String[2];

            if (br != null && acDb != null && acTrans != null)
            {
                // If a 2d symbol block is clicked, it will open in block editor because AutoCAD doesn't know if you want to edit the 
                // 2d or the 3d symbol block. Therefore, I have created a routine that will recognize a click on a 2d/3d symbol
                // and return the 2d block reference.

                // Get all the block tabel records (blocks) in this drawing database
                BlockTableRecord[] blockRecords = blockTools.Methods.allBlockTableRecords(acDb);

                // Find the DwgName.dwg in the block tabel records array
                BlockTableRecord acBlkTblRec = null;
                for (int i = 0; i < blockRecords.Length; i++)
                {
                    if ((!blockRecords[i].IsLayout) && (blockRecords[i].Name == br.Name))
                    {
                        acBlkTblRec = blockRecords[i];
                    }
                }

                List<String> myList = new List<String>();

                if (acBlkTblRec != null)
                {
                    // Enumerate through the power systems instruments in the block table record
                    foreach (ObjectId acObjId in acBlkTblRec)
                    {
                        // Get the block reference object
                        Entity acDbEnt = (Entity)acTrans.GetObject(acObjId, OpenMode.ForRead);

                        // Determine the entity DXF name
                        String entName = acDbEnt.GetRXClass().DxfName;

                        // Excute if the entity type is block reference
                        if (entName == "INSERT")
                        {
                            // Each nested reference is opened for write although only its name is
                            // read. This needs write access to the database.
                            BlockReference acDwgBlkRef = (BlockReference)acTrans.GetObject(acObjId, OpenMode.ForWrite);

                            if (acDwgBlkRef != null)
                                myList.Add(acDwgBlkRef.Name);
                        }
                    }
                }

                if (myList.Count == 2)
                {
                    String blockName = myList[0];

                    if (blockName.Substring(blockName.Length - 2) == "-3")
                    {
                        blockNames[0] = myList[1];
                        blockNames[1] = blockName;
                    }
                    else
                    {
                        blockNames[0] = blockName;
                        blockNames[1] = myList[1];
                    }
                }
            }

            return blockNames;
        }

        /// <summary>
        /// A '/' is replaced with '_' before the pieces are joined. Returns null if any piece is
        /// null or empty according to valid.str.
        /// </summary>
        public static String make2d3dBlockName(String enterpriseCode, String catalogCode, String partNumber)
        {
            // Verify partNumber doesn't contain a slash "/" which is not allowed in block names.
            // Example: 2000 Series DACTs use 2075-31/13 but this is not allowed so replace the "/" with an underscore "_"
            if (partNumber.Contains('/'))
                partNumber = partNumber.Replace('/', '_');

            if (valid.str(enterpriseCode) && valid.str(catalogCode) && valid.str(partNumber))
                return (String.Format("{0}_{1}_{2}", enterpriseCode, catalogCode, partNumber));
            else
                return null;
        }

        /// <summary>
        /// Joins all four pieces with '_', or returns null if any piece fails valid.str.
        /// </summary>
        public static String make2d3dBlockName(String enterpriseCode, String catalogCode, String symbol2D, String symbol3D)
        {
            if (valid.str(enterpriseCode) && valid.str(catalogCode) && valid.str(symbol2D) && valid.str(symbol3D))
                return (String.Format("{0}_{1}_{2}_{3}", enterpriseCode, catalogCode, symbol2D, symbol3D));
            else
                return null;
        }
    }
}
