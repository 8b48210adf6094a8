using System;
using System.Runtime.InteropServices;

namespace Melmedex.ReportUtility.Interop
{
    using Melmedex.Utilities.Sdk;

    /// <summary>
    /// This class exposes the report methods required for the class ReportLink.
    /// </summary>
    [Published]
    public class ReportLink : ReportItem, IDisposable
    {
        #region Class Members

        #region UnManaged Methods
        /// <summary>
        /// P/Invoke entry points for the link item only. The shared item properties go through
        /// ReportItem.
        /// </summary>
        private class ReportLink_UnManaged
        {
            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CreateReportLink(IntPtr name, IntPtr resourceLocation);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTLINK_getResourceLocation(IntPtr ReportLink, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORTLINK_setResourceLocation(IntPtr ReportLink, IntPtr resourceLocation);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTLINK_generateReportXml(IntPtr ReportLink, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll")]
            public static extern void DisposeReportLink(IntPtr reportLinkPtr);
        }
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportLink"/> class.
        /// </summary>
        /// <param name="unmanagedObject">The unmanaged object.</param>
        internal ReportLink(IntPtr unmanagedObject)
        {
            // Wraps an existing native link, as ReportSection does when a child's type name
            // resolves to "ReportLink".
            _unmanagedObject = unmanagedObject;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportLink"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="resourceLocation">The resource location.</param>
        [Published]
        public ReportLink(string name, string resourceLocation)
        {
            IntPtr nativeValueName = Utils.GetStringPointerForParameter(name);
            IntPtr nativeValueSourceLocation = Utils.GetStringPointerForParameter(resourceLocation);
            // Both buffers stay allocated until CreateReportLink returns and are freed only
            // afterwards.
            _unmanagedObject = ReportLink_UnManaged.CreateReportLink(nativeValueName, nativeValueSourceLocation);
            Utils.FreeStringPointer(ref nativeValueName);
            Utils.FreeStringPointer(ref nativeValueSourceLocation);
        }

        #endregion


        /// <summary>
        /// Gets the resource location.
        /// </summary>
        /// <returns></returns>
        [Published]
        public string GetResourceLocation()
        {
            ResultString nativeValueResult = new ResultString();
            ReportLink_UnManaged.REPORTLINK_getResourceLocation(_unmanagedObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }

        /// <summary>
        /// Sets the resource location.
        /// </summary>
        /// <param name="resourceLocation">The resource location.</param>
        [Published]
        public void SetResourceLocation(string resourceLocation)
        {
            IntPtr nativeValueSourceLocation = Utils.GetStringPointerForParameter(resourceLocation);
            // The resource location buffer is valid only during this call.
            ReportLink_UnManaged.REPORTLINK_setResourceLocation(_unmanagedObject, nativeValueSourceLocation);
            Utils.FreeStringPointer(ref nativeValueSourceLocation);
        }

        /// <summary>
        /// Generates the report XML.
        /// </summary>
        /// <returns></returns>
        public override string generateReportXml()
        {
            ResultString nativeValueResult = new ResultString();
            // Overrides the empty ReportItem version, so a section child resolved as ReportLink
            // yields its native XML.
            ReportLink_UnManaged.REPORTLINK_generateReportXml(_unmanagedObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Releases the native link and zeroes the handle, so later calls pass IntPtr.Zero
            // instead of a freed pointer.
            ReportLink_UnManaged.DisposeReportLink(_unmanagedObject);
            _unmanagedObject = IntPtr.Zero;
        }
    }
}
