/*
 * Wraps a native report-table cell, held as an opaque pointer from ReportUtility.dll, and exposes
 * its content, icon source, icon alternate text, hyperlink, colors and two flags as get/set pairs.
 * Outgoing strings are encoded by Utils.GetStringPointerForParameter into native buffers that are
 * freed right after each call. Incoming strings arrive in a ResultString that
 * Utils.GetReturnString decodes and then frees. Booleans cross as single bytes. Every method
 * passes _unmanagedObject, so calls belong between construction, or wrapping an existing pointer,
 * and Dispose.
 */
using System;
using System.Runtime.InteropServices;
using Melmedex.Utilities.Sdk;


namespace Melmedex.ReportUtility.Interop
{
    /// <summary>
    /// Manages the wrapped ReportTableValue object
    /// </summary>
    [Published]
    public class ReportTableValue : IDisposable
    {
        // attribute to manage the unmanaged reference
        private IntPtr _unmanagedObject;

        // constructor to take a previously created unmanaged object
        internal ReportTableValue(IntPtr unmanagedObject)
        {
            // Wraps a native cell that already exists and keeps the pointer exactly as given.
            // Calling Dispose on this instance releases that native object.
            _unmanagedObject = unmanagedObject;
        }
        /// <summary>
        /// constructor for report table value item - cell of the report table
        /// </summary>
        /// <param name="content"> report table value content </param>
        /// <param name="iconSourceLocation"> report table value icon source location </param>
        /// <param name="iconAlternateText"> report table value icon alternate text </param>
        [Published]
        public ReportTableValue(string content, string iconSourceLocation, string iconAlternateText)
        {
            // Each argument becomes a null-terminated native buffer in the platform encoding. A
            // null or empty string becomes IntPtr.Zero instead of a buffer, so the native side
            // receives a zero pointer for it.
            IntPtr content_ptr = Utils.GetStringPointerForParameter(content);
            IntPtr iconSourceLocation_ptr = Utils.GetStringPointerForParameter(iconSourceLocation);
            IntPtr iconAlternateText_ptr = Utils.GetStringPointerForParameter(iconAlternateText);

            // The three buffers are passed only for the duration of this call. The returned
            // pointer is the only thing the wrapper keeps.
            _unmanagedObject = ReportTableValue_UnManaged.CreateReportTableValue( content_ptr , iconSourceLocation_ptr, iconAlternateText_ptr );

            // Released right after creation; none of the three pointers is stored anywhere.
            Utils.FreeStringPointer(ref content_ptr);
            Utils.FreeStringPointer(ref iconSourceLocation_ptr);
            Utils.FreeStringPointer(ref iconAlternateText_ptr);
        }

        /// <summary>
        /// Exposes the raw handle to other code in this assembly. After Dispose it reads
        /// IntPtr.Zero.
        /// </summary>
        internal IntPtr UnManagedObject
        {
            get { return _unmanagedObject; }
        }

