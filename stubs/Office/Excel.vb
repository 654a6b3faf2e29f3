' Stand-in for Microsoft.Office.Interop.Excel: the interfaces the add-in and the host call, and
' no more. The host (stubs/ExcelHost) implements them in memory.
Imports System.Collections
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4101"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface Application
        ReadOnly Property ActiveSheet As Object
        ReadOnly Property ActiveWorkbook As Workbook
    End Interface

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4102"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface Workbook
        ReadOnly Property Name As String
        ReadOnly Property Worksheets As Sheets
    End Interface

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4103"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface Sheets
        Inherits IEnumerable
        ReadOnly Property Count As Integer
    End Interface

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4104"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface Worksheet
        ReadOnly Property Name As String
    End Interface

End Namespace
