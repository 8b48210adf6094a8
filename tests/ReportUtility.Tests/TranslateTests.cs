/*
 * Checks TranslateXmlToHtml. Report XML and an XSLT stylesheet are written to a fresh temporary
 * folder, and the call is given the input, stylesheet and output paths. A result of 0 means
 * success and the HTML file holds the transform output, even when that output is empty. A missing
 * stylesheet gives a nonzero result and no output file.
 */
using System.IO;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.ReportUtility.Interop.Tests
{
    public class TranslateTests
    {
        /// <summary>
        /// An XSLT 1.0 stylesheet that writes the report name as a heading and each ReportText
        /// anywhere in the tree as a paragraph.
        /// </summary>
        private const string Stylesheet =
            "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">"
            + "<xsl:output method=\"html\"/>"
            + "<xsl:template match=\"/Report\"><html><body><h1><xsl:value-of select=\"@name\"/></h1>"
            + "<xsl:for-each select=\"//ReportText\"><p><xsl:value-of select=\".\"/></p></xsl:for-each></body></html></xsl:template>"
            + "</xsl:stylesheet>";

        [Fact]
        public void ReportXmlTranslatesToHtml()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            using Report report = new Report("Weekly");
            report.GetRootSection().AddChild(new ReportText("intro", "Sales & returns"));
            File.WriteAllText(Path.Combine(folder, "report.xml"), report.GenerateReportXml());
            File.WriteAllText(Path.Combine(folder, "report.xsl"), Stylesheet);

            using ReportUtility utility = new ReportUtility();
            int result = utility.TranslateXmlToHtml(Path.Combine(folder, "report.xml"), Path.Combine(folder, "report.xsl"),
                                                    Path.Combine(folder, "report.html"));

            Assert.Equal(0, result);
            string html = File.ReadAllText(Path.Combine(folder, "report.html"));
            Assert.Contains("<h1>Weekly</h1>", html);
            // The & in the report text is escaped again in the HTML output.
            Assert.Contains("<p>Sales &amp; returns</p>", html);

            // A result with nothing in it is still written, over the earlier HTML.
            File.WriteAllText(Path.Combine(folder, "report.xml"), new Report("Empty").GenerateReportXml());
            // The template now matches only a report whose section has child elements. The empty
            // report matches nothing, and its elements hold no text, so the output is empty and
            // replaces the earlier HTML.
            File.WriteAllText(Path.Combine(folder, "report.xsl"), Stylesheet.Replace("match=\"/Report\"", "match=\"/Report[ReportSection/*]\""));
            Assert.Equal(0, utility.TranslateXmlToHtml(Path.Combine(folder, "report.xml"), Path.Combine(folder, "report.xsl"),
                                                       Path.Combine(folder, "report.html")));
            Assert.Equal("", File.ReadAllText(Path.Combine(folder, "report.html")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MissingStylesheetGivesAnErrorAndNoHtml()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "report.xml"), new Report("Weekly").GenerateReportXml());

            using ReportUtility utility = new ReportUtility();
            int result = utility.TranslateXmlToHtml(Path.Combine(folder, "report.xml"), Path.Combine(folder, "missing.xsl"),
                                                    Path.Combine(folder, "report.html"));

            // A missing stylesheet gives a nonzero result, and no output file is created.
            Assert.NotEqual(0, result);
            Assert.False(File.Exists(Path.Combine(folder, "report.html")));
            Directory.Delete(folder, true);
        }
    }
}
