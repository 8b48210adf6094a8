// Report tables and their values.
#include "ReportUtility.h"

#include <stdexcept>

static void checkIndex(const char* what, int index, int count, bool adding)
{
    if (index < 0 || index > (adding ? count : count - 1))
    {
        throw std::out_of_range(std::string(what) + " index " + std::to_string(index) + " is out of range for " +
                                std::to_string(count) + " " + what + "s");
    }
}

static void checkValueCount(int count, int expected, const char* what)
{
    if (count != expected)
    {
        throw std::invalid_argument(std::to_string(count) + " values given for " + std::to_string(expected) + " " + what + "s");
    }
}

std::wstring ReportTableValue::generateReportXml() const
{
    return elementXml(L"ReportTableValue",
                      attributeXml(L"iconSourceLocation", iconSourceLocation) + attributeXml(L"iconAlternateText", iconAlternateText) +
                          attributeXml(L"hyperLink", hyperLink) + attributeXml(L"backgroundColor", backgroundColor) +
                          attributeXml(L"foregroundColor", foregroundColor) + attributeXml(L"isPreformatted", isPreformatted) +
                          attributeXml(L"isInnerHtml", isInnerHtml),
                      escapeXml(content, false));
}

std::wstring& ReportTable::columnName(int index)
{
    checkIndex("column", index, getColumnCount(), false);
    return columns[index];
}

void ReportTable::addColumn(int index, const std::wstring& name, ReportTableValue* const* values, int count)
{
    checkIndex("column", index, getColumnCount(), true);
    checkValueCount(count, getRowCount(), "row");
    columns.insert(columns.begin() + index, name);
    for (int i = 0; i < count; ++i)
    {
        rows[i].values.emplace(rows[i].values.begin() + index, values[i]);
    }
}

void ReportTable::removeColumn(int index)
{
    checkIndex("column", index, getColumnCount(), false);
    columns.erase(columns.begin() + index);
    for (Row& row : rows)
    {
        row.values.erase(row.values.begin() + index);
    }
}

void ReportTable::addRow(int index, ReportTableValue* const* values, int count)
{
    checkIndex("row", index, getRowCount(), true);
    checkValueCount(count, getColumnCount(), "column");
    Row row;
    for (int i = 0; i < count; ++i)
    {
        row.values.emplace_back(values[i]);
    }
    rows.insert(rows.begin() + index, std::move(row));
}

void ReportTable::removeRow(int index)
{
    checkIndex("row", index, getRowCount(), false);
    rows.erase(rows.begin() + index);
}

ReportTable::Row& ReportTable::row(int index)
{
    checkIndex("row", index, getRowCount(), false);
    return rows[index];
}

std::unique_ptr<ReportTableValue>& ReportTable::cell(int rowIndex, int columnIndex)
{
    checkIndex("column", columnIndex, getColumnCount(), false);
    return row(rowIndex).values[columnIndex];
}

ReportTableValue* ReportTable::getValue(int rowIndex, int columnIndex)
{
    return cell(rowIndex, columnIndex).get();
}

void ReportTable::setValue(int rowIndex, int columnIndex, ReportTableValue* value)
{
    std::unique_ptr<ReportTableValue>& replaced = cell(rowIndex, columnIndex);
    if (replaced.get() != value)
    {
        replaced.reset(value);
    }
}

std::wstring ReportTable::generateReportXml() const
{
    std::wstring content;
    for (const std::wstring& column : columns)
    {
        content += elementXml(L"Column", attributeXml(L"name", column), L"");
    }
    for (const Row& row : rows)
    {
        std::wstring cells;
        for (const auto& value : row.values)
        {
            cells += value->generateReportXml();
        }
        content += elementXml(L"Row",
                              attributeXml(L"id", row.id) + attributeXml(L"parentRowId", row.parentRowId) +
                                  attributeXml(L"backgroundColor", row.backgroundColor) + attributeXml(L"foregroundColor", row.foregroundColor),
                              cells);
    }
    return elementXml(L"ReportTable",
                      itemAttributes() + attributeXml(L"showHeaders", showHeaders) + attributeXml(L"isCollapsible", isCollapsible) +
                          attributeXml(L"nameHasEncoding", nameHasEncoding),
                      content);
}
