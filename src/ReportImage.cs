using System;
using System.Runtime.InteropServices;

namespace Melmedex.ReportUtility.Interop
{
    using Melmedex.Utilities.Sdk;

    /// <summary>
    /// This class exposes the report methods required for the class ReportImage.
    /// </summary>
    [Published]
    public class ReportImage : ReportItem, IDisposable
    {
        #region Class Members

        #region UnManaged Methods
        /// <summary>
        /// P/Invoke entry points for the image item only. Name, anchor id and id are shared with
        /// every item and go through ReportItem.
        /// </summary>
        private class ReportImage_UnManaged
        {
            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CreateReportImage(IntPtr name, IntPtr value);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTIMAGE_getSourceLocation(IntPtr ReportImage, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORTIMAGE_setSourceLocation(IntPtr ReportImage, IntPtr sourceLocationValue);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORTIMAGE_generateReportXml(IntPtr ReportImage, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll")]
            public static extern void DisposeReportImage(IntPtr reportImagePtr);
        }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportImage"/> class.
        /// </summary>
        /// <param name="unmanagedObject">The unmanaged object.</param>
        internal ReportImage(IntPtr unmanagedObject)
        {
            // Wraps an existing native image, as ReportSection does when GetChild or RemoveChild
            // reports a "ReportImage" type name.
            _unmanagedObject = unmanagedObject;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportImage"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="sourceLocation">The source location.</param>
        [Published]
        public ReportImage(string name, string sourceLocation)
        {
            IntPtr nativeValueName = Utils.GetStringPointerForParameter(name);
            IntPtr nativeValueSourceLocation = Utils.GetStringPointerForParameter(sourceLocation);
            // Both text buffers must stay allocated until CreateReportImage returns; they are
            // freed only afterwards.
            _unmanagedObject = ReportImage_UnManaged.CreateReportImage(nativeValueName, nativeValueSourceLocation);
            Utils.FreeStringPointer(ref nativeValueName);
            Utils.FreeStringPointer(ref nativeValueSourceLocation);
        }

        #endregion

        /// <summary>
        /// Gets the source location.
        /// </summary>
        /// <returns></returns>
        [Published]
        public string GetSourceLocation()
        {
            ResultString nativeValueResult = new ResultString();
            ReportImage_UnManaged.REPORTIMAGE_getSourceLocation(_unmanagedObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }

        /// <summary>
        /// Sets the source location.
        /// </summary>
        /// <param name="sourceLocation">The source location.</param>
        [Published]
        public void SetSourceLocation(string sourceLocation)
        {
            IntPtr nativeString = Utils.GetStringPointerForParameter(sourceLocation);
            // The source location buffer is freed right after the call, so the native side must
            // keep its own copy.
            ReportImage_UnManaged.REPORTIMAGE_setSourceLocation(_unmanagedObject, nativeString);
            Utils.FreeStringPointer(ref nativeString);
        }

        /// <summary>
        /// Generates the report XML.
        /// </summary>
        /// <returns></returns>
        public override string generateReportXml()
        {
            ResultString nativeValueResult = new ResultString();
            // Overrides the ReportItem version that returns an empty string, so a section child
            // resolved as ReportImage yields its native XML.
            ReportImage_UnManaged.REPORTIMAGE_generateReportXml(_unmanagedObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Releases the native image and zeroes the handle, so later calls pass IntPtr.Zero
            // instead of a freed pointer.
            ReportImage_UnManaged.DisposeReportImage(_unmanagedObject);
            _unmanagedObject = IntPtr.Zero;
        }
    }
}
