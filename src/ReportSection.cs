using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Melmedex.ReportUtility.Interop
{
    using Melmedex.Utilities.Sdk;

    /// <summary>
    /// This class exposes the report methods required for the class ReportSection.
    /// </summary>
    [Published]
    public class ReportSection : ReportItem, IDisposable
    {
        #region Class Members

        #region UnManaged Methods
        /// <summary>
        /// P/Invoke entry points for sections. removeChild and getChild report the child's native
        /// type name through an ANSI StringBuilder, which GetReportItem uses to pick the managed
        /// wrapper.
        /// </summary>
        private class ReportSection_UnManaged
        {
            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr CreateReportSection(IntPtr name);

            [DllImport("ReportUtility.dll")]
            public static extern Int32 REPORTSECTION_getChildCount(IntPtr ReportSection);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTSECTION_addChild(IntPtr ReportSection, IntPtr reportItem);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTSECTION_addChildAtIndex(IntPtr ReportSection, IntPtr reportItem, Int32 index);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Ansi)]
            public static extern IntPtr REPORTSECTION_removeChild(IntPtr ReportSection, Int32 index, StringBuilder typeName);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Ansi)]
            public static extern IntPtr REPORTSECTION_getChild(IntPtr ReportSection, Int32 index, StringBuilder typeName);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTSECTION_removeAllChildren(IntPtr ReportSection);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTSECTION_generateReportXml(IntPtr ReportSection, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll")]
            public static extern void DisposeReportSection(IntPtr reportSectionPtr);
        }
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSection"/> class.
        /// </summary>
        /// <param name="unmanagedObject">The unmanaged object.</param>
        internal ReportSection(IntPtr unmanagedObject)
        {
            // Wraps an existing native section, as Report.GetRootSection and GetReportItem do.
            _unmanagedObject = unmanagedObject;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSection"/> class.
        /// </summary>
        [Published]
        public ReportSection()
        {
            // IntPtr.Zero is passed instead of a name buffer, so the section is created without a
            // name.
            _unmanagedObject = ReportSection_UnManaged.CreateReportSection(IntPtr.Zero);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSection"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        [Published]
        public ReportSection(string name)
        {
            IntPtr nativeValueName = Utils.GetStringPointerForParameter(name);
            _unmanagedObject = ReportSection_UnManaged.CreateReportSection(nativeValueName);
            Utils.FreeStringPointer(ref nativeValueName);
        }

        #endregion

        /// <summary>
        /// Gets the number of children in the Report section.
        /// </summary>
        /// <returns></returns>
        [Published]
        public int GetChildCount()
        {
            return ReportSection_UnManaged.REPORTSECTION_getChildCount(_unmanagedObject);
        }

        /// <summary>
        /// Adds the child.
        /// </summary>
        /// <param name="child">The child.</param>
        [Published]
        public void AddChild(ReportItem child)
        {
            // Only the child's native handle is passed. A null child throws NullReferenceException
            // before any native call.
            ReportSection_UnManaged.REPORTSECTION_addChild(_unmanagedObject, child.UnManagedObject);
        }

        /// <summary>
        /// Adds the child.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <param name="index">The index.</param>
        [Published]
        public void AddChild(ReportItem child, int index)
        {
            // The index goes to the native side unchecked; no range check happens in managed code.
            ReportSection_UnManaged.REPORTSECTION_addChildAtIndex(_unmanagedObject, child.UnManagedObject, index);
        }

        /// <summary>
        /// Removes the child.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        [Published]
        public ReportItem RemoveChild(int index)
        {
            // The native side writes the child's type name into this buffer, so the name must fit
            // its 32-character capacity.
            StringBuilder sb = new StringBuilder(32);
            IntPtr unmanagedPtr = ReportSection_UnManaged.REPORTSECTION_removeChild(_unmanagedObject, index, sb);
            // The wrapper type is chosen from the reported name, not from the pointer itself.
            return GetReportItem(sb.ToString(), unmanagedPtr);
        }

        /// <summary>
        /// Gets the child.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        [Published]
        public ReportItem GetChild(int index)
        {
            StringBuilder sb = new StringBuilder(32);
            IntPtr unmanagedPtr = ReportSection_UnManaged.REPORTSECTION_getChild(_unmanagedObject, index, sb);
            return GetReportItem(sb.ToString(), unmanagedPtr);
        }

        /// <summary>
        /// Removes all children.
        /// </summary>
        public void removeAllChildren()
        {
            ReportSection_UnManaged.REPORTSECTION_removeAllChildren(_unmanagedObject);
        }

        /// <summary>
        /// Generates the report XML.
        /// </summary>
        /// <returns></returns>
        public override string generateReportXml()
        {
            ResultString nativeValueResult = new ResultString();
            ReportSection_UnManaged.REPORTSECTION_generateReportXml(_unmanagedObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }

        /// <summary>
        /// Gets the report items.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="unmanagedObject">The unmanaged object.</param>
        /// <returns></returns>
        private ReportItem GetReportItem(string typeName, IntPtr unmanagedObject)
        {
            // This is the fallback when no case below matches.
            ReportItem reportItem = new ReportItem(unmanagedObject);
            // Normalizes the native type name. For example, "class ReportText" becomes
            // "ReportText". Replace removes every "class" in the string, not only a leading one.
            string strType = typeName.Replace("class", "").Trim();
            if (!strType.StartsWith("Report"))
            {
                int index = strType.IndexOf("Report");
                // A prefixed name such as "ns::ReportTable" is cut down to "ReportTable". When
                // "Report" does not occur, index is -1 and the whole string is kept, so it matches
                // no case and the plain ReportItem is returned.
                strType = strType.Substring(index == -1 ? 0 : index);
            }
            // Matching is exact and case-sensitive. A type added on the native side needs its own
            // case here; otherwise it comes back as a plain ReportItem whose generateReportXml
            // returns an empty string.
            switch (strType)
            {
                case "ReportImage":
                    reportItem = new ReportImage(unmanagedObject);
                    break;
                case "ReportLink":
                    reportItem = new ReportLink(unmanagedObject);
                    break;
                case "ReportSection":
                    reportItem = new ReportSection(unmanagedObject);
                    break;
                case "ReportTable":
                    reportItem = new ReportTable(unmanagedObject);
                    break;
                case "ReportText":
                    reportItem = new ReportText(unmanagedObject);
                    break;
            }
            return reportItem;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Releases the native section and zeroes the handle, so later calls pass IntPtr.Zero
            // instead of a freed pointer.
            ReportSection_UnManaged.DisposeReportSection(_unmanagedObject);
            _unmanagedObject = IntPtr.Zero;
        }
    }
}
