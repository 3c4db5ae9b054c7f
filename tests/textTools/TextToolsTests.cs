/*
 * Checks that assertOrMakeTextStyle creates a named text style only once and returns the existing
 * one on a later call, even when a different font is passed. It also checks that getTextStyleId
 * finds the style regardless of case and falls back to Standard for an unknown name.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.textTools
{
    public class TextToolsTests
    {
        [Fact]
        public void TextStyleIsMadeOnceAndFoundByName()
        {
            Acad.Run(null, "");
            var db = Acap.DocumentManager.MdiActiveDocument.Database;
            var made = global::textTools.Methods.assertOrMakeTextStyle("Notes", "romans.shx");
            Assert.Equal(made, global::textTools.Methods.assertOrMakeTextStyle("Notes", "other.shx"));
            Assert.Equal(made, global::textTools.Methods.getTextStyleId("notes"));
            using (var t = db.TransactionManager.StartOpenCloseTransaction())
            {
                var style = (TextStyleTableRecord)t.GetObject(made, OpenMode.ForRead);
                // The font stays "romans.shx" from the first call, and the height is 0, meaning no
                // fixed text height.
                Assert.Equal(new object[] { "Notes", "romans.shx", 0.0 }, new object[] { style.Name, style.FileName, style.TextSize });
                var standard = ((TextStyleTable)t.GetObject(db.TextStyleTableId, OpenMode.ForRead))["Standard"];
                Assert.Equal(standard, global::textTools.Methods.getTextStyleId("Missing"));
            }
        }
    }
}
