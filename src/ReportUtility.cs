/*
 * Wraps a native report-utility object that turns an XML file into HTML using an XSL file.
 * Alongside it, Utils provides the string marshaling shared by the wrapper classes. Utils encodes
 * managed strings into null-terminated native buffers (UTF-16 off Unix, UTF-32 on Unix), decodes
 * and frees ResultString buffers, and turns an ExceptionHelper error into a ReportException. Both
 * directions pick the encoding the same way, so they agree on the character width.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using Melmedex.Utilities.Sdk;


namespace Melmedex.ReportUtility.Interop
{
	
	public class ReportUtility : IDisposable
	{
		// attribute to manage the unmanaged reference
		private IntPtr _unmanagedObject;
		
		public ReportUtility()
		{
			// The native object is created in the constructor and held until Dispose; the class
			// has no finalizer.
			_unmanagedObject = ReportUtility_UnManaged.CreateReportUtility ();
		}
		
        // wrapper function to translate from managed to unmanaged
        public int TranslateXmlToHtml(string xmlFilePath, string xslFilePath, string htmlFilePath)
        {
            // Each path is encoded (IntPtr.Zero when null or empty) and freed after the native
            // call. The integer result is captured first and returned unchanged.
            IntPtr xmlFilePath_ptr = Utils.GetStringPointerForParameter(xmlFilePath);
            IntPtr xslFilePath_ptr = Utils.GetStringPointerForParameter(xslFilePath);
            IntPtr htmlFilePath_ptr = Utils.GetStringPointerForParameter(htmlFilePath);

            int res = ReportUtility_UnManaged.REPORTUTILITY_TranslateXmlToHtml(_unmanagedObject, xmlFilePath_ptr, xslFilePath_ptr, htmlFilePath_ptr);

            Utils.FreeStringPointer(ref xmlFilePath_ptr);
            Utils.FreeStringPointer(ref xslFilePath_ptr);
            Utils.FreeStringPointer(ref htmlFilePath_ptr);

            return res;
        }

		public void Dispose()
		{
			ReportUtility_UnManaged.DisposeReportUtility(_unmanagedObject);
			_unmanagedObject = IntPtr.Zero;
		}

		// holds the P/Invoke signatures
		class ReportUtility_UnManaged
		{
			[ DllImport( "ReportUtility.dll" )]
			public static extern IntPtr CreateReportUtility(  );
			
			[ DllImport( "ReportUtility.dll", CharSet = CharSet.Unicode )]
			public static extern int REPORTUTILITY_TranslateXmlToHtml( IntPtr ReportUtility , IntPtr xmlFilePath, IntPtr xslFilePath , IntPtr htmlFilePath ); 

            [DllImport("ReportUtility.dll")]
            public static extern void FreeArrayMemory(IntPtr array);  
			
			[ DllImport( "ReportUtility.dll")]
			public static extern void DisposeReportUtility( IntPtr reportPtr );
		}

	}

    // internal class containing utility functions
    internal class Utils
    {

        public static void HandleException(ExceptionHelper helper)
        {
            // When errorOccured is set, resultMessage is decoded, its buffer freed, and the text
            // becomes the ReportException message. Otherwise nothing happens and that buffer is
            // untouched.
            if (helper.errorOccured)
            {
                throw new ReportException(Utils.GetReturnString(helper.resultMessage, true));
            }
        }

        // holds the P/Invoke signatures
        private class UnmanagedUtils
        {
            [DllImport("ReportUtility.dll")]
            public static extern void FreeArrayMemory(IntPtr array);

            [DllImport("ReportUtility.dll")]
            public static extern IntPtr AllocateString(int size);
        }

        internal static String GetReturnString(ResultString result)
        {
            int byteOffset = GetPlatformByteOffset();

            // returnSize counts 2- or 4-byte units, not bytes. For example, returnSize 5 copies 10
            // bytes on Windows and 20 on Unix.
            byte[] byteArray = new byte[result.returnSize * byteOffset];
            System.Runtime.InteropServices.Marshal.Copy(result.returnString, byteArray, 0, result.returnSize * byteOffset);
            return GetPlatformEncoding().GetString(byteArray);
        }

        public static String GetReturnString(ResultString result, bool freeMemory)
        {
            string retString = GetReturnString(result);
            if (freeMemory)
            {
                // Frees through the local copy of the struct, because ResultString is passed by
                // value; the caller's struct still holds the old pointer.
                FreeStringPointer(ref result.returnString);
            }
            return retString;
        }


        public static void FreeStringPointer(ref IntPtr ptr)
        {
            UnmanagedUtils.FreeArrayMemory(ptr);
            ptr = IntPtr.Zero;
        }

        public static IntPtr GetStringPointerForParameter(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return IntPtr.Zero;
            }
            // Converts the string, then appends the encoded terminator. For example, "ab" gives 4
            // + 2 = 6 bytes off Unix and 8 + 4 = 12 bytes on Unix, and that byte count goes to
            // AllocateString.
            byte[] bytes = Encoding.Convert(Encoding.Unicode, GetPlatformEncoding(), Encoding.Unicode.GetBytes(input));
            byte[] nullTerminatingChar = GetPlatformEncoding().GetBytes("\0");
            List<byte> list = new List<byte>();
            list.AddRange(bytes);
            list.AddRange(nullTerminatingChar);

            IntPtr retPtr = UnmanagedUtils.AllocateString(list.Count);
            System.Runtime.InteropServices.Marshal.Copy(list.ToArray(), 0, retPtr, list.Count);
            return retPtr;
        }

        private static Encoding GetPlatformEncoding()
        {
            Encoding platformEncoding = null;

            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                platformEncoding = Encoding.UTF32;
            }
            else
            {
                platformEncoding = Encoding.Unicode;
            }
            return platformEncoding;
        }


        private static int GetPlatformByteOffset()
        {
            int byteOffset = 2;

            // The comparison is by reference, and it holds because GetPlatformEncoding returns the
            // Encoding.UTF32 property value itself.
            if (GetPlatformEncoding() == System.Text.Encoding.UTF32)
            {
                byteOffset = 4;
            }

            return byteOffset;
        }

    }

    public struct ExceptionHelper
    {
        public bool errorOccured;
        public ResultString resultMessage;
    }

    public struct ResultString
    {
        /// <summary>
        /// Points at a native buffer that Utils frees through FreeArrayMemory; returnSize is its
        /// length in 2- or 4-byte units.
        /// </summary>
        public IntPtr returnString;
        public Int32 returnSize;
    }

}
