// The C entry points that the C# classes of Melmedex.ReportUtility.Interop
// call through P/Invoke, each named as its DllImport. Strings come in as
// NUL-terminated wchar_t (NULL for null and ""), and go out in a
// ResultString that the caller frees with FreeArrayMemory.
#include "ReportUtility.h"

#include <cstdint>
#include <cstdlib>
#include <cstring>
#include <cwchar>
#include <stdexcept>
#include <typeinfo>

struct ResultString
{
    wchar_t* returnString;
    int32_t returnSize;
};

struct ExceptionHelper
{
    int32_t errorOccured;
    ResultString resultMessage;
};

static std::wstring str(const wchar_t* value)
{
    return value ? value : L"";
}

static void setResult(ResultString* result, const std::wstring& value)
{
    result->returnString = static_cast<wchar_t*>(std::malloc((value.size() + 1) * sizeof(wchar_t)));
    std::wmemcpy(result->returnString, value.c_str(), value.size() + 1);
    result->returnSize = static_cast<int32_t>(value.size());
}

// Runs an action of a table, turning what it throws into the caller's ExceptionHelper.
template <typename Action>
static void guarded(ExceptionHelper* helper, Action action)
{
    try
    {
        action();
    }
    catch (const std::exception& error)
    {
        std::string message = error.what();
        helper->errorOccured = 1;
        setResult(&helper->resultMessage, std::wstring(message.begin(), message.end()));
    }
}

// Names the child's class in the caller's buffer of 32 characters.
static ReportItem* typed(ReportItem* child, char* typeName)
{
    std::strncpy(typeName, child ? typeid(*child).name() : "", 31);
    typeName[31] = '\0';
    return child;
}

#define STRING_PROPERTY(PREFIX, Type, Name, member) \
    void PREFIX##_get##Name(Type* object, ResultString* result) { setResult(result, object->member); } \
    void PREFIX##_set##Name(Type* object, const wchar_t* value) { object->member = str(value); }

#define BOOL_PROPERTY(PREFIX, Type, Name, member) \
    bool PREFIX##_get##Name(Type* object) { return object->member; } \
    void PREFIX##_set##Name(Type* object, bool value) { object->member = value; }

#define ROW_PROPERTY(Name, member) \
    void REPORTTABLE_getRow##Name(ReportTable* table, int32_t index, ExceptionHelper* helper, ResultString* result) \
    { \
        std::wstring value; \
        guarded(helper, [&] { value = table->row(index).member; }); \
        setResult(result, value); \
    } \
    void REPORTTABLE_setRow##Name(ReportTable* table, int32_t index, const wchar_t* value, ExceptionHelper* helper) \
    { \
        guarded(helper, [&] { table->row(index).member = str(value); }); \
    }

#define GENERATE_XML(PREFIX, Type) \
    void PREFIX##_generateReportXml(Type* object, ResultString* result) { setResult(result, object->generateReportXml()); }

