/*
 * Declares a COM-imported Excel Workbooks interface through which managed code can enumerate the
 * collection and open a file as a Workbook. TypeIdentifier with the GUID lets this local
 * declaration match the interop type by type equivalence.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DefaultMember names "_Default" as the member that late-bound callers reach when indexing the
    /// collection without a member name.
    /// </summary>
    [TypeIdentifier, ComImport, DefaultMember("_Default"), Guid("000208DB-0000-0000-C000-000000000046")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// Only Filename is required; each optional object is marshalled as a VARIANT.
        /// LCIDConversion(0x0f) inserts the caller's locale ID at zero-based unmanaged position 15,
        /// after all fifteen declared parameters.
        /// </summary>
        [LCIDConversion(0x0f), DispId(0x783)][return: MarshalAs(UnmanagedType.Interface)]
        Workbook Open([In, MarshalAs(UnmanagedType.BStr)] string Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object UpdateLinks, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Origin, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Delimiter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Editable, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Notify, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Converter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CorruptLoad);
    }
}
