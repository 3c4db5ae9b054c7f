using System;
using System.IO;

namespace psAcCommon
{
    /// <summary>
    /// Wraps a native catalog reader that writes its answer to a temp file, and parses that file
    /// into a fixed six-slot result.
    /// </summary>
    public class PriceLine
    {
        /// <summary>
        /// Slots 0-4 hold description, list price, weight code, volume code and generic code; slot
        /// 5 holds options as repeating groups of name, description, generic code, list price.
        /// Empty slots stay as a single "" when nothing is found.
        /// </summary>
        public static string[][] GetPL(string pN, string catalogCode, string optionsPassed)
        {
            //clean up the passed options string
            if (optionsPassed == "," || optionsPassed == ".") optionsPassed = ""; //badly formatted options string

            // Uses non-short-circuit "&", so a null options string throws here on Length; callers
            // must pass a non-null value.
            if (!String.IsNullOrEmpty(optionsPassed) & optionsPassed.Length > 3) { if (optionsPassed.Substring(0, 3) == "\\,\\") optionsPassed = optionsPassed.Substring(3); } //bad options string left in block

            // Runs after the three-character strip, so "\,\" is removed first and a single leading
            // backslash is only then considered.
            if (!String.IsNullOrEmpty(optionsPassed) & optionsPassed.Length > 1) { if (optionsPassed.Substring(0, 1) == "\\") optionsPassed = optionsPassed.Substring(1); } //bad options string left in block

            if (!String.IsNullOrEmpty(optionsPassed) & optionsPassed.Length > 2) { if (optionsPassed.Substring(0, 2) == ",\\") optionsPassed = optionsPassed.Substring(2); } //bad options string left in block

            // Runs after the prefix strips, so only backslashes left inside the string are
            // replaced.
            optionsPassed = optionsPassed.Replace("\\", Convert.ToChar(160).ToString()); //backslashes in the options string are converted to non-breaking spaces before querying the catalog

            //name the temp file we will use for outputting the DLL response
            string tempFile = Path.GetTempFileName();

            //the return string that will hold the prices
            string[][] strReturn = { new string[] { "" }, new string[] { "" }, new string[] { "" }, new string[] { "" }, new string[] { "" }, new string[] { "" } };

            //perform the query of data
            if (!String.IsNullOrEmpty(pN) & !String.IsNullOrEmpty(catalogCode))
            {
                int lRetCode;

                // Picks the reader build that matches the process's bitness; both write
                // the same line format to the temp file.
                if (Environment.Is64BitProcess) lRetCode = CatalogReader64.PriceLine(pN, catalogCode, optionsPassed, tempFile);
                else lRetCode = CatalogReader32.PriceLine(pN, catalogCode, optionsPassed, tempFile);

                //read the file that the DLL created

                FileInfo tempFileFI = new FileInfo(tempFile);
                // The temp file is created up front and never deleted here.
                if (tempFileFI.Exists)
                {
                    try
                    {
                        using (StreamReader sR = new StreamReader(tempFileFI.FullName))
                        {
                            string textLine;

                            string optionName = null;
                            string optionGeneric = null;
                            string optionPl = null;
                            string optionDesc = null;

                            // Reading stops at the first empty line, so anything after a blank
                            // line in the output is ignored.
                            while (!String.IsNullOrEmpty((textLine = sR.ReadLine())))//read the temp file out to the array for parsing
                            {
                                // A line shorter than three characters makes Substring throw,
                                // which lands in the catch and shows the message box.
                                if (textLine.Substring(0, 3) == "PD=") strReturn[0][0] = textLine.Substring(3); //base part description
                                else if (textLine.Substring(0, 3) == "PL=") strReturn[1][0] = textLine.Substring(3); //base part list
                                else if (textLine.Substring(0, 3) == "WT=") strReturn[2][0] = textLine.Substring(3); //base part weight code
                                else if (textLine.Substring(0, 3) == "VO=") strReturn[3][0] = textLine.Substring(3); //base part volume code
                                else if (textLine.Substring(0, 3) == "CG=") strReturn[4][0] = textLine.Substring(3); //base part generic code
                                else if (textLine.Substring(0, 3) == "OD=") optionDesc = textLine.Substring(3); //option part description
                                else if (textLine.Substring(0, 3) == "OG=") optionGeneric = textLine.Substring(3); //option part generic code
                                else if (textLine.Substring(0, 3) == "OL=") optionPl = textLine.Substring(3); //option part list
                                else if (textLine.Substring(0, 3) == "ON=") optionName = textLine.Substring(3); //option part number


                                // An option is stored only once all four of its fields have been
                                // seen, in any order; a field repeated before the group completes
                                // overwrites the earlier value.
                                if (optionDesc != null && optionGeneric != null && optionPl != null && optionName != null) //if we have all the option elements, add it to the array object, then item it to the return string
                                {
                                    Common.ArrayObject arrayObject = new Common.ArrayObject();

                                    //increment the array object to incude 4 elements for next option iteration
                                    int ArrayObjectIncrement = 0;
                                    int PrevStrReturnLength = strReturn[5].Length;

                                    // Pads the slot to the next multiple of four: the initial
                                    // length 1 grows by 3 to 4, so the leading "" is overwritten
                                    // by the first option; later lengths 4 and 8 grow by 4.
                                    int ArrayObjectMod = PrevStrReturnLength % 4;

                                    if (ArrayObjectMod == 0) //if array mod = 0, increment 4
                                        ArrayObjectIncrement = 4;
                                    else ArrayObjectIncrement = 4 - ArrayObjectMod; //else increment out the array by amounnt needed to keep at increments of 4


                                    strReturn[5] = arrayObject.ReDimension(strReturn[5], strReturn[5].Length + ArrayObjectIncrement);

                                    // The newest option always fills the last four cells, in the
                                    // order name, description, generic code, list price.
                                    strReturn[5][strReturn[5].Length - 4] = optionName;
                                    strReturn[5][strReturn[5].Length - 3] = optionDesc;
                                    strReturn[5][strReturn[5].Length - 2] = optionGeneric;
                                    strReturn[5][strReturn[5].Length - 1] = optionPl;

                                    // Cleared so the next option must collect all four fields
                                    // again.
                                    optionName = null;
                                    optionDesc = null;
                                    optionGeneric = null;
                                    optionPl = null;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any read or parse failure is reported to the user and the partly filled
                        // result is still returned.
                        msgBoxException(tempFileFI, ex);
                    }
                }
            }

            return strReturn;
        }
        public static void msgBoxException(FileInfo tempFileFI, Exception e)
        {
            System.Windows.Forms.MessageBox.Show(String.Format("{0}\nThe temporary file {1} could not be read.", e.ToString(), tempFileFI.Name), String.Format("{0}: PriceLine - GetPL", psCommon.Methods.psName), System.Windows.Forms.MessageBoxButtons.OK);
        }
    }
}
