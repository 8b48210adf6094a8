using System;
using System.Runtime.InteropServices;

namespace Melmedex.ReportUtility.Interop
{
    using Melmedex.Utilities.Sdk;

    /// <summary>
    /// Class contains methods to access report item properties.
    /// </summary>
    [Published]
    public class ReportItem
    {
        #region Class Members

        #region UnManaged Methods
        /// <summary>
        /// P/Invoke entry points shared by every item type. Each takes the handle of whichever
        /// subclass created it, so name, anchor id and id behave the same on images, links,
        /// sections, tables and text.
        /// </summary>
        private class ReportItem_UnManaged
        {
            [DllImport("ReportUtility.dll")]
            public static extern void REPORTITEM_getName(IntPtr ReportItem, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORTITEM_setName(IntPtr ReportItem, IntPtr name);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTITEM_getAnchorId(IntPtr ReportItem, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORTITEM_setAnchorId(IntPtr ReportItem, IntPtr anchorId);

            [DllImport("ReportUtility.dll")]
            public static extern void REPORTITEM_getId(IntPtr ReportItem, [In, Out] ref ResultString result);

            [DllImport("ReportUtility.dll", CharSet = CharSet.Unicode)]
            public static extern void REPORTITEM_setId(IntPtr ReportItem, IntPtr id);
        }
        #endregion

        /// <summary>
        /// Assigned by the subclass constructors or the handle-wrapping constructor. It stays
        /// IntPtr.Zero after the parameterless constructor until a subclass sets it.
        /// </summary>
        protected IntPtr _unmanagedObject;

        /// <summary>
        /// Exposes the native handle to ReportSection.AddChild and to ReportTable, which pass items
        /// and values to the native side by handle.
        /// </summary>
        internal IntPtr UnManagedObject
        {
            get { return _unmanagedObject; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportItem"/> class.
        /// </summary>
        internal ReportItem() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportItem"/> class.
        /// </summary>
        /// <param name="unmanagedObject">The unmanaged object.</param>
        internal ReportItem(IntPtr unmanagedObject)
        {
            // Wraps an existing handle. ReportSection falls back to this when the reported type
            // name matches none of its known subclasses.
            _unmanagedObject = unmanagedObject;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        protected ReportItem(string name) 
        {
            SetName(name);
        }
        #endregion

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns></returns>
        [Published]
        public string GetName()
        {
            ResultString nativeValueResult = new ResultString();
            ReportItem_UnManaged.REPORTITEM_getName(_unmanagedObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }
        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="name">The name.</param>
        [Published]
        public void SetName(string name)
        {
            IntPtr nativeValueName = Utils.GetStringPointerForParameter(name);
            // The name buffer is freed as soon as the native setter returns.
            ReportItem_UnManaged.REPORTITEM_setName(_unmanagedObject, nativeValueName);
            Utils.FreeStringPointer(ref nativeValueName);
        }

        /// <summary>
        /// Gets the anchor id.
        /// </summary>
        /// <returns></returns>
        [Published]
        public string GetAnchorId()
        {
            ResultString nativeValueResult = new ResultString();
            ReportItem_UnManaged.REPORTITEM_getAnchorId(_unmanagedObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }
        /// <summary>
        /// Sets the anchor id.
        /// </summary>
        /// <param name="anchorId">The anchor id.</param>
        [Published]
        public void SetAnchorId(string anchorId)
        {
            IntPtr nativeValueString = Utils.GetStringPointerForParameter(anchorId);
            // The native side must copy the anchor id, since the buffer is freed right after this
            // call.
            ReportItem_UnManaged.REPORTITEM_setAnchorId(_unmanagedObject, nativeValueString);
            Utils.FreeStringPointer(ref nativeValueString);
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <returns></returns>
        [Published]
        public string GetId()
        {
            ResultString nativeValueResult = new ResultString();
            ReportItem_UnManaged.REPORTITEM_getId(_unmanagedObject, ref nativeValueResult);
            return Utils.GetReturnString(nativeValueResult, true);
        }
        /// <summary>
        /// Sets the identifier.
        /// </summary>
        /// <param name="id">The id.</param>
        [Published]
        public void SetId(string id)
        {
            IntPtr nativeValueString = Utils.GetStringPointerForParameter(id);
            ReportItem_UnManaged.REPORTITEM_setId(_unmanagedObject, nativeValueString);
            Utils.FreeStringPointer(ref nativeValueString);
        }

        /// <summary>
        /// Generates the report XML.
        /// </summary>
        /// <returns></returns>
        public virtual string generateReportXml()
        {
            // A plain item has no native XML of its own, so an item resolved only as ReportItem
            // yields an empty string.
            return string.Empty;
        }
    }
}
