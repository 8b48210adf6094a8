using Melmedex.Utilities.Sdk;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;


namespace Melmedex.ReportUtility.Interop
{
#region Classes

/// <summary>
/// Report Table.
/// </summary>
#pragma warning disable
    [Published]
#pragma warning restore
    public class ReportTable : ReportItem, IDisposable
    {

#region Constructors


        /// <summary>
        /// Wraps an existing native table, as ReportSection does for a child whose type name
        /// resolves to "ReportTable".
        /// </summary>
        internal ReportTable(IntPtr unmanagedObject) 
        {
            _unmanagedObject = unmanagedObject;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The table name.</param>
        [Published]
        public ReportTable(string name)
        {
            IntPtr namePtr = Utils.GetStringPointerForParameter(name);
            // The name buffer is freed only after CreateReportTable returns. Until this assignment
            // the handle left by the base constructor is IntPtr.Zero.
            _unmanagedObject = ReportTable_UnManaged.CreateReportTable(namePtr);
            Utils.FreeStringPointer(ref namePtr);
        }

#endregion

#region Report Interface Functions

        /// <summary>
        /// Gets the number of rows in the report table.
        /// </summary>
        /// <returns>The number of rows.</returns> 
#pragma warning disable
        [Published]
#pragma warning restore
        public int GetRowCount()
        {
            // Row and column counts come straight from the native table and report no error
            // through ExceptionHelper.
            return ReportTable_UnManaged.REPORTTABLE_getRowCount(_unmanagedObject);
        }

        /// <summary>
        /// Gets the number of columns in the report table.
        /// </summary> 
        /// <returns>The number of columns.</returns> 
#pragma warning disable
        [Published]
#pragma warning restore
        public int GetColumnCount()
        {
            return ReportTable_UnManaged.REPORTTABLE_getColumnCount(_unmanagedObject);
        }

        /// <summary>
        /// Gets the column name at the specified column index.
        /// </summary>
        /// <param name="index">The column index.</param>
        /// <returns>The column name.</returns>
        /// <exception cref="IndexOutOfRangeException" />
        /// <exception cref="Exception" />
#pragma warning disable
        [Published]
#pragma warning restore
        public string GetColumnName(int index)
        {
            // The native call fills exceptionHelper with any error it records and returnString
            // with the name.
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            ResultString returnString = new ResultString();
            ReportTable_UnManaged.REPORTTABLE_getColumnName(_unmanagedObject, index, ref exceptionHelper, ref returnString);
            // The string is read before HandleException, so it is taken out of returnString even
            // when the call failed. If HandleException then throws, the value read here is
            // dropped.
            string returnValue = Utils.GetReturnString(returnString, true);
            Utils.HandleException(exceptionHelper);
            return returnValue;
        }

        /// <summary>
        /// Sets the column name at an specified column index.
        /// </summary>
        /// <param name="index">The column index.</param>
        /// <param name="columnName">The new column name.</param>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void SetColumnName(int index, string columnName)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            IntPtr columnNameStringPtr = Utils.GetStringPointerForParameter(columnName);
            ReportTable_UnManaged.REPORTTABLE_setColumnName(_unmanagedObject, index, columnNameStringPtr, ref exceptionHelper);
            // The buffer is freed before HandleException, so it is released even when
            // HandleException throws.
            Utils.FreeStringPointer(ref columnNameStringPtr);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Adds a column at an specified column index.
        /// </summary>
        /// <param name="index">The column index.</param>
        /// <param name="columnName">The column name.</param>
        /// <param name="columnValues">The column values.</param>
        /// <exception cref="IndexOutOfRangeException" />
        /// <exception cref="ArgumentException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void AddColumn(int index, string columnName, IEnumerable<ReportTableValue> columnValues)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            IntPtr nameStringPtr = Utils.GetStringPointerForParameter(columnName);
            // Only the native handles of the values cross to the native side, in enumeration
            // order, and the sequence is enumerated once. A null columnValues throws
            // NullReferenceException from the foreach.
            List<IntPtr> columnValuesPtrs = new List<IntPtr>();
            foreach (ReportTableValue value in columnValues)
            {
                columnValuesPtrs.Add(value.UnManagedObject);
            }
            // ToArray gives LPArray marshaling a contiguous IntPtr array. The count goes alongside
            // because a C-style array carries no length; an empty sequence passes an empty array
            // and 0.
            ReportTable_UnManaged.REPORTTABLE_addColumn(_unmanagedObject, index, nameStringPtr, columnValuesPtrs.ToArray(), columnValuesPtrs.Count, 
                ref exceptionHelper);
            // The buffer is freed before HandleException, so it is released on both the success
            // and the error path.
            Utils.FreeStringPointer(ref nameStringPtr);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Removes a column at an specified column index.
        /// </summary>
        /// <param name="index">The column index.</param>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void RemoveColumn(int index)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            // The index is checked only on the native side; any error it records surfaces through
            // HandleException.
            ReportTable_UnManaged.REPORTTABLE_removeColumn(_unmanagedObject, index, ref exceptionHelper);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Adds a row at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <param name="rowValues">The row values</param>
        /// <exception cref="IndexOutOfRangeException" />
        /// <exception cref="ArgumentException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void AddRow(int index, IEnumerable<ReportTableValue> rowValues) 
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            // The values are collected in the same way as in AddColumn. A null rowValues throws
            // NullReferenceException before the native call.
            List<IntPtr> rowValuesPtrs = new List<IntPtr>();
            foreach (ReportTableValue value in rowValues)
            {
                rowValuesPtrs.Add(value.UnManagedObject);
            }
            // The array is marshaled only for the duration of the call, so the native side must
            // copy the handles if it keeps them.
            ReportTable_UnManaged.REPORTTABLE_addRow(_unmanagedObject, index, rowValuesPtrs.ToArray(), rowValuesPtrs.Count, ref exceptionHelper);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Removes a row at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void RemoveRow(int index)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            ReportTable_UnManaged.REPORTTABLE_removeRow(_unmanagedObject, index, ref exceptionHelper);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Gets a ReportTableValue at an specified position.
        /// </summary>
        /// <param name="rowIndex">The row index.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>The ReportTableValue object at the specified position.</returns>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public ReportTableValue GetValue(int rowIndex, int columnIndex)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            IntPtr returnPtr = ReportTable_UnManaged.REPORTTABLE_getValue(_unmanagedObject, rowIndex, columnIndex, ref exceptionHelper);
            // HandleException runs before the wrapper is built, so a failed lookup that throws
            // creates no ReportTableValue.
            Utils.HandleException(exceptionHelper);
            // This is a new managed wrapper over the returned pointer; nothing is copied in
            // managed code.
            return new ReportTableValue(returnPtr);
        }

