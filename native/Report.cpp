// Reports: their report XML, and loading report XML back with libxml2.
#include "ReportUtility.h"

#include <ctime>
#include <cwchar>
#include <stdexcept>

#include <libxml/parser.h>
#include <libxml/tree.h>

static const int parseOptions = XML_PARSE_NONET | XML_PARSE_NOERROR | XML_PARSE_NOWARNING;

Report::Report(const std::wstring& name) : name(name), root(L"")
{
    std::time_t now = std::time(nullptr);
    std::tm local;
    localtime_r(&now, &local);
    wchar_t buffer[16];
    std::wcsftime(buffer, 16, L"%Y-%m-%d", &local);
    date = buffer;
    std::wcsftime(buffer, 16, L"%H:%M:%S", &local);
    time = buffer;
}

std::wstring Report::generateReportXml() const
{
    return elementXml(L"Report", attributeXml(L"name", name) + attributeXml(L"date", date) + attributeXml(L"time", time),
                      root.generateReportXml());
}

static bool named(const xmlNode* node, const char* name)
{
    return node->type == XML_ELEMENT_NODE && xmlStrEqual(node->name, BAD_CAST name);
}

static std::wstring attributeOf(xmlNode* node, const char* name)
{
    xmlChar* value = node ? xmlGetProp(node, BAD_CAST name) : nullptr;
    std::wstring result = fromUtf8(reinterpret_cast<const char*>(value));
    xmlFree(value);
    return result;
}

static bool flagOf(xmlNode* node, const char* name, bool defaultValue)
{
    std::wstring value = attributeOf(node, name);
    return value.empty() ? defaultValue : value == L"true";
}

static std::wstring contentOf(xmlNode* node)
{
    xmlChar* content = xmlNodeGetContent(node);
    std::wstring result = fromUtf8(reinterpret_cast<const char*>(content));
    xmlFree(content);
    return result;
}

static void readItemAttributes(ReportItem& item, xmlNode* node)
{
    item.name = attributeOf(node, "name");
    item.id = attributeOf(node, "id");
    item.anchorId = attributeOf(node, "anchorId");
}

static ReportTableValue* readValue(xmlNode* node)
{
    ReportTableValue* value = new ReportTableValue(contentOf(node), attributeOf(node, "iconSourceLocation"), attributeOf(node, "iconAlternateText"));
    value->hyperLink = attributeOf(node, "hyperLink");
    value->backgroundColor = attributeOf(node, "backgroundColor");
    value->foregroundColor = attributeOf(node, "foregroundColor");
    value->isPreformatted = flagOf(node, "isPreformatted", false);
    value->isInnerHtml = flagOf(node, "isInnerHtml", false);
    return value;
}

static void readTable(ReportTable& table, xmlNode* node)
{
    table.showHeaders = flagOf(node, "showHeaders", true);
    table.isCollapsible = flagOf(node, "isCollapsible", false);
    table.nameHasEncoding = flagOf(node, "nameHasEncoding", false);
    for (xmlNode* child = node->children; child; child = child->next)
    {
        std::vector<ReportTableValue*> values;
        try
        {
            if (named(child, "Column"))
            {
                table.addColumn(table.getColumnCount(), attributeOf(child, "name"), nullptr, 0);
            }
            else if (named(child, "Row"))
            {
                for (xmlNode* cell = child->children; cell; cell = cell->next)
                {
                    if (named(cell, "ReportTableValue"))
                    {
                        values.push_back(readValue(cell));
                    }
                }
                table.addRow(table.getRowCount(), values.data(), static_cast<int>(values.size()));
                ReportTable::Row& row = table.row(table.getRowCount() - 1);
                row.id = attributeOf(child, "id");
                row.parentRowId = attributeOf(child, "parentRowId");
                row.backgroundColor = attributeOf(child, "backgroundColor");
                row.foregroundColor = attributeOf(child, "foregroundColor");
            }
        }
        catch (const std::invalid_argument&)
        {
            // A column or row that doesn't fit the table is left out.
            for (ReportTableValue* value : values)
            {
                delete value;
            }
        }
    }
}

static void readSection(ReportSection& section, xmlNode* node);

static ReportItem* readItem(xmlNode* node)
{
    ReportItem* item = nullptr;
    if (named(node, "ReportSection"))
    {
        ReportSection* section = new ReportSection(L"");
        readSection(*section, node);
        item = section;
    }
    else if (named(node, "ReportText"))
    {
        ReportText* text = new ReportText(L"", contentOf(node));
        text->isPreformatted = flagOf(node, "isPreformatted", false);
        text->isInnerHtml = flagOf(node, "isInnerHtml", false);
        item = text;
    }
    else if (named(node, "ReportImage"))
    {
        item = new ReportImage(L"", attributeOf(node, "sourceLocation"));
    }
    else if (named(node, "ReportLink"))
    {
        item = new ReportLink(L"", attributeOf(node, "resourceLocation"));
    }
    else if (named(node, "ReportTable"))
    {
        ReportTable* table = new ReportTable(L"");
        readTable(*table, node);
        item = table;
    }
    if (item)
    {
        readItemAttributes(*item, node);
    }
    return item;
}

static void readSection(ReportSection& section, xmlNode* node)
{
    for (xmlNode* child = node ? node->children : nullptr; child; child = child->next)
    {
        if (ReportItem* item = readItem(child))
        {
            section.addChild(item, section.getChildCount());
        }
    }
}

// Makes the report hold the document, keeping its root section object; no
// document, or one that isn't a report, leaves the report as it was.
static void readDocument(Report& report, xmlDoc* document)
{
    xmlNode* node = xmlDocGetRootElement(document);
    if (!node || !named(node, "Report"))
    {
        xmlFreeDoc(document);
        return;
    }
    report.name = attributeOf(node, "name");
    report.date = attributeOf(node, "date");
    report.time = attributeOf(node, "time");
    xmlNode* section = node->children;
    while (section && !named(section, "ReportSection"))
    {
        section = section->next;
    }
    report.root.removeAllChildren();
    readItemAttributes(report.root, section);
    readSection(report.root, section);
    xmlFreeDoc(document);
}

void Report::loadReportXml(const std::wstring& xml)
{
    std::string text = toUtf8(xml);
    readDocument(*this, xmlReadMemory(text.data(), static_cast<int>(text.size()), nullptr, "UTF-8", parseOptions));
}

void Report::loadReportFile(const std::wstring& path)
{
    readDocument(*this, xmlReadFile(toUtf8(path).c_str(), nullptr, parseOptions));
}
