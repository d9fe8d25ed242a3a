// Stand-in for Microsoft's ReportViewer renderer: a rendering warning; this stand-in gives none.
namespace Microsoft.Reporting.WinForms
{
    public class Warning
    {
    }
}