        /// <summary>
        /// Sets the ReportTableValue at an specified position.
        /// </summary>
        /// <param name="rowIndex">The row index.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="value">The new value.</param>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void SetValue(int rowIndex, int columnIndex, ReportTableValue value)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            // A null value throws NullReferenceException before the native call is made.
            ReportTable_UnManaged.REPORTTABLE_setValue(_unmanagedObject, rowIndex, columnIndex, value.UnManagedObject, ref exceptionHelper);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Sets the row id at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <param name="id">The new row id.</param>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void SetRowId(int index, string id)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            IntPtr idStringPtr = Utils.GetStringPointerForParameter(id);
            ReportTable_UnManaged.REPORTTABLE_setRowId(_unmanagedObject, index, idStringPtr, ref exceptionHelper);
            // The id buffer is freed before HandleException, so it is released even when the call
            // reports an error.
            Utils.FreeStringPointer(ref idStringPtr);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Gets the row id at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <returns>The row id.</returns>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public string GetRowId(int index)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            ResultString returnString = new ResultString();
            ReportTable_UnManaged.REPORTTABLE_getRowId(_unmanagedObject, index, ref exceptionHelper, ref returnString);
            // The result is read before the error check, as in GetColumnName.
            string returnValue = Utils.GetReturnString(returnString, true);
            Utils.HandleException(exceptionHelper);
            return returnValue;
        }

