using Autodesk.AutoCAD.DatabaseServices;

namespace psAcCommon
{
    /// <summary>
    /// Holds one drawing block's identity, placement, attribute values and the catalog data looked
    /// up for its part, with no behaviour of its own.
    /// </summary>
    public class psSymbol
    {
        public ObjectId id { get; set; } //AutoCAD object ID

        public string blockName { get; set; } //AutoCAD Block Name
        /// <summary>
        /// The isSymbol flags record which symbol-number attributes the block carries, separately
        /// from the values in symbol2d and symbol3d.
        /// </summary>
        public bool isPanelBuilder { get; set; } //Is this a PANELBUILDER attribute-driven block?
        public bool isSymbol2d { get; set; } //Is there an attribute for 2D Symbol Number?
        public bool isSymbol2d3d { get; set; } //Is there an attribute for Combined 2D and 3D Symbol Number?
        public bool isSymbol3d { get; set; } //Is there an attribute for 3D Symbol Number?

        public string symbol2d { get; set; } //2D Symbol Number
        public string symbol3d { get; set; } //3D Symbol Number

        public double rotation { get; set; } //AutoCAD Object Rotation
        public Autodesk.AutoCAD.Geometry.Scale3d scale { get; set; } //AutoCAD Object Scale
        public Autodesk.AutoCAD.Geometry.Point3d position { get; set; } //AutoCAD Object Position

        public string partNumber { get; set; } //Part Number
        public string enterpriseCode { get; set; } //Enterprise Code
        public string catalogCode { get; set; } //Catalog Code
        /// <summary>
        /// Kept as text as read from the block attribute, not parsed as a number.
        /// </summary>
        public string quantity { get; set; } //Quantity
        /// <summary>
        /// Raw options text as stored in the block; detailedOptions holds the parsed catalog
        /// result.
        /// </summary>
        public string options { get; set; } //Optional Equipment

        public string description { get; set; } //Part Description
        public string tag1 { get; set; } //Tag 1
        public string tag2 { get; set; } //Tag 2
        public string tag3 { get; set; } //Tag 3
        public string tag4 { get; set; } //Tag 4
        public string tag5 { get; set; } //Tag 5
        public string iText1 { get; set; } //Interconnecting Text 1
        public string iText2 { get; set; } //Interconnecting Text 2
        public string iText3 { get; set; } //Interconnecting Text 3
        public string iText4 { get; set; } //Interconnecting Text 4
        public string iText5 { get; set; } //Interconnecting Text 5
        public string iText6 { get; set; } //Interconnecting Text 6
        public string conn1 { get; set; } //Connection 1
        public string conn2 { get; set; } //Connection 2
        public string conn3 { get; set; } //Connection 3
        public string conn4 { get; set; } //Connection 4

        public string enterpriseName { get; set; } //Enterprise Code Name
        /// <summary>
        /// Index into the enterprise drop-down list, used together with enterpriseCodeSet.
        /// </summary>
        public int enterpriseCodeIndex { get; set; } //Enterprise Code Drop Down Index
        public bool enterpriseCodeSet { get; set; } //Enterprise Code Set?
        public string catalogName { get; set; } //Catalog Code Name
        public string partDescription { get; set; } //Catalog Part Description
        /// <summary>
        /// The catalog fields stay as the text the reader returned, with no numeric conversion.
        /// </summary>
        public string listPrice { get; set; } //Catalog Part List Price
        public string weight { get; set; } //Catalog Part Weight
        public string volume { get; set; } //Catalog Part Volume
        public string genericCode { get; set; } //Catalog Part Generic Code

        /// <summary>
        /// Laid out in groups of four as produced by GetPL: name, description, generic code, list
        /// price.
        /// </summary>
        public string[] detailedOptions { get; set; } //Catalog Part Detailed Options
        public System.Drawing.Bitmap previewIcon { get; set; } //Icon in palette
    }
}
