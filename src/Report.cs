using System;
using System.Runtime.InteropServices;

namespace Melmedex.ReportUtility.Interop
{
    using Melmedex.Utilities.Sdk;

    /// <summary>
    /// This class contains methods to create and manage reports
    /// </summary>
    [Published]
    public class Report : IDisposable
    {
        #region Class Members
        #region UnManaged Methods
        /// <summary>
        /// P/Invoke entry points into ReportUtility.dll for the report object. Text goes in as
        /// IntPtr buffers from Utils.GetStringPointerForParameter and comes back through a
        /// ResultString read by Utils.GetReturnString. CharSet has no effect on IntPtr arguments.
        /// </summary>
        private class Report_UnManaged
        {
            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CreateReport(IntPtr name);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CreateReportWithTime(IntPtr name, IntPtr date, IntPtr time);

            [DllImport("ReportUtility.dll")]
            public static extern IntPtr REPORT_getRootSection(IntPtr ReportObject);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORT_getFilePath(IntPtr ReportObject, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORT_getDate(IntPtr ReportObject, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORT_getTime(IntPtr ReportObject, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORT_setFilePath(IntPtr ReportObject, IntPtr path);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr REPORT_createReportFromFile(IntPtr path);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORT_generateReportXml(IntPtr ReportObject, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORT_loadReportFromXml(IntPtr ReportObject, IntPtr reportXML);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORT_loadReportFromXmlFile(IntPtr ReportObject, IntPtr xmlFile);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern bool REPORT_checkIfComponentDataExists(IntPtr ReportObject, IntPtr componentID);

            [DllImport("ReportUtility.dll")]
            public static extern void DisposeReport(IntPtr reportPtr);
        }
        #endregion

        /// <summary>
        /// Native report handle held by this wrapper. Dispose releases it and resets it to
        /// IntPtr.Zero.
        /// </summary>
        private IntPtr _reportObject;

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps a handle the native side already created, without creating another one. Dispose on
        /// this wrapper releases that handle.
        /// </summary>
        internal Report(IntPtr unmanagedReport)
        {
            _reportObject = unmanagedReport;
        }

        /// <summary>
        /// Constructor to create a report object
        /// </summary>
        [Published]
        public Report()
        {
            // IntPtr.Zero is passed instead of a name buffer, so the native report is created
            // without a name.
            _reportObject = Report_UnManaged.CreateReport(IntPtr.Zero);
        }

        /// <summary>
        /// Constructor to create a report object with intance Name
        /// </summary>
        /// <param name="name"></param>
        [Published]
        public Report(string name)
        {
            System.IntPtr nativeValue = Utils.GetStringPointerForParameter(name);
            // The name buffer is freed only after CreateReport returns, so the native side must
            // copy the text if it needs it later.
            _reportObject = Report_UnManaged.CreateReport(nativeValue);
            Utils.FreeStringPointer(ref nativeValue);
        }

        /// <summary>
        /// Constructor to create a report object with intance Name, date and time
        /// </summary>
        /// <param name="name"> name </param>
        /// <param name="date"> date </param>
        /// <param name="time"> time </param>
        [Published]
        public Report(string name, string date, string time)
        {
            System.IntPtr nativeValueName = Utils.GetStringPointerForParameter(name);
            System.IntPtr nativeValueDate = Utils.GetStringPointerForParameter(date);
            System.IntPtr nativeValueTime = Utils.GetStringPointerForParameter(time);

            // All three buffers stay allocated until CreateReportWithTime returns and are freed
            // only afterwards.
            _reportObject = Report_UnManaged.CreateReportWithTime(nativeValueName, nativeValueDate, nativeValueTime);

            Utils.FreeStringPointer(ref nativeValueName);
            Utils.FreeStringPointer(ref nativeValueDate);
            Utils.FreeStringPointer(ref nativeValueTime);
        }

        #endregion

        /// <summary>
        ///  Get the root Section of report, To add more elements to Report use this API and add children to rootSection
        /// </summary>
        /// <returns></returns>
        [Published]
        public ReportSection GetRootSection()
        {
            // Each call builds a new managed wrapper over the pointer the native report returns.
            // Nothing is copied on the managed side.
            return new ReportSection(Report_UnManaged.REPORT_getRootSection(_reportObject));
        }

        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <returns></returns>
        [Published]
        public string GetDate()
        {
            ResultString nativeValueResult = new ResultString();
            Report_UnManaged.REPORT_getDate(_reportObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <returns></returns>
        [Published]
        public string GetTime()
        {
            ResultString nativeValueResult = new ResultString();
            Report_UnManaged.REPORT_getTime(_reportObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }

        /// <summary>
        /// Gets the file path.
        /// </summary>
        /// <returns></returns>
        [Published]
        public string GetFilePath()
        {
            ResultString nativeValueResult = new ResultString();
            Report_UnManaged.REPORT_getFilePath(_reportObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }

        /// <summary>
        /// Sets the file path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void setFilePath(string path)
        {
            System.IntPtr nativeValue = Utils.GetStringPointerForParameter(path);
            // The path buffer stays valid only for the duration of this call.
            Report_UnManaged.REPORT_setFilePath(_reportObject, nativeValue);
            Utils.FreeStringPointer(ref nativeValue);
        }

        /// <summary>
        /// Creates a report from file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static Report createReportFromFile(string path)
        {
            System.IntPtr nativeValue = Utils.GetStringPointerForParameter(path);
            // The returned handle is wrapped through the internal constructor, so the caller owns
            // this Report and is expected to Dispose it. The path buffer is freed only after the
            // native call has returned.
            Report report = new Report(Report_UnManaged.REPORT_createReportFromFile(nativeValue));
            Utils.FreeStringPointer(ref nativeValue);
            return report;
        }

        /// <summary>
        /// Generates the report XML.
        /// </summary>
        /// <returns></returns>
        [Published]
        public string GenerateReportXml()
        {
            ResultString nativeValueResult = new ResultString();
            Report_UnManaged.REPORT_generateReportXml(_reportObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }

        /// <summary>
        /// Loads the report from XML.
        /// </summary>
        /// <param name="reportXml">The report XML.</param>
        [Published]
        public void LoadReportFromXml(string reportXml)
        {
            IntPtr nativeValueString = Utils.GetStringPointerForParameter(reportXml);
            // The XML text is handed over as one buffer and freed as soon as the call returns.
            Report_UnManaged.REPORT_loadReportFromXml(_reportObject, nativeValueString);
            Utils.FreeStringPointer(ref nativeValueString);
        }

        /// <summary>
        /// Checks if component data exists.
        /// </summary>
        /// <param name="componentID">The component identifier.</param>
        /// <returns></returns>
        [Published]
        public bool CheckIfComponentDataExists(string componentID)
        {
            // The id buffer is freed before the result is returned, so the status is captured
            // first.
            IntPtr nativeValueString = Utils.GetStringPointerForParameter(componentID);
            bool status = Report_UnManaged.REPORT_checkIfComponentDataExists(_reportObject, 
                                                                             nativeValueString);
            Utils.FreeStringPointer(ref nativeValueString);
            return status;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // After DisposeReport the field is reset to IntPtr.Zero, so a later call on this
            // object passes a null handle rather than the freed pointer.
            Report_UnManaged.DisposeReport(_reportObject);
            _reportObject = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }
    }
}
