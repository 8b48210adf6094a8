// Report XML and the items of a report: sections, texts, images and links.
#include "ReportUtility.h"

#include <algorithm>
#include <codecvt>
#include <locale>

std::wstring escapeXml(const std::wstring& value, bool attribute)
{
    std::wstring escaped;
    for (wchar_t c : value)
    {
        switch (c)
        {
        case L'&': escaped += L"&amp;"; break;
        case L'<': escaped += L"&lt;"; break;
        case L'>': escaped += L"&gt;"; break;
        case L'"': escaped += L"&quot;"; break;
        case L'\r': escaped += L"&#13;"; break;
        case L'\n': escaped += attribute ? L"&#10;" : L"\n"; break;
        case L'\t': escaped += attribute ? L"&#9;" : L"\t"; break;
        default: escaped += c;
        }
    }
    return escaped;
}

std::wstring attributeXml(const wchar_t* name, const std::wstring& value)
{
    return L" " + std::wstring(name) + L"=\"" + escapeXml(value, true) + L"\"";
}

std::wstring attributeXml(const wchar_t* name, bool value)
{
    return attributeXml(name, std::wstring(value ? L"true" : L"false"));
}

std::wstring elementXml(const wchar_t* name, const std::wstring& attributes, const std::wstring& content)
{
    std::wstring start = L"<" + std::wstring(name) + attributes;
    return content.empty() ? start + L"/>" : start + L">" + content + L"</" + name + L">";
}

// wchar_t holds UTF-32 here, as the C# side passes it.
using Utf8Converter = std::wstring_convert<std::codecvt_utf8<wchar_t>>;

std::string toUtf8(const std::wstring& value)
{
    return Utf8Converter("?", L"?").to_bytes(value);
}

std::wstring fromUtf8(const char* value)
{
    return value ? Utf8Converter("?", L"?").from_bytes(value) : L"";
}

std::wstring ReportItem::itemAttributes() const
{
    return attributeXml(L"name", name) + attributeXml(L"id", id) + attributeXml(L"anchorId", anchorId);
}

void ReportSection::addChild(ReportItem* child, int index)
{
    index = std::min(std::max(index, 0), getChildCount());
    children.emplace(children.begin() + index, child);
}

ReportItem* ReportSection::getChild(int index) const
{
    return index >= 0 && index < getChildCount() ? children[index].get() : nullptr;
}

ReportItem* ReportSection::removeChild(int index)
{
    ReportItem* child = getChild(index);
    if (child)
    {
        children[index].release();
        children.erase(children.begin() + index);
    }
    return child;
}

std::wstring ReportSection::generateReportXml() const
{
    std::wstring content;
    for (const auto& child : children)
    {
        content += child->generateReportXml();
    }
    return elementXml(L"ReportSection", itemAttributes(), content);
}

bool ReportSection::hasId(const std::wstring& componentId) const
{
    if (ReportItem::hasId(componentId))
    {
        return true;
    }
    for (const auto& child : children)
    {
        if (child->hasId(componentId))
        {
            return true;
        }
    }
    return false;
}

std::wstring ReportText::generateReportXml() const
{
    return elementXml(L"ReportText",
                      itemAttributes() + attributeXml(L"isPreformatted", isPreformatted) + attributeXml(L"isInnerHtml", isInnerHtml),
                      escapeXml(text, false));
}

std::wstring ReportImage::generateReportXml() const
{
    return elementXml(L"ReportImage", itemAttributes() + attributeXml(L"sourceLocation", sourceLocation), L"");
}

std::wstring ReportLink::generateReportXml() const
{
    return elementXml(L"ReportLink", itemAttributes() + attributeXml(L"resourceLocation", resourceLocation), L"");
}