        /// <summary>
        /// Sets the parent row id at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <param name="id">The new parent row id.</param>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void SetRowParentRowId(int index, string id) 
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            IntPtr idStringPtr = Utils.GetStringPointerForParameter(id);
            ReportTable_UnManaged.REPORTTABLE_setRowParentRowId(_unmanagedObject, index, idStringPtr, ref exceptionHelper);
            // The id buffer is freed before HandleException for the same reason as in SetRowId.
            Utils.FreeStringPointer(ref idStringPtr);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Gets the parent row id at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <returns>The parent row id.</returns>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public string GetRowParentRowId(int index)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            ResultString returnString = new ResultString();
            ReportTable_UnManaged.REPORTTABLE_getRowParentRowId(_unmanagedObject, index, ref exceptionHelper, ref returnString);
            // The result string is consumed before HandleException may throw.
            string returnValue = Utils.GetReturnString(returnString, true);
            Utils.HandleException(exceptionHelper);
            return returnValue;
        }

        /// <summary>
        /// Sets the row background color at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <param name="color">The new row background color.</param>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void SetRowBackgroundColor(int index, string color) 
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            IntPtr colorStringPtr = Utils.GetStringPointerForParameter(color);
            ReportTable_UnManaged.REPORTTABLE_setRowBackgroundColor(_unmanagedObject, index, colorStringPtr, ref exceptionHelper);
            // The colour text is handed over as-is; any format rules are applied by the native
            // side.
            Utils.FreeStringPointer(ref colorStringPtr);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Gets the row background color at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <returns>The row background color.</returns>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public string GetRowBackgroundColor(int index) 
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            ResultString returnString = new ResultString();
            ReportTable_UnManaged.REPORTTABLE_getRowBackgroundColor(_unmanagedObject, index, ref exceptionHelper, ref returnString);
            // The result is read before the error check, as in GetColumnName.
            string returnValue = Utils.GetReturnString(returnString, true);
            Utils.HandleException(exceptionHelper);
            return returnValue;
        }

        /// <summary>
        /// Sets the row foreground color at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <param name="color">The new row foreground color.</param>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public void SetRowForegroundColor(int index, string color)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            IntPtr colorStringPtr = Utils.GetStringPointerForParameter(color);
            ReportTable_UnManaged.REPORTTABLE_setRowForegroundColor(_unmanagedObject, index, colorStringPtr, ref exceptionHelper);
            // The buffer is freed ahead of HandleException, so an error does not skip the release.
            Utils.FreeStringPointer(ref colorStringPtr);
            Utils.HandleException(exceptionHelper);
        }

        /// <summary>
        /// Gets the row foreground color at an specified row index.
        /// </summary>
        /// <param name="index">The row index.</param>
        /// <returns>The row foreground color.</returns>
        /// <exception cref="IndexOutOfRangeException" />
#pragma warning disable
        [Published]
#pragma warning restore
        public string GetRowForegroundColor(int index)
        {
            ExceptionHelper exceptionHelper = new ExceptionHelper();
            ResultString returnString = new ResultString();
            ReportTable_UnManaged.REPORTTABLE_getRowForegroundColor(_unmanagedObject, index, ref exceptionHelper, ref returnString);
            // The result string is consumed before HandleException may throw.
            string returnValue = Utils.GetReturnString(returnString, true);
            Utils.HandleException(exceptionHelper);
            return returnValue;
        }

        /// <summary>
        /// Gets the show headers property value.
        /// </summary>
        /// <returns>The show headers property value.</returns>
#pragma warning disable
        [Published]
#pragma warning restore
        public bool GetShowHeaders()
        {
            // The declaration marshals this return as a one-byte bool; see
            // REPORTTABLE_getShowHeaders.
            return ReportTable_UnManaged.REPORTTABLE_getShowHeaders(_unmanagedObject);
        }

        /// <summary>
        /// Sets the show headers property value.
        /// </summary>
        /// <param name="showHeadersValue">The show headers property new value.</param>
#pragma warning disable
        [Published]
