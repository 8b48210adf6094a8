/*
 * Checks that report XML survives a full round trip. A report holding every item kind is turned
 * into XML, loaded into a second report or read back from a file, and the regenerated XML must
 * match it character for character. Other tests check that a component id is found inside nested
 * sections, and that a missing file or truncated XML leaves the report empty or unchanged. Each
 * test builds its own report through FullReport, so no state is shared between tests.
 */
using System.IO;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.ReportUtility.Interop.Tests
{
    public class LoadTests
    {
        /// <summary>
        /// Uses every item kind: section, text, image, link, nested section and table. It also sets
        /// non-default flags and uses markup characters, a tab and a newline, so the XML
        /// comparisons cover escaping and every attribute. The link two levels down has id "deep",
        /// which ComponentIdIsFoundAnywhereInTheTree looks up.
        /// </summary>
        private static Report FullReport()
        {
            Report report = new Report("Weekly", "2026-12-10", "09:30:00");
            ReportSection section = new ReportSection("Summary");
            section.SetAnchorId("summary");
            // The newline, angle brackets, ampersand and quotes must all come back unchanged after
            // escaping and loading.
            ReportText text = new ReportText("intro", "line 1\nline <2> & \"3\"");
            text.SetIsInnerHtml(true);
            section.AddChild(text);
            section.AddChild(new ReportImage("logo", "logo.png"));
            ReportSection inner = new ReportSection("Inner");
            ReportLink link = new ReportLink("home\tpage", "index.html?a=1&b=2");
            link.SetId("deep");
            inner.AddChild(link);
            section.AddChild(inner);
            ReportTable table = new ReportTable("totals");
            table.setIsCollapsible(true);
            table.SetShowHeaders(false);
            // The column gets an empty value array because the table has no rows yet; AddRow then
            // gives one value per column.
            table.AddColumn(0, "Item", new ReportTableValue[0]);
            ReportTableValue value = new ReportTableValue("Sold", "icon.png", "icon");
            value.SetForegroundColor("blue");
            value.SetIsPreformatted(true);
            table.AddRow(0, new[] { value });
            table.SetRowForegroundColor(0, "green");
            section.AddChild(table);
            report.GetRootSection().AddChild(section);
            return report;
        }

        [Fact]
        public void ReportXmlLoadsIntoAnotherReport()
        {
            using Report source = FullReport();
            string xml = source.GenerateReportXml();
            using Report target = new Report("Other");
            target.GetRootSection().AddChild(new ReportText("old", "gone"));
            // The root is taken before the load and inspected after it, so the test requires the
            // load to fill the same root section that earlier handles refer to.
            ReportSection root = target.GetRootSection();

            target.LoadReportFromXml(xml);

            Assert.Equal(xml, target.GenerateReportXml());
            Assert.Equal("2026-12-10", target.GetDate());
            ReportSection summary = Assert.IsType<ReportSection>(root.GetChild(0));
            Assert.Equal(1, root.GetChildCount());
            Assert.Equal("line 1\nline <2> & \"3\"", Assert.IsType<ReportText>(summary.GetChild(0)).GetText());
            // Index 3 is the table, because the section's children are text, image, inner section
            // and table, in the order they were added.
            Assert.Equal("blue", Assert.IsType<ReportTable>(summary.GetChild(3)).GetValue(0, 0).GetForegroundColor());
        }

        [Fact]
        public void ReportIsCreatedFromAFile()
        {
            // GetTempFileName creates an empty file; the next lines overwrite it with the report
            // XML.
            string path = Path.GetTempFileName();
            using Report source = FullReport();
            File.WriteAllText(path, source.GenerateReportXml());

            using Report report = Report.createReportFromFile(path);

            Assert.Equal(path, report.GetFilePath());
            Assert.Equal(source.GenerateReportXml(), report.GenerateReportXml());
            File.Delete(path);
        }

        [Fact]
        public void ComponentIdIsFoundAnywhereInTheTree()
        {
            using Report report = FullReport();
            // "deep" is on the link inside the inner section, so the lookup must go down through
            // nested sections, not just the root's direct children.
            Assert.True(report.CheckIfComponentDataExists("deep"));
            Assert.False(report.CheckIfComponentDataExists("missing"));
        }

        [Fact]
        public void WrongInputLeavesAnEmptyOrUnchangedReport()
        {
            // The test relies on no file existing at this path; the report is still created with
            // that path and an empty root.
            string path = Path.Combine(Path.GetTempPath(), "missing-report.xml");
            using Report fromMissingFile = Report.createReportFromFile(path);
            Assert.Equal(path, fromMissingFile.GetFilePath());
            Assert.Equal(0, fromMissingFile.GetRootSection().GetChildCount());

            using Report report = FullReport();
            string before = report.GenerateReportXml();
            // The elements here are never closed, and the XML must be identical afterwards, so a
            // failed parse keeps the earlier content.
            report.LoadReportFromXml("<Report name=\"x\"><ReportSection>");
            Assert.Equal(before, report.GenerateReportXml());
        }
    }
}
