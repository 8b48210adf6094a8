/*
 * Checks ReportTable. Rows and columns are inserted, removed and edited by index, and a table
 * added to a report reads back through getters and through its XML. Columns are added before any
 * rows, and each AddRow or AddColumn must supply exactly one value per existing column or row. Bad
 * indices or value counts throw ReportException with a message naming the index or counts, and
 * leave the table unchanged.
 */
using System;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.ReportUtility.Interop.Tests
{
    public class TableTests
    {
        /// <summary>
        /// Each value gets null icon source and alternate text; these come out as empty attributes
        /// in the XML.
        /// </summary>
        private static ReportTableValue[] Values(params string[] contents)
        {
            return Array.ConvertAll(contents, content => new ReportTableValue(content, null, null));
        }

        /// <summary>
        /// Gives columns Item and Count with rows Sold/12 and Returned/2. The columns are added
        /// with no values because no rows exist yet.
        /// </summary>
        private static ReportTable TwoByTwo()
        {
            ReportTable table = new ReportTable("totals");
            table.AddColumn(0, "Item", Values());
            table.AddColumn(1, "Count", Values());
            table.AddRow(0, Values("Sold", "12"));
            table.AddRow(1, Values("Returned", "2"));
            return table;
        }

        [Fact]
        public void TableBuiltInAReportReadsBackThroughTheApiAndTheXml()
        {
            using Report report = new Report("Weekly", "2026-12-10", "09:30:00");
            ReportTable built = TwoByTwo();
            // Inserting at column 1 needs one value per existing row, n1 for row 0 and n2 for row
            // 1, so the columns become Item, Note, Count.
            built.AddColumn(1, "Note", Values("n1", "n2"));
            // A row now needs three values, one per column. It is removed again at the next line,
            // so row 0 is Sold and row 1 is Returned.
            built.AddRow(0, Values("Header", "-", "0"));
            built.RemoveRow(0);
            built.SetRowId(1, "r2");
            built.SetRowParentRowId(1, "r1");
            built.SetRowBackgroundColor(1, "red");
            ReportTableValue icon = new ReportTableValue("3", "up.png", "up");
            icon.SetHyperLink("details.html");
            // Column 2 is Count, so Returned's value 2 is replaced by 3 with an icon and a
            // hyperlink.
            built.SetValue(1, 2, icon);
            report.GetRootSection().AddChild(built);

            ReportTable table = Assert.IsType<ReportTable>(report.GetRootSection().GetChild(0));
            table.GetValue(0, 0).SetContent("Bought");
            Assert.Equal(3, table.GetColumnCount());
            Assert.Equal(2, table.GetRowCount());
            Assert.Equal("Note", table.GetColumnName(1));
            Assert.Equal("Bought", table.GetValue(0, 0).GetContent());
            Assert.Equal("n2", table.GetValue(1, 1).GetContent());
            Assert.Equal("up.png", table.GetValue(1, 2).GetIconSourceLocation());
            Assert.Equal("r1", table.GetRowParentRowId(1));
            // Nothing set these flags, so headers show and the table is not collapsible by
            // default.
            Assert.True(table.GetShowHeaders());
            Assert.False(table.GetIsCollapsible());

            // Removing Note leaves Item and Count. The XML then lists the rows in order and writes
            // every unset attribute as an empty string.
            table.RemoveColumn(1);
            Assert.Equal("<ReportTable name=\"totals\" id=\"\" anchorId=\"\" showHeaders=\"true\" isCollapsible=\"false\" nameHasEncoding=\"false\">"
                + "<Column name=\"Item\"/><Column name=\"Count\"/>"
                + "<Row id=\"\" parentRowId=\"\" backgroundColor=\"\" foregroundColor=\"\">"
                + "<ReportTableValue iconSourceLocation=\"\" iconAlternateText=\"\" hyperLink=\"\" backgroundColor=\"\" foregroundColor=\"\" isPreformatted=\"false\" isInnerHtml=\"false\">Bought</ReportTableValue>"
                + "<ReportTableValue iconSourceLocation=\"\" iconAlternateText=\"\" hyperLink=\"\" backgroundColor=\"\" foregroundColor=\"\" isPreformatted=\"false\" isInnerHtml=\"false\">12</ReportTableValue></Row>"
                + "<Row id=\"r2\" parentRowId=\"r1\" backgroundColor=\"red\" foregroundColor=\"\">"
                + "<ReportTableValue iconSourceLocation=\"\" iconAlternateText=\"\" hyperLink=\"\" backgroundColor=\"\" foregroundColor=\"\" isPreformatted=\"false\" isInnerHtml=\"false\">Returned</ReportTableValue>"
                + "<ReportTableValue iconSourceLocation=\"up.png\" iconAlternateText=\"up\" hyperLink=\"details.html\" backgroundColor=\"\" foregroundColor=\"\" isPreformatted=\"false\" isInnerHtml=\"false\">3</ReportTableValue></Row>"
                + "</ReportTable>", table.generateReportXml());
            Assert.Contains("<ReportTable name=\"totals\"", report.GenerateReportXml());
        }

        [Fact]
        public void BadIndexOrValueCountThrowsAndLeavesTheTableAsItWas()
        {
            using ReportTable table = TwoByTwo();
            string before = table.generateReportXml();

            // Inserting into two rows allows indices 0 to 2, so 3 fails, while GetValue allows
            // only 0 and 1, so 2 fails.
            Assert.Contains("row index 3", Assert.Throws<ReportException>(() => table.AddRow(3, Values("a", "b"))).Message);
            Assert.Contains("row index 2", Assert.Throws<ReportException>(() => table.GetValue(2, 0)).Message);
            Assert.Contains("column index -1", Assert.Throws<ReportException>(() => table.GetColumnName(-1)).Message);
            // A row's value count is checked against the column count, and at the next line a
            // column's value count is checked against the row count.
            Assert.Contains("1 values given for 2 columns", Assert.Throws<ReportException>(() => table.AddRow(0, Values("a"))).Message);
            Assert.Contains("3 values given for 2 rows", Assert.Throws<ReportException>(() => table.AddColumn(0, "x", Values("a", "b", "c"))).Message);
            Assert.Contains("row index 2", Assert.Throws<ReportException>(() => table.SetRowId(2, "r")).Message);

            // All six calls above failed, and the table's XML is identical to before them.
            Assert.Equal(before, table.generateReportXml());
        }
    }
}
