// The native ReportUtility library: the report tree, its report XML, and the
// translation of report XML into HTML. Exports.cpp holds the C entry points
// that the C# classes of Melmedex.ReportUtility.Interop call.
#ifndef REPORTUTILITY_H
#define REPORTUTILITY_H

#include <memory>
#include <string>
#include <vector>

// Report XML, written by every class of the tree. An attribute escapes line breaks and tabs too.
std::wstring escapeXml(const std::wstring& value, bool attribute);
std::wstring attributeXml(const wchar_t* name, const std::wstring& value);
std::wstring attributeXml(const wchar_t* name, bool value);
std::wstring elementXml(const wchar_t* name, const std::wstring& attributes, const std::wstring& content);
std::string toUtf8(const std::wstring& value);
std::wstring fromUtf8(const char* value);

// The base of every item of a report.
class ReportItem
{
public:
    explicit ReportItem(const std::wstring& name) : name(name) {}
    virtual ~ReportItem() = default;
    virtual std::wstring generateReportXml() const = 0;
    virtual bool hasId(const std::wstring& componentId) const { return id == componentId; }

    std::wstring name;
    std::wstring anchorId;
    std::wstring id;

protected:
    std::wstring itemAttributes() const;
};

// A section owns its children, in their order.
class ReportSection : public ReportItem
{
public:
    using ReportItem::ReportItem;
    int getChildCount() const { return static_cast<int>(children.size()); }
    void addChild(ReportItem* child, int index);
    ReportItem* getChild(int index) const;
    ReportItem* removeChild(int index);
    void removeAllChildren() { children.clear(); }
    std::wstring generateReportXml() const override;
    bool hasId(const std::wstring& componentId) const override;

private:
    std::vector<std::unique_ptr<ReportItem>> children;
};

class ReportText : public ReportItem
{
public:
    ReportText(const std::wstring& name, const std::wstring& text) : ReportItem(name), text(text) {}
    std::wstring generateReportXml() const override;

    std::wstring text;
    bool isPreformatted = false;
    bool isInnerHtml = false;
};

class ReportImage : public ReportItem
{
public:
    ReportImage(const std::wstring& name, const std::wstring& sourceLocation) : ReportItem(name), sourceLocation(sourceLocation) {}
    std::wstring generateReportXml() const override;

    std::wstring sourceLocation;
};

class ReportLink : public ReportItem
{
public:
    ReportLink(const std::wstring& name, const std::wstring& resourceLocation) : ReportItem(name), resourceLocation(resourceLocation) {}
    std::wstring generateReportXml() const override;

    std::wstring resourceLocation;
};

// A cell of a report table.
class ReportTableValue
{
public:
    ReportTableValue(const std::wstring& content, const std::wstring& iconSourceLocation, const std::wstring& iconAlternateText)
        : content(content), iconSourceLocation(iconSourceLocation), iconAlternateText(iconAlternateText) {}
    std::wstring generateReportXml() const;

    std::wstring content;
    std::wstring iconSourceLocation;
    std::wstring iconAlternateText;
    std::wstring hyperLink;
    std::wstring backgroundColor;
    std::wstring foregroundColor;
    bool isPreformatted = false;
    bool isInnerHtml = false;
};

// A table owns its values. Its methods throw std::out_of_range for a wrong
// index and std::invalid_argument for a wrong number of values, and then
// leave the table as it was.
class ReportTable : public ReportItem
{
public:
    struct Row
    {
        std::wstring id;
        std::wstring parentRowId;
        std::wstring backgroundColor;
        std::wstring foregroundColor;
        std::vector<std::unique_ptr<ReportTableValue>> values;
    };

    using ReportItem::ReportItem;
    int getColumnCount() const { return static_cast<int>(columns.size()); }
    int getRowCount() const { return static_cast<int>(rows.size()); }
    std::wstring& columnName(int index);
    void addColumn(int index, const std::wstring& name, ReportTableValue* const* values, int count);
    void removeColumn(int index);
    void addRow(int index, ReportTableValue* const* values, int count);
    void removeRow(int index);
    Row& row(int index);
    ReportTableValue* getValue(int rowIndex, int columnIndex);
    void setValue(int rowIndex, int columnIndex, ReportTableValue* value);
    std::wstring generateReportXml() const override;

    bool showHeaders = true;
    bool isCollapsible = false;
    bool nameHasEncoding = false;

private:
    std::unique_ptr<ReportTableValue>& cell(int rowIndex, int columnIndex);

    std::vector<std::wstring> columns;
    std::vector<Row> rows;
};

// A report: its name, date and time, and the one root section that holds its items.
class Report
{
public:
    explicit Report(const std::wstring& name); // dated with the current local date and time
    Report(const std::wstring& name, const std::wstring& date, const std::wstring& time)
        : name(name), date(date), time(time), root(L"") {}
    std::wstring generateReportXml() const;
    void loadReportXml(const std::wstring& xml);
    void loadReportFile(const std::wstring& path);
    bool checkIfComponentDataExists(const std::wstring& componentId) const { return root.hasId(componentId); }

    std::wstring name;
    std::wstring date;
    std::wstring time;
    std::wstring filePath;
    ReportSection root;
};

// Translates report XML into HTML with an XSLT 1.0 stylesheet.
class ReportUtility
{
public:
    int translateXmlToHtml(const std::wstring& xmlFilePath, const std::wstring& xslFilePath, const std::wstring& htmlFilePath) const;
};

#endif
