// Translation of report XML into HTML with libxslt.
#include "ReportUtility.h"

#include <cstdio>

#include <libxml/parser.h>
#include <libxslt/transform.h>
#include <libxslt/xsltutils.h>

int ReportUtility::translateXmlToHtml(const std::wstring& xmlFilePath, const std::wstring& xslFilePath, const std::wstring& htmlFilePath) const
{
    xsltStylesheetPtr stylesheet = xsltParseStylesheetFile(BAD_CAST toUtf8(xslFilePath).c_str());
    if (!stylesheet)
    {
        return 1;
    }
    int status = 2;
    xmlDocPtr document = xmlReadFile(toUtf8(xmlFilePath).c_str(), nullptr, XML_PARSE_NONET);
    if (document)
    {
        xmlDocPtr result = xsltApplyStylesheet(stylesheet, document, nullptr);
        status = 3;
        if (result)
        {
            // Opened here, so that an empty result still writes an (empty) HTML file.
            FILE* html = std::fopen(toUtf8(htmlFilePath).c_str(), "wb");
            int written = html ? xsltSaveResultToFile(html, result, stylesheet) : -1;
            status = html && std::fclose(html) == 0 && written >= 0 ? 0 : 4;
            xmlFreeDoc(result);
        }
        xmlFreeDoc(document);
    }
    xsltFreeStylesheet(stylesheet);
    return status;
}