#pragma warning restore
        public void SetShowHeaders(bool showHeadersValue)
        {
            ReportTable_UnManaged.REPORTTABLE_setShowHeaders(_unmanagedObject, showHeadersValue);
        }

        /// <summary>
        /// Gets the is collapsible property value.
        /// </summary>
        /// <returns>The is collapsible property value.</returns>
#pragma warning disable
        [Published]
#pragma warning restore
        public bool GetIsCollapsible()
        {
            return ReportTable_UnManaged.REPORTTABLE_getIsCollapsible(_unmanagedObject);
        }

        /// <summary>
        /// Sets the is Collapsible property value.
        /// </summary>
        /// <param name="isCollapsibleValue">The is Collapsible property new value.</param>
#pragma warning disable
        [Published]
#pragma warning restore
        public void setIsCollapsible(bool isCollapsibleValue)
        {
            ReportTable_UnManaged.REPORTTABLE_setIsCollapsible(_unmanagedObject, isCollapsibleValue);
        }

        /// <summary>
        /// Gets the table's NameHasEncoding property value.
        /// </summary>
        /// <returns>The NameHasEncoding property value.</returns>
#pragma warning disable
        [Published(SupportLevel.Internal)]
#pragma warning restore
        public bool GetNameHasEncoding()
        {
            return ReportTable_UnManaged.REPORTTABLE_getNameHasEncoding(_unmanagedObject);
        }

        /// <summary>
        /// Sets the table's NameHasEncoding property value.
        /// </summary>
        /// <param name="nameHasEncoding">The NameHasEncoding property new value.</param>
#pragma warning disable
        [Published(SupportLevel.Internal)]
#pragma warning restore
        public void SetNameHasEncoding(bool nameHasEncoding)
        {
            // Passed as a one-byte bool, matching the other flag setters.
            ReportTable_UnManaged.REPORTTABLE_setNameHasEncoding(_unmanagedObject, nameHasEncoding);
        }

        /// <summary>
        /// Generat the table's report xml.
        /// </summary>
        /// <returns>The report xml.</returns>
        public override string generateReportXml()
        {
            ResultString returnString = new ResultString();
            ReportTable_UnManaged.REPORTTABLE_generateReportXml(_unmanagedObject, ref returnString);
            return Utils.GetReturnString(returnString, true);
        }

        /// <summary>
        /// Releases the unmanaged table.
        /// </summary>
        public void Dispose()
        {
            // Releases the native table and zeroes the handle, so later calls pass IntPtr.Zero
            // instead of a freed pointer.
            ReportTable_UnManaged.DisposeReportTable(_unmanagedObject);
            _unmanagedObject = System.IntPtr.Zero;
        }
