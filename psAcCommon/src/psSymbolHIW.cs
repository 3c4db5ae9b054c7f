/*
 * Holds, for a symbol, three parallel sets of per-item display settings: a text height, an
 * invisible flag and a width factor, each kept for the same 21 items (part number, enterprise
 * code, catalog code, quantity, options, description, five tags, six iText entries and four conn
 * entries). Every property is a plain get/set pair over its own private backing field, with no
 * validation, conversion or cross-property effect. The class adds no methods of its own, so any
 * code that reads these values lies outside it. A value written is returned unchanged until it is
 * overwritten.
 */
namespace psAcCommon
{
    /// <summary>
    /// Extends psSymbol only with state and overrides nothing here. The item set is fixed as named
    /// properties rather than a collection, so adding an item means adding one height, one
    /// invisible flag and one width factor, keeping the three regions in step.
    /// </summary>
    public class psSymbolHIW : psSymbol
    {
        /// <summary>
        /// Backing fields start at the language defaults: 0.0 for doubles and false for bools. An
        /// instance nobody configures therefore reports zero height, zero width factor and a false
        /// invisible flag for every item until a caller assigns values.
        /// </summary>
        private double partNumberHeightValue;
        #region "Height Property Getters and Setters"
        /// <summary>
        /// The setter accepts any double, including zero, negative values, NaN or infinity, so any
        /// range check a height needs has to happen in the code that assigns or consumes it.
        /// </summary>
        public double partNumberHeight { get { return partNumberHeightValue; } set { partNumberHeightValue = value; } }
        private double enterpriseCodeHeightValue;
        public double enterpriseCodeHeight { get { return enterpriseCodeHeightValue; } set { enterpriseCodeHeightValue = value; } }
        private double catalogCodeHeightValue;
        public double catalogCodeHeight { get { return catalogCodeHeightValue; } set { catalogCodeHeightValue = value; } }
        private double quantityHeightValue;
        public double quantityHeight { get { return quantityHeightValue; } set { quantityHeightValue = value; } }
        private double optionsHeightValue;
        public double optionsHeight { get { return optionsHeightValue; } set { optionsHeightValue = value; } }
        private double descriptionHeightValue;
        public double descriptionHeight { get { return descriptionHeightValue; } set { descriptionHeightValue = value; } }
        private double tag1HeightValue;
        /// <summary>
        /// tag1 through tag5 are five independent slots. Setting one tag's height leaves the other
        /// tags untouched, and no slot falls back to another slot's value.
        /// </summary>
        public double tag1Height { get { return tag1HeightValue; } set { tag1HeightValue = value; } }
        private double tag2HeightValue;
        public double tag2Height { get { return tag2HeightValue; } set { tag2HeightValue = value; } }
        private double tag3HeightValue;
        public double tag3Height { get { return tag3HeightValue; } set { tag3HeightValue = value; } }
        private double tag4HeightValue;
        public double tag4Height { get { return tag4HeightValue; } set { tag4HeightValue = value; } }
        private double tag5HeightValue;
        public double tag5Height { get { return tag5HeightValue; } set { tag5HeightValue = value; } }
        private double iText1HeightValue;
        /// <summary>
        /// iText1 through iText6 follow the same pattern with six slots, one more than the tags.
        /// Code that walks the groups by number must use six here, five for tags and four for
        /// conns.
        /// </summary>
        public double iText1Height { get { return iText1HeightValue; } set { iText1HeightValue = value; } }
        private double iText2HeightValue;
        public double iText2Height { get { return iText2HeightValue; } set { iText2HeightValue = value; } }
        private double iText3HeightValue;
        public double iText3Height { get { return iText3HeightValue; } set { iText3HeightValue = value; } }
        private double iText4HeightValue;
        public double iText4Height { get { return iText4HeightValue; } set { iText4HeightValue = value; } }
        private double iText5HeightValue;
        public double iText5Height { get { return iText5HeightValue; } set { iText5HeightValue = value; } }
        private double iText6HeightValue;
        public double iText6Height { get { return iText6HeightValue; } set { iText6HeightValue = value; } }
        private double conn1HeightValue;
        /// <summary>
        /// conn1 through conn4 form the smallest group, with four slots. The height region ends
        /// with conn4Height, matching the last entry of the invisible and width-factor regions.
        /// </summary>
        public double conn1Height { get { return conn1HeightValue; } set { conn1HeightValue = value; } }
        private double conn2HeightValue;
        public double conn2Height { get { return conn2HeightValue; } set { conn2HeightValue = value; } }
        private double conn3HeightValue;
        public double conn3Height { get { return conn3HeightValue; } set { conn3HeightValue = value; } }
        private double conn4HeightValue;
        public double conn4Height { get { return conn4HeightValue; } set { conn4HeightValue = value; } }
        #endregion
        #region "Invisible Property Getters and Setters"
        /// <summary>
        /// Each invisible flag is paired by name with the height and width factor of the same item
        /// but is stored on its own. Setting or clearing the flag leaves that item's stored height
        /// and width factor exactly as they were.
        /// </summary>
        private bool partNumberInvisibleValue;
        public bool partNumberInvisible { get { return partNumberInvisibleValue; } set { partNumberInvisibleValue = value; } }
        private bool enterpriseCodeInvisibleValue;
        public bool enterpriseCodeInvisible { get { return enterpriseCodeInvisibleValue; } set { enterpriseCodeInvisibleValue = value; } }
        private bool catalogCodeInvisibleValue;
        public bool catalogCodeInvisible { get { return catalogCodeInvisibleValue; } set { catalogCodeInvisibleValue = value; } }
        private bool quantityInvisibleValue;
        public bool quantityInvisible { get { return quantityInvisibleValue; } set { quantityInvisibleValue = value; } }
        private bool optionsInvisibleValue;
        public bool optionsInvisible { get { return optionsInvisibleValue; } set { optionsInvisibleValue = value; } }
        private bool descriptionInvisibleValue;
        public bool descriptionInvisible { get { return descriptionInvisibleValue; } set { descriptionInvisibleValue = value; } }
        /// <summary>
        /// The tag flags are separate booleans rather than one combined mask. To hide tag2 alone,
        /// set tag2Invisible to true and leave tag1Invisible and the other tag flags as they are.
        /// </summary>
        private bool tag1InvisibleValue;
        public bool tag1Invisible { get { return tag1InvisibleValue; } set { tag1InvisibleValue = value; } }
        private bool tag2InvisibleValue;
        public bool tag2Invisible { get { return tag2InvisibleValue; } set { tag2InvisibleValue = value; } }
        private bool tag3InvisibleValue;
        public bool tag3Invisible { get { return tag3InvisibleValue; } set { tag3InvisibleValue = value; } }
        private bool tag4InvisibleValue;
        public bool tag4Invisible { get { return tag4InvisibleValue; } set { tag4InvisibleValue = value; } }
        private bool tag5InvisibleValue;
        public bool tag5Invisible { get { return tag5InvisibleValue; } set { tag5InvisibleValue = value; } }
        private bool iText1InvisibleValue;
        public bool iText1Invisible { get { return iText1InvisibleValue; } set { iText1InvisibleValue = value; } }
        private bool iText2InvisibleValue;
        public bool iText2Invisible { get { return iText2InvisibleValue; } set { iText2InvisibleValue = value; } }
        private bool iText3InvisibleValue;
        public bool iText3Invisible { get { return iText3InvisibleValue; } set { iText3InvisibleValue = value; } }
        private bool iText4InvisibleValue;
        public bool iText4Invisible { get { return iText4InvisibleValue; } set { iText4InvisibleValue = value; } }
        private bool iText5InvisibleValue;
        public bool iText5Invisible { get { return iText5InvisibleValue; } set { iText5InvisibleValue = value; } }
        private bool iText6InvisibleValue;
        public bool iText6Invisible { get { return iText6InvisibleValue; } set { iText6InvisibleValue = value; } }
        /// <summary>
        /// The conn flags, like every other flag here, read false on a new instance until assigned.
        /// </summary>
        private bool conn1InvisibleValue;
        public bool conn1Invisible { get { return conn1InvisibleValue; } set { conn1InvisibleValue = value; } }
        private bool conn2InvisibleValue;
        public bool conn2Invisible { get { return conn2InvisibleValue; } set { conn2InvisibleValue = value; } }
        private bool conn3InvisibleValue;
        public bool conn3Invisible { get { return conn3InvisibleValue; } set { conn3InvisibleValue = value; } }
        private bool conn4InvisibleValue;
        public bool conn4Invisible { get { return conn4InvisibleValue; } set { conn4InvisibleValue = value; } }
        #endregion
        #region "Width Factor Property Getters and Setters"
        /// <summary>
        /// In this region each public property is declared before its private backing field, the
        /// reverse of the other two regions. C# resolves members regardless of declaration order,
        /// so the behaviour is the same.
        /// </summary>
        public double partNumberWidthFactor { get { return partNumberWidthFactorValue; } set { partNumberWidthFactorValue = value; } }
        private double partNumberWidthFactorValue;
        public double enterpriseCodeWidthFactor { get { return enterpriseCodeWidthFactorValue; } set { enterpriseCodeWidthFactorValue = value; } }
        private double enterpriseCodeWidthFactorValue;
        public double catalogCodeWidthFactor { get { return catalogCodeWidthFactorValue; } set { catalogCodeWidthFactorValue = value; } }
        private double catalogCodeWidthFactorValue;
        public double quantityWidthFactor { get { return quantityWidthFactorValue; } set { quantityWidthFactorValue = value; } }
        private double quantityWidthFactorValue;
        public double optionsWidthFactor { get { return optionsWidthFactorValue; } set { optionsWidthFactorValue = value; } }
        private double optionsWidthFactorValue;
        public double descriptionWidthFactor { get { return descriptionWidthFactorValue; } set { descriptionWidthFactorValue = value; } }
        private double descriptionWidthFactorValue;
        /// <summary>
        /// A width factor is stored exactly as given. Because the default is 0.0, code that
        /// consumes it gets zero for any item whose factor was never set.
        /// </summary>
        public double tag1WidthFactor { get { return tag1WidthFactorValue; } set { tag1WidthFactorValue = value; } }
        private double tag1WidthFactorValue;
        public double tag2WidthFactor { get { return tag2WidthFactorValue; } set { tag2WidthFactorValue = value; } }
        private double tag2WidthFactorValue;
        public double tag3WidthFactor { get { return tag3WidthFactorValue; } set { tag3WidthFactorValue = value; } }
        private double tag3WidthFactorValue;
        public double tag4WidthFactor { get { return tag4WidthFactorValue; } set { tag4WidthFactorValue = value; } }
        private double tag4WidthFactorValue;
        public double tag5WidthFactor { get { return tag5WidthFactorValue; } set { tag5WidthFactorValue = value; } }
        private double tag5WidthFactorValue;
        /// <summary>
        /// Like the height properties, the width-factor setters accept zero and negative numbers
        /// without complaint.
        /// </summary>
        public double iText1WidthFactor { get { return iText1WidthFactorValue; } set { iText1WidthFactorValue = value; } }
        private double iText1WidthFactorValue;
        public double iText2WidthFactor { get { return iText2WidthFactorValue; } set { iText2WidthFactorValue = value; } }
        private double iText2WidthFactorValue;
        public double iText3WidthFactor { get { return iText3WidthFactorValue; } set { iText3WidthFactorValue = value; } }
        private double iText3WidthFactorValue;
        public double iText4WidthFactor { get { return iText4WidthFactorValue; } set { iText4WidthFactorValue = value; } }
        private double iText4WidthFactorValue;
        public double iText5WidthFactor { get { return iText5WidthFactorValue; } set { iText5WidthFactorValue = value; } }
        private double iText5WidthFactorValue;
        public double iText6WidthFactor { get { return iText6WidthFactorValue; } set { iText6WidthFactorValue = value; } }
        private double iText6WidthFactorValue;
        /// <summary>
        /// Example: after conn2WidthFactor is set to 0.8 and conn2Height to 2.5, reading them back
        /// yields 0.8 and 2.5. conn1WidthFactor and conn1Height still read 0.0 unless they are set
        /// separately.
        /// </summary>
        public double conn1WidthFactor { get { return conn1WidthFactorValue; } set { conn1WidthFactorValue = value; } }
        private double conn1WidthFactorValue;
        public double conn2WidthFactor { get { return conn2WidthFactorValue; } set { conn2WidthFactorValue = value; } }
        private double conn2WidthFactorValue;
        public double conn3WidthFactor { get { return conn3WidthFactorValue; } set { conn3WidthFactorValue = value; } }
        private double conn3WidthFactorValue;
        /// <summary>
        /// conn4WidthFactor closes the last of the three parallel regions. Together the regions
        /// hold 63 settings: 21 items times three kinds.
        /// </summary>
        public double conn4WidthFactor { get { return conn4WidthFactorValue; } set { conn4WidthFactorValue = value; } }
        private double conn4WidthFactorValue;
        #endregion
    }
}
