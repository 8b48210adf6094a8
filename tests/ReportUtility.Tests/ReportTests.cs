/*
 * Checks the object API of reports and sections. This covers a date and time that are either given
 * or taken from the clock, and children reached through the root section that stay the same live
 * items. It also covers insertion at an index with typed retrieval, the exact XML emitted with its
 * attribute order and escaping, and string passing for null, empty and non-ASCII text.
 */
using System;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.ReportUtility.Interop.Tests
{
    public class ReportTests
    {
        [Fact]
        public void ReportKeepsGivenDateAndTimeOrTakesTheClock()
        {
            using Report given = new Report("Weekly", "2026-12-10", "09:30:00");
            Assert.Equal("2026-12-10", given.GetDate());
            Assert.Equal("09:30:00", given.GetTime());

            using Report dated = new Report("Now");
            // ParseExact throws unless GetDate and GetTime produce exactly the "yyyy-MM-dd" and
            // "HH:mm:ss" forms.
            DateTime stamp = DateTime.ParseExact(dated.GetDate() + " " + dated.GetTime(), "yyyy-MM-dd HH:mm:ss", null);
            // The lower bound of -1 allows for the stamp being cut to whole seconds; the upper
            // bound allows up to a minute of test run time.
            Assert.InRange((DateTime.Now - stamp).TotalSeconds, -1, 60);
        }

        [Fact]
        public void ItemsAddedThroughTheRootSectionAreInTheReport()
        {
            using Report report = new Report("Weekly");
            ReportSection section = new ReportSection("Summary");
            section.SetId("summary");
            section.SetAnchorId("top");
            section.AddChild(new ReportText("intro", "hello"));
            report.GetRootSection().AddChild(section);

            ReportSection child = (ReportSection)report.GetRootSection().GetChild(0);
            child.SetName("Renamed");
            ReportSection again = (ReportSection)report.GetRootSection().GetChild(0);
            Assert.Equal("Renamed", again.GetName());
            Assert.Equal("summary", again.GetId());
            Assert.Equal("top", again.GetAnchorId());
            Assert.Equal("hello", ((ReportText)again.GetChild(0)).GetText());
        }

        [Fact]
        public void ChildrenAreInsertedAtTheirIndexAndComeBackAsTheirType()
        {
            using ReportSection section = new ReportSection("s");
            section.AddChild(new ReportText("text", "t"));
            section.AddChild(new ReportLink("link", "index.html"));
            // Text and link sit at 0 and 1, so the image goes in between them. Inserting the inner
            // section at 0 then gives inner, text, image, link, which puts the link at index 3.
            section.AddChild(new ReportImage("image", "logo.png"), 1);
            section.AddChild(new ReportSection("inner"), 0);

            Assert.Equal(4, section.GetChildCount());
            Assert.IsType<ReportSection>(section.GetChild(0));
            Assert.IsType<ReportText>(section.GetChild(1));
            Assert.Equal("logo.png", Assert.IsType<ReportImage>(section.GetChild(2)).GetSourceLocation());

            using ReportLink removed = Assert.IsType<ReportLink>(section.RemoveChild(3));
            Assert.Equal("index.html", removed.GetResourceLocation());
            Assert.Equal(3, section.GetChildCount());

            section.removeAllChildren();
            Assert.Equal(0, section.GetChildCount());
        }

        [Fact]
        public void ReportXmlHoldsEveryItemInOrder()
        {
            using Report report = new Report("Weekly", "2026-12-10", "09:30:00");
            ReportText text = new ReportText("intro", "a & b");
            text.SetIsPreformatted(true);
            text.SetId("t1");
            report.GetRootSection().AddChild(text);
            report.GetRootSection().AddChild(new ReportImage("logo", "logo.png"));
            report.GetRootSection().AddChild(new ReportLink("home", "index.html"));

            // The root section is always written, here with empty name, id and anchorId.
            // Attributes come in a fixed order, images and links are self-closing, and the & in
            // the text becomes &amp;.
            Assert.Equal("<Report name=\"Weekly\" date=\"2026-12-10\" time=\"09:30:00\"><ReportSection name=\"\" id=\"\" anchorId=\"\">"
                + "<ReportText name=\"intro\" id=\"t1\" anchorId=\"\" isPreformatted=\"true\" isInnerHtml=\"false\">a &amp; b</ReportText>"
                + "<ReportImage name=\"logo\" id=\"\" anchorId=\"\" sourceLocation=\"logo.png\"/>"
                + "<ReportLink name=\"home\" id=\"\" anchorId=\"\" resourceLocation=\"index.html\"/></ReportSection></Report>",
                report.GenerateReportXml());
        }

        [Fact]
        public void XmlEscapesMarkupInTextAndAttributes()
        {
            using ReportText text = new ReportText("say \"<hi>\"\n", "x < y > z & \"w\"");
            // In attributes, quotes and angle brackets are escaped and the newline becomes &#10;.
            // Element text also escapes quotes as &quot;.
            Assert.Equal("<ReportText name=\"say &quot;&lt;hi&gt;&quot;&#10;\" id=\"\" anchorId=\"\" isPreformatted=\"false\" isInnerHtml=\"false\">"
                + "x &lt; y &gt; z &amp; &quot;w&quot;</ReportText>", text.generateReportXml());
        }

        [Fact]
        public void StringsPassInAndOutIntact()
        {
            using ReportText text = new ReportText(null, "");
            Assert.Equal("", text.GetName());
            Assert.Equal("", text.GetText());

            // Multi-byte characters, including an emoji that needs a surrogate pair in UTF-16,
            // must pass through unchanged.
            text.SetText("Grüße 😀 日本");
            Assert.Equal("Grüße 😀 日本", text.GetText());
            text.SetText(null);
            Assert.Equal("", text.GetText());
        }
    }
}