#endregion
#region ReportTable_UnManaged
        /// <summary>
        /// P/Invoke entry points for tables. Each EntryPoint repeats the native export name, so
        /// renaming a C# method here does not change which export is bound.
        /// </summary>
        private class ReportTable_UnManaged
        {
#region Variable declarations

            [DllImport("ReportUtility.dll",
                EntryPoint = "CreateReportTable", CharSet = CharSet.Unicode)]
            public static extern IntPtr CreateReportTable(IntPtr name);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getColumnCount")]
            public static extern int REPORTTABLE_getColumnCount(IntPtr ReportTable);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getRowCount")]
            public static extern int REPORTTABLE_getRowCount(IntPtr ReportTable);

            /// <summary>
            /// Calls that can fail take an ExceptionHelper by reference, which the native side
            /// fills in and the caller inspects afterwards.
            /// </summary>
            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getColumnName", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_getColumnName(IntPtr ReportTable, Int32 index, [In, Out] ref ExceptionHelper result, [In, Out] ref ResultString returnString);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_setColumnName", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_setColumnName(IntPtr ReportTable, Int32 index, IntPtr name, [In, Out] ref ExceptionHelper result);

            /// <summary>
            /// values is marshaled as a pointer to the first IntPtr. Its length travels only in
            /// numberOfValues, so the two must agree.
            /// </summary>
            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_addColumn", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_addColumn(IntPtr ReportTable, Int32 index, IntPtr name, 
                [MarshalAs(UnmanagedType.LPArray)] IntPtr[] values, int numberOfValues, 
                [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_removeColumn", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_removeColumn(IntPtr ReportTable, Int32 index, [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_addRow", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_addRow(IntPtr ReportTable, Int32 index, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] values, int numberOfValues, [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_removeRow", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_removeRow(IntPtr ReportTable, Int32 index, [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getValue", CharSet = CharSet.Unicode)]
            public static extern IntPtr REPORTTABLE_getValue(IntPtr ReportTable, Int32 rowIndex, Int32 columnIndex, [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_setValue", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_setValue(IntPtr ReportTable, Int32 rowIndex, Int32 columnIndex, IntPtr ReportTableValue, [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_setRowId", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_setRowId(IntPtr ReportTable, Int32 index, IntPtr id, [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getRowId", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_getRowId(IntPtr ReportTable, Int32 index, [In, Out] ref ExceptionHelper result, [In, Out] ref ResultString returnString);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_setRowParentRowId", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_setRowParentRowId(IntPtr ReportTable, Int32 index, IntPtr id, [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getRowParentRowId", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_getRowParentRowId(IntPtr ReportTable, Int32 index, [In, Out] ref ExceptionHelper result, [In, Out] ref ResultString returnString);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_setRowBackgroundColor", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_setRowBackgroundColor(IntPtr ReportTable, Int32 index, IntPtr color, [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getRowBackgroundColor", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_getRowBackgroundColor(IntPtr ReportTable, Int32 index, [In, Out] ref ExceptionHelper result, [In, Out] ref ResultString returnString);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_setRowForegroundColor", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_setRowForegroundColor(IntPtr ReportTable, Int32 index, IntPtr color, [In, Out] ref ExceptionHelper result);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getRowForegroundColor", CharSet = CharSet.Unicode)]
            public static extern void REPORTTABLE_getRowForegroundColor(IntPtr ReportTable, Int32 index, [In, Out] ref ExceptionHelper result, [In, Out] ref ResultString returnString);

            /// <summary>
            /// [return: MarshalAs(UnmanagedType.I1)] reads a one-byte bool. Default bool marshaling
            /// expects a four-byte Win32 BOOL and would read three extra bytes.
            /// </summary>
            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getShowHeaders")]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool REPORTTABLE_getShowHeaders(IntPtr ReportTable);

            /// <summary>
            /// The flag is sent as a single byte, matching the I1 return of the getter.
            /// </summary>
            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_setShowHeaders")]
            public static extern void REPORTTABLE_setShowHeaders(IntPtr ReportTable, [MarshalAs(UnmanagedType.I1)] bool showHeadersValue);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getIsCollapsible")]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool REPORTTABLE_getIsCollapsible(IntPtr ReportTable);

            /// <summary>
            /// The flag is sent as a single byte, matching the I1 return of the getter.
            /// </summary>
            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_setIsCollapsible")]
            public static extern void REPORTTABLE_setIsCollapsible(IntPtr ReportTable, [MarshalAs(UnmanagedType.I1)] bool isCollapsibleValue);

            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_generateReportXml")]
            public static extern void REPORTTABLE_generateReportXml(IntPtr ReportTable, [In, Out] ref ResultString returnString);

            [DllImport("ReportUtility.dll",
                EntryPoint = "DisposeReportTable")]
            public static extern void DisposeReportTable(IntPtr reportTablePtr);

            /// <summary>
            /// Uses the same one-byte bool marshaling as the other flag getters.
            /// </summary>
            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_getNameHasEncoding")]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool REPORTTABLE_getNameHasEncoding(IntPtr ReportTable);

            /// <summary>
            /// Uses the same one-byte bool marshaling as the other flag setters.
            /// </summary>
            [DllImport("ReportUtility.dll",
                EntryPoint = "REPORTTABLE_setNameHasEncoding")]
            public static extern void REPORTTABLE_setNameHasEncoding(IntPtr ReportTable, [MarshalAs(UnmanagedType.I1)] bool nameHasEncoding);
#endregion
        }
#endregion
    }

#endregion

}