        // wrapper function to translate from managed to unmanaged    
        [Published]
        public string GetContent()
        {
            // Starts zeroed; the native getter writes in the buffer pointer and its length in 2-
            // or 4-byte units.
            ResultString returnString = new ResultString();
            ReportTableValue_UnManaged.REPORTTABLEVALUE_getContent(_unmanagedObject, ref returnString);
            // Decodes the buffer and, because freeMemory is true, frees it through
            // FreeArrayMemory. The string returned is therefore a managed copy, and the native
            // buffer is already released when this method returns.
            return Utils.GetReturnString(returnString, true);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public void SetContent(string content)
        {
            // Same round trip as the constructor: encode to a native buffer (or IntPtr.Zero for
            // null or empty), pass it, then free it once the call returns.
            IntPtr ptr = Utils.GetStringPointerForParameter(content);
            ReportTableValue_UnManaged.REPORTTABLEVALUE_setContent( _unmanagedObject, ptr);
            Utils.FreeStringPointer(ref ptr);
        }

        // wrapper function to translate from managed to unmanaged     
        [Published]
        public string GetIconSourceLocation()
        {
            // Follows the GetContent pattern: the native side fills returnString, and
            // GetReturnString decodes and then frees the buffer.
            ResultString returnString = new ResultString();
            ReportTableValue_UnManaged.REPORTTABLEVALUE_getIconSourceLocation(_unmanagedObject, ref returnString);
            return Utils.GetReturnString(returnString, true);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public string GetIconAlternateText()
        {
            ResultString returnString = new ResultString();
            ReportTableValue_UnManaged.REPORTTABLEVALUE_getIconAlternateText(_unmanagedObject, ref returnString);
            return Utils.GetReturnString(returnString, true);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public string GetHyperLink()
        {
            // Unlike content and the icon fields, the hyperlink is not a constructor argument, so
            // SetHyperLink is the only way this class assigns it.
            ResultString returnString = new ResultString();
            ReportTableValue_UnManaged.REPORTTABLEVALUE_getHyperLink(_unmanagedObject, ref returnString);
            return Utils.GetReturnString(returnString, true);
        }
        // wrapper function to translate from managed to unmanaged
        [Published]
        public void SetIconSourceLocation(string iconSourceLocation)
        {
            IntPtr ptr = Utils.GetStringPointerForParameter(iconSourceLocation);
            ReportTableValue_UnManaged.REPORTTABLEVALUE_setIconSourceLocation( _unmanagedObject, ptr);
            Utils.FreeStringPointer(ref ptr);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public void SetIconAlternateText(string iconAlternateText)
        {
            IntPtr ptr = Utils.GetStringPointerForParameter(iconAlternateText);
            ReportTableValue_UnManaged.REPORTTABLEVALUE_setIconAlternateText(_unmanagedObject, ptr);
            Utils.FreeStringPointer(ref ptr);
        }


        // wrapper function to translate from managed to unmanaged
        [Published]
        public void SetHyperLink(string hyperLinkLocation)
        {
            // A null or empty hyperLinkLocation is sent as IntPtr.Zero, not as an empty native
            // string.
            IntPtr ptr = Utils.GetStringPointerForParameter(hyperLinkLocation);
            ReportTableValue_UnManaged.REPORTTABLEVALUE_setHyperLink(_unmanagedObject, ptr);
            Utils.FreeStringPointer(ref ptr);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public string GetBackgroundColor()
        {
            // Colors cross the boundary as plain strings; this class does not check their format
            // in either direction.
            ResultString returnString = new ResultString();
            ReportTableValue_UnManaged.REPORTTABLEVALUE_getBackgroundColor(_unmanagedObject, ref returnString);
            return Utils.GetReturnString(returnString, true);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public void SetBackgroundColor(string color)
        {
            // The color text is encoded and sent unchanged; this wrapper does not parse it.
            IntPtr ptr = Utils.GetStringPointerForParameter(color);
            ReportTableValue_UnManaged.REPORTTABLEVALUE_setBackgroundColor(_unmanagedObject, ptr);
            Utils.FreeStringPointer(ref ptr);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public string GetForegroundColor()
        {
            ResultString returnString = new ResultString();
            ReportTableValue_UnManaged.REPORTTABLEVALUE_getForegroundColor(_unmanagedObject, ref returnString);
            return Utils.GetReturnString(returnString, true);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public void SetForegroundColor(string color)
        {
            IntPtr ptr = Utils.GetStringPointerForParameter(color);
            ReportTableValue_UnManaged.REPORTTABLEVALUE_setForegroundColor(_unmanagedObject, ptr);
            Utils.FreeStringPointer(ref ptr);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public bool GetIsPreformatted()
        {
            // Returned directly, because the import marshals the native result as a one-byte bool,
            // so no ResultString or freeing is involved.
            return ReportTableValue_UnManaged.REPORTTABLEVALUE_getIsPreformatted(_unmanagedObject);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public void SetIsPreformatted(bool isPreformattedValue)
        {
            // The flag is sent as a single byte, as set by the I1 marshaling on the import.
            ReportTableValue_UnManaged.REPORTTABLEVALUE_setIsPreformatted(_unmanagedObject, isPreformattedValue);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public bool GetIsInnerHtml()
        {
            // Uses the same one-byte bool marshaling as GetIsPreformatted.
            return ReportTableValue_UnManaged.REPORTTABLEVALUE_getIsInnerHtml(_unmanagedObject);
        }

        // wrapper function to translate from managed to unmanaged
        [Published]
        public void SetIsInnerHtml(bool isInnerHtmlValue)
        {
            ReportTableValue_UnManaged.REPORTTABLEVALUE_setIsInnerHtml(_unmanagedObject, isInnerHtmlValue);
        }

        /// <summary>
        /// Releases the native cell, then zeroes the field so later calls on this instance pass
        /// IntPtr.Zero rather than the released address. The class has no finalizer, so the native
        /// object is released only by a Dispose call.
        /// </summary>
        public void Dispose()
        {
            ReportTableValue_UnManaged.DisposeReportTableValue(_unmanagedObject);
            _unmanagedObject = IntPtr.Zero;
        }

        // holds the P/Invoke signatures
        class ReportTableValue_UnManaged
        {

            /// <summary>
            /// Returns the handle stored in _unmanagedObject. Its three string arguments are raw
            /// pointers built by Utils, so CharSet does not affect how they are marshaled.
            /// </summary>
            [ DllImport( "ReportUtility.dll", CharSet = CharSet.Unicode  )]
            public static extern IntPtr CreateReportTableValue( IntPtr content , IntPtr iconSourceLocation, IntPtr iconAlternateText );

            /// <summary>
            /// Getters take ResultString by ref with In and Out, so the native side can write the
            /// buffer pointer and length back into the caller's struct.
            /// </summary>
            [ DllImport( "ReportUtility.dll")]
            public static extern void REPORTTABLEVALUE_getContent( IntPtr ReportTableValue, [In, Out] ref ResultString result ); 

            [ DllImport(  "ReportUtility.dll", CharSet = CharSet.Unicode )]
            public static extern void REPORTTABLEVALUE_setContent( IntPtr ReportTableValue , IntPtr content); 

            [ DllImport( "ReportUtility.dll" )]
            public static extern void REPORTTABLEVALUE_getIconSourceLocation( IntPtr ReportTableValue, [In, Out] ref ResultString result ); 

            [ DllImport( "ReportUtility.dll" )]
            public static extern void REPORTTABLEVALUE_getIconAlternateText( IntPtr ReportTableValue, [In, Out] ref ResultString result ); 

            [ DllImport("ReportUtility.dll")]
            public static extern void REPORTTABLEVALUE_getHyperLink( IntPtr ReportTableValue, [In, Out] ref ResultString result ); 
            
            [ DllImport( "ReportUtility.dll", CharSet = CharSet.Unicode )]
            public static extern void REPORTTABLEVALUE_setIconSourceLocation( IntPtr ReportTableValue , IntPtr iconSourceLocation); 

            [ DllImport( "ReportUtility.dll", CharSet = CharSet.Unicode )]
            public static extern void REPORTTABLEVALUE_setIconAlternateText( IntPtr ReportTableValue , IntPtr iconAlternateText); 

            [ DllImport(  "ReportUtility.dll", CharSet = CharSet.Unicode )]
            public static extern void REPORTTABLEVALUE_setHyperLink( IntPtr ReportTableValue , IntPtr hyperLinkLocation); 

            [ DllImport( "ReportUtility.dll", CharSet = CharSet.Unicode )]
            public static extern void REPORTTABLEVALUE_setBackgroundColor( IntPtr ReportTableValue , IntPtr color); 

            [ DllImport( "ReportUtility.dll" )]
            public static extern void REPORTTABLEVALUE_getBackgroundColor( IntPtr ReportTableValue, [In, Out] ref ResultString result ); 

            [ DllImport( "ReportUtility.dll" )]
            public static extern void REPORTTABLEVALUE_getForegroundColor( IntPtr ReportTableValue, [In, Out] ref ResultString result ); 
            
            /// <summary>
            /// UnmanagedType.I1 reads the return as a one-byte value instead of the default
            /// four-byte Win32 BOOL.
            /// </summary>
            [ DllImport( "ReportUtility.dll" )]
            [ return: MarshalAs(UnmanagedType.I1)]
            public static extern bool REPORTTABLEVALUE_getIsPreformatted( IntPtr ReportTableValue );

            [ DllImport( "ReportUtility.dll" )]
            public static extern void REPORTTABLEVALUE_setIsPreformatted( IntPtr ReportTableValue, [MarshalAs(UnmanagedType.I1)]bool isPreformattedValue );

            [ DllImport( "ReportUtility.dll", CharSet = CharSet.Unicode )]
            public static extern void REPORTTABLEVALUE_setForegroundColor( IntPtr ReportTableValue , IntPtr color); 

            /// <summary>
            /// Takes the handle returned by CreateReportTableValue or passed to the internal
            /// constructor.
            /// </summary>
            [ DllImport( "ReportUtility.dll")]
            public static extern void DisposeReportTableValue( IntPtr reportTableValuePtr );

            [ DllImport( "ReportUtility.dll" )]
            [ return: MarshalAs(UnmanagedType.I1)]
            public static extern bool REPORTTABLEVALUE_getIsInnerHtml( IntPtr ReportTableValue );

            [ DllImport( "ReportUtility.dll" )]
            public static extern void REPORTTABLEVALUE_setIsInnerHtml( IntPtr ReportTableValue, [MarshalAs(UnmanagedType.I1)]bool isInnerHtml );
        }

    }
}
