using System;
using System.Runtime.InteropServices;
using Melmedex.Utilities.Sdk;


namespace Melmedex.ReportUtility.Interop
{
    /// <summary>
    /// Manages the wrapped ReportText object
    /// </summary>
    [Published]
    public class ReportText : ReportItem, IDisposable
    {
        /// <summary>
        /// Stores an existing native handle as is. Being internal, code outside the assembly can
        /// only create new items through the public constructor.
        /// </summary>
        internal ReportText(IntPtr unmanagedObject)
        {
            _unmanagedObject = unmanagedObject;
        }
        /// <summary>
        /// constructor for report text - represents item containing text (for example: paragraph)
        /// </summary>
        /// <param name="name">report text name </param>
        /// <param name="text"> report text content </param>
        [Published]
        public ReportText(string name, string text)
        {
            // Each string is copied into a native buffer in the platform encoding. Null or empty
            // gives IntPtr.Zero instead of a buffer, and the tests show that reads back as an
            // empty string.
            IntPtr name_ptr = Utils.GetStringPointerForParameter(name);
            IntPtr text_ptr = Utils.GetStringPointerForParameter(text);

            _unmanagedObject = ReportText_UnManaged.CreateReportText(name_ptr, text_ptr);

            // Both buffers are freed as soon as CreateReportText returns, so the native object
            // must not hold on to these pointers. FreeStringPointer also zeroes the locals.
            Utils.FreeStringPointer(ref name_ptr);
            Utils.FreeStringPointer(ref text_ptr);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public string GetText()
        {
            // The native call fills in a pointer and a character count. Passing true frees that
            // buffer after copying, so returnString must not be read again.
            ResultString returnString = new ResultString();
            ReportText_UnManaged.REPORTTEXT_getText(_unmanagedObject, ref returnString); 
            return Utils.GetReturnString(returnString, true);
        }

        // wrapper function to translate from managed to unmanaged   
        [Published]
        public void SetText(string text)
        {
             // Null or empty text is passed as IntPtr.Zero, which the tests show clears the text
             // to an empty string.
             IntPtr textPtr = Utils.GetStringPointerForParameter(text);
             ReportText_UnManaged.REPORTTEXT_setText(_unmanagedObject, textPtr); 
             Utils.FreeStringPointer(ref textPtr);
        }
        /// <summary>
        /// Use this function when target report generation is "os report"
        /// </summary>
        [Published]
        public bool GetIsPreformatted()
        {
            return ReportText_UnManaged.REPORTTEXT_getIsPreformatted(_unmanagedObject);
        }
        /// <summary>
        /// Use this function when target report generation is "os report"
        /// </summary>
        [Published]
        public void SetIsPreformatted(bool isPreformattedValue)
        {
            ReportText_UnManaged.REPORTTEXT_setIsPreformatted(_unmanagedObject, isPreformattedValue);
        }
        /// <summary>
        /// Use this function when target report generation is "epk report"
        /// </summary>
        [Published]
        public bool GetIsInnerHtml()
        {
            return ReportText_UnManaged.REPORTTEXT_getIsInnerHtml(_unmanagedObject);
        }
        /// <summary>
        /// Use this function when target report generation is "epk report"
        /// </summary>
        [Published]
        public void SetIsInnerHtml(bool isInnerHtmlValue)
        {
            ReportText_UnManaged.REPORTTEXT_setIsInnerHtml(_unmanagedObject, isInnerHtmlValue);
        }

        // wrapper function to translate from managed to unmanaged
        public override string generateReportXml()
        {
            ResultString returnString = new ResultString();
            ReportText_UnManaged.REPORTTEXT_generateReportXml(_unmanagedObject, ref returnString);
            return Utils.GetReturnString(returnString, true);
        }

        /// <summary>
        /// Frees the native object and zeroes the handle. From then on, every other method passes
        /// IntPtr.Zero to the native side.
        /// </summary>
        public void Dispose()
        {
            ReportText_UnManaged.DisposeReportText(_unmanagedObject);
            _unmanagedObject = IntPtr.Zero;
        }

        // holds the P/Invoke signatures
        class ReportText_UnManaged
        {
            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CreateReportText(IntPtr name, IntPtr text);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORTTEXT_getText(IntPtr ReportText, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORTTEXT_setText(IntPtr ReportText, IntPtr text);
            
            /// <summary>
            /// The native bool is one byte wide, so I1 is needed here and on the setters. The
            /// default marshalling of bool uses four bytes.
            /// </summary>
            [DllImport("ReportUtility.dll")]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool REPORTTEXT_getIsPreformatted(IntPtr ReportText);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTTEXT_setIsPreformatted(IntPtr ReportText, [MarshalAs(UnmanagedType.I1)] bool isPreformattedValue);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORTTEXT_generateReportXml(IntPtr ReportText , [In, Out] ref ResultString result );

            [DllImport("ReportUtility.dll")]
            public static extern void DisposeReportText(IntPtr reportTextPtr);

            [DllImport("ReportUtility.dll")]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool REPORTTEXT_getIsInnerHtml(IntPtr ReportText);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTTEXT_setIsInnerHtml(IntPtr ReportText, [MarshalAs(UnmanagedType.I1)] bool isInnerHtml);

        }

    }
}
