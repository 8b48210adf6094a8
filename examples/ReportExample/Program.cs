/*
 * Fills one section with text, an image, a link and a two-row table, attaches it under the
 * report's root section, then prints the report XML before the report is disposed.
 */
using System;
using Melmedex.ReportUtility.Interop;

// Builds a small report and prints its report XML.
using (Report report = new Report("Weekly"))
{
    ReportSection section = new ReportSection("Summary");
    section.AddChild(new ReportText("intro", "Sales & returns of the week"));
    section.AddChild(new ReportImage("logo", "logo.png"));
    section.AddChild(new ReportLink("home", "index.html"));

    ReportTable table = new ReportTable("totals");
    // Both columns start with no values; each row below passes two values, as many as there are
    // columns.
    table.AddColumn(0, "Item", new ReportTableValue[0]);
    table.AddColumn(1, "Count", new ReportTableValue[0]);
    table.AddRow(0, new[] { new ReportTableValue("Sold", null, null), new ReportTableValue("12", null, null) });
    table.AddRow(1, new[] { new ReportTableValue("Returned", null, null), new ReportTableValue("2", null, null) });
    section.AddChild(table);

    report.GetRootSection().AddChild(section);
    // Printing stays inside the using block, so it runs before disposal.
    Console.WriteLine(report.GenerateReportXml());
}
