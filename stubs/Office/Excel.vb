' Stand-in for Microsoft.Office.Interop.Excel: the interfaces the add-in and the host call, and
' no more. The host (stubs/ExcelHost) implements them in memory.
Imports System.Collections
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel

    ''' <summary>
    ''' Declares a subset of Excel's interop interfaces, enums and the workbook-open delegate as
    ''' dual COM interfaces, so nothing here shows how Excel itself resolves ranges, sheets, add-ins
    ''' or RTD topics.
    ''' </summary>
    Public Delegate Sub AppEvents_WorkbookOpenEventHandler(Wb As Workbook)

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4101"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface Application
        ReadOnly Property ActiveSheet As Object
        ReadOnly Property ActiveWorkbook As Workbook
        ReadOnly Property ActiveCell As Range
        ReadOnly Property Selection As Object
        ReadOnly Property Caller(Optional Index As Object = Nothing) As Object
        ReadOnly Property Ready As Boolean
        Property ScreenUpdating As Boolean
        ReadOnly Property AddIns As AddIns
        ReadOnly Property WorksheetFunction As WorksheetFunction
        ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
        Event WorkbookOpen As AppEvents_WorkbookOpenEventHandler
    End Interface

    Public Enum XlFileFormat
        xlExcel8 = 56
        xlOpenXMLWorkbook = 51
        xlOpenXMLWorkbookMacroEnabled = 52
    End Enum

    Public Enum XlReferenceStyle
        xlA1 = 1
        xlR1C1 = -4150
    End Enum

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4102"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface Workbook
        ReadOnly Property Name As String
        ReadOnly Property Worksheets As Sheets
        ReadOnly Property FileFormat As XlFileFormat
    End Interface

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4103"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface Sheets
        Inherits IEnumerable
        ReadOnly Property Count As Integer
    End Interface

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4104"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface Worksheet
        ReadOnly Property Name As String
        ReadOnly Property Cells As Range
        ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
    End Interface

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4105"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface Range
        Inherits IEnumerable
        ReadOnly Property Row As Integer
        ReadOnly Property Column As Integer
        Property Value2 As Object
        ReadOnly Property Resize(Optional RowSize As Object = Nothing, Optional ColumnSize As Object = Nothing) As Range
        ReadOnly Property Offset(Optional RowOffset As Object = Nothing, Optional ColumnOffset As Object = Nothing) As Range
        ReadOnly Property Address(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String
        Default ReadOnly Property Item(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As Object
    End Interface

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4106"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface AddIns
        Function Add(Filename As String, Optional CopyFile As Object = Nothing) As AddIn
    End Interface

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4107"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface AddIn
        Property Installed As Boolean
    End Interface

    <ComImport, Guid("5b1e7c30-6a0d-4b8e-9c21-0d3f7a2e4108"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface WorksheetFunction
        ''' <summary>
        ''' The Excel interop library declares the RTD topics as separate optional parameters, not
        ''' as a ParamArray array as this stub does.
        ''' </summary>
        Function RTD(progID As Object, server As Object, ParamArray topics As Object()) As Object
    End Interface

    ' Excel's real-time data server and the callback Excel hands it.
    <ComImport, Guid("ec0e6191-db51-11d3-8f3e-00c04f3651b8"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface IRtdServer
        Function ServerStart(CallbackObject As IRTDUpdateEvent) As Integer
        Function ConnectData(TopicID As Integer, ByRef Strings As Array, ByRef GetNewValues As Boolean) As Object
        Function RefreshData(ByRef TopicCount As Integer) As Array
        Sub DisconnectData(TopicID As Integer)
        Function Heartbeat() As Integer
        Sub ServerTerminate()
    End Interface

    <ComImport, Guid("a43788c1-d91b-11d3-8f39-00c04f3651b8"), InterfaceType(ComInterfaceType.InterfaceIsDual)>
    Public Interface IRTDUpdateEvent
        Sub UpdateNotify()
    End Interface

End Namespace