extern "C" {

void* AllocateString(int32_t size) { return std::malloc(size); }
void FreeArrayMemory(void* array) { std::free(array); }

// Report
Report* CreateReport(const wchar_t* name) { return new Report(str(name)); }
Report* CreateReportWithTime(const wchar_t* name, const wchar_t* date, const wchar_t* time)
{
    return new Report(str(name), str(date), str(time));
}
Report* REPORT_createReportFromFile(const wchar_t* path)
{
    Report* report = new Report(L"");
    report->filePath = str(path);
    report->loadReportFile(report->filePath);
    return report;
}
ReportSection* REPORT_getRootSection(Report* report) { return &report->root; }
void REPORT_getDate(Report* report, ResultString* result) { setResult(result, report->date); }
void REPORT_getTime(Report* report, ResultString* result) { setResult(result, report->time); }
STRING_PROPERTY(REPORT, Report, FilePath, filePath)
GENERATE_XML(REPORT, Report)
void REPORT_loadReportFromXml(Report* report, const wchar_t* reportXml) { report->loadReportXml(str(reportXml)); }
int32_t REPORT_checkIfComponentDataExists(Report* report, const wchar_t* componentId)
{
    return report->checkIfComponentDataExists(str(componentId)) ? 1 : 0;
}
void DisposeReport(Report* report) { delete report; }

// ReportItem
STRING_PROPERTY(REPORTITEM, ReportItem, Name, name)
STRING_PROPERTY(REPORTITEM, ReportItem, AnchorId, anchorId)
STRING_PROPERTY(REPORTITEM, ReportItem, Id, id)

// ReportSection
ReportSection* CreateReportSection(const wchar_t* name) { return new ReportSection(str(name)); }
int32_t REPORTSECTION_getChildCount(ReportSection* section) { return section->getChildCount(); }
void REPORTSECTION_addChild(ReportSection* section, ReportItem* child) { section->addChild(child, section->getChildCount()); }
void REPORTSECTION_addChildAtIndex(ReportSection* section, ReportItem* child, int32_t index) { section->addChild(child, index); }
ReportItem* REPORTSECTION_getChild(ReportSection* section, int32_t index, char* typeName)
{
    return typed(section->getChild(index), typeName);
}
ReportItem* REPORTSECTION_removeChild(ReportSection* section, int32_t index, char* typeName)
{
    return typed(section->removeChild(index), typeName);
}
void REPORTSECTION_removeAllChildren(ReportSection* section) { section->removeAllChildren(); }
GENERATE_XML(REPORTSECTION, ReportSection)
void DisposeReportSection(ReportSection* section) { delete section; }

// ReportText
ReportText* CreateReportText(const wchar_t* name, const wchar_t* text) { return new ReportText(str(name), str(text)); }
STRING_PROPERTY(REPORTTEXT, ReportText, Text, text)
BOOL_PROPERTY(REPORTTEXT, ReportText, IsPreformatted, isPreformatted)
BOOL_PROPERTY(REPORTTEXT, ReportText, IsInnerHtml, isInnerHtml)
GENERATE_XML(REPORTTEXT, ReportText)
void DisposeReportText(ReportText* text) { delete text; }

// ReportImage
ReportImage* CreateReportImage(const wchar_t* name, const wchar_t* sourceLocation)
{
    return new ReportImage(str(name), str(sourceLocation));
}
STRING_PROPERTY(REPORTIMAGE, ReportImage, SourceLocation, sourceLocation)
GENERATE_XML(REPORTIMAGE, ReportImage)
void DisposeReportImage(ReportImage* image) { delete image; }

// ReportLink
ReportLink* CreateReportLink(const wchar_t* name, const wchar_t* resourceLocation)
{
    return new ReportLink(str(name), str(resourceLocation));
}
STRING_PROPERTY(REPORTLINK, ReportLink, ResourceLocation, resourceLocation)
GENERATE_XML(REPORTLINK, ReportLink)
void DisposeReportLink(ReportLink* link) { delete link; }

// ReportTableValue
ReportTableValue* CreateReportTableValue(const wchar_t* content, const wchar_t* iconSourceLocation, const wchar_t* iconAlternateText)
{
    return new ReportTableValue(str(content), str(iconSourceLocation), str(iconAlternateText));
}
STRING_PROPERTY(REPORTTABLEVALUE, ReportTableValue, Content, content)
STRING_PROPERTY(REPORTTABLEVALUE, ReportTableValue, IconSourceLocation, iconSourceLocation)
STRING_PROPERTY(REPORTTABLEVALUE, ReportTableValue, IconAlternateText, iconAlternateText)
STRING_PROPERTY(REPORTTABLEVALUE, ReportTableValue, HyperLink, hyperLink)
STRING_PROPERTY(REPORTTABLEVALUE, ReportTableValue, BackgroundColor, backgroundColor)
STRING_PROPERTY(REPORTTABLEVALUE, ReportTableValue, ForegroundColor, foregroundColor)
BOOL_PROPERTY(REPORTTABLEVALUE, ReportTableValue, IsPreformatted, isPreformatted)
BOOL_PROPERTY(REPORTTABLEVALUE, ReportTableValue, IsInnerHtml, isInnerHtml)
void DisposeReportTableValue(ReportTableValue* value) { delete value; }

// ReportTable
ReportTable* CreateReportTable(const wchar_t* name) { return new ReportTable(str(name)); }
int32_t REPORTTABLE_getColumnCount(ReportTable* table) { return table->getColumnCount(); }
int32_t REPORTTABLE_getRowCount(ReportTable* table) { return table->getRowCount(); }
void REPORTTABLE_getColumnName(ReportTable* table, int32_t index, ExceptionHelper* helper, ResultString* result)
{
    std::wstring name;
    guarded(helper, [&] { name = table->columnName(index); });
    setResult(result, name);
}
void REPORTTABLE_setColumnName(ReportTable* table, int32_t index, const wchar_t* name, ExceptionHelper* helper)
{
    guarded(helper, [&] { table->columnName(index) = str(name); });
}
void REPORTTABLE_addColumn(ReportTable* table, int32_t index, const wchar_t* name, ReportTableValue** values, int32_t count,
                           ExceptionHelper* helper)
{
    guarded(helper, [&] { table->addColumn(index, str(name), values, count); });
}
void REPORTTABLE_removeColumn(ReportTable* table, int32_t index, ExceptionHelper* helper)
{
    guarded(helper, [&] { table->removeColumn(index); });
}
void REPORTTABLE_addRow(ReportTable* table, int32_t index, ReportTableValue** values, int32_t count, ExceptionHelper* helper)
{
    guarded(helper, [&] { table->addRow(index, values, count); });
}
void REPORTTABLE_removeRow(ReportTable* table, int32_t index, ExceptionHelper* helper)
{
    guarded(helper, [&] { table->removeRow(index); });
}
ReportTableValue* REPORTTABLE_getValue(ReportTable* table, int32_t rowIndex, int32_t columnIndex, ExceptionHelper* helper)
{
    ReportTableValue* value = nullptr;
    guarded(helper, [&] { value = table->getValue(rowIndex, columnIndex); });
    return value;
}
void REPORTTABLE_setValue(ReportTable* table, int32_t rowIndex, int32_t columnIndex, ReportTableValue* value, ExceptionHelper* helper)
{
    guarded(helper, [&] { table->setValue(rowIndex, columnIndex, value); });
}
ROW_PROPERTY(Id, id)
ROW_PROPERTY(ParentRowId, parentRowId)
ROW_PROPERTY(BackgroundColor, backgroundColor)
ROW_PROPERTY(ForegroundColor, foregroundColor)
BOOL_PROPERTY(REPORTTABLE, ReportTable, ShowHeaders, showHeaders)
BOOL_PROPERTY(REPORTTABLE, ReportTable, IsCollapsible, isCollapsible)
BOOL_PROPERTY(REPORTTABLE, ReportTable, NameHasEncoding, nameHasEncoding)
GENERATE_XML(REPORTTABLE, ReportTable)
void DisposeReportTable(ReportTable* table) { delete table; }

// ReportUtility
ReportUtility* CreateReportUtility() { return new ReportUtility(); }
int32_t REPORTUTILITY_TranslateXmlToHtml(ReportUtility* utility, const wchar_t* xmlFilePath, const wchar_t* xslFilePath,
                                         const wchar_t* htmlFilePath)
{
    return utility->translateXmlToHtml(str(xmlFilePath), str(xslFilePath), str(htmlFilePath));
}
void DisposeReportUtility(ReportUtility* utility) { delete utility; }
}
