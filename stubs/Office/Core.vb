' Stand-in for Office's Microsoft.Office.Core interop types (ribbon, COM add-in): the members the
' add-in and the host call. Extensibility's IDTExtensibility2 comes from the real
' Microsoft.VisualStudio.Interop package.

Namespace Microsoft.Office.Core

    Public Interface IRibbonExtensibility
        Function GetCustomUI(RibbonID As String) As String
    End Interface

    Public Interface IRibbonUI
        Sub Invalidate()
    End Interface

    Public Interface IRibbonControl
        ReadOnly Property Id As String
    End Interface

    Public Interface COMAddIn
    End Interface

End Namespace
