namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Embedded interop type for Excel's Workbook interface, returned by Workbooks.Open. Matched by
    /// its Guid like Workbooks; no member is called.
    /// </summary>
    [TypeIdentifier, ComImport, Guid("000208DA-0000-0000-C000-000000000046")]
    public interface Workbook
    {
    }
}
