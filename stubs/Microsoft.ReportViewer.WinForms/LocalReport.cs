// Stand-in for Microsoft's ReportViewer renderer, which no registry serves here. It is not a renderer and lays out
// no report items: Render writes each DataSet of the report definition and its data source's rows as PDF text.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private string reportEmbeddedResource;
        private Assembly definitionAssembly;

        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        public string ReportEmbeddedResource
        {
            get { return reportEmbeddedResource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                reportEmbeddedResource = value;
                definitionAssembly = Assembly.GetCallingAssembly();
            }
        }

        /// <summary>
        /// Empty in this stub; ReportViewer's LocalReport.Refresh reprocesses the report with
        /// current data.
        /// </summary>
        public void Refresh()
        {
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            // This stub accepts only "PDF", whereas ReportViewer also renders other formats such
            // as Excel, Word and Image.
            if (format != "PDF")
                throw new NotSupportedException(format);

            Stream definition = reportEmbeddedResource == null ? null : definitionAssembly.GetManifestResourceStream(reportEmbeddedResource);
            if (definition == null)
                throw new InvalidOperationException("The report definition has not been specified or was not found: " + reportEmbeddedResource);

            XNamespace rdl = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
            MemoryStream pdf = new MemoryStream();
            Document document = new Document();
            PdfWriter.GetInstance(document, pdf);
            document.Open();
            foreach (XElement dataSet in XDocument.Load(definition).Descendants(rdl + "DataSet"))
            {
                string name = (string)dataSet.Attribute("Name");
                ReportDataSource source = DataSources.FirstOrDefault(d => d.Name == name);
                if (source == null)
                    throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + name + "'.");

                document.Add(new Paragraph(name));
                foreach (object row in (IEnumerable)source.Value)
                    foreach (XElement field in dataSet.Descendants(rdl + "Field"))
                    {
                        object value = row.GetType().GetProperty(field.Element(rdl + "DataField").Value).GetValue(row);
                        byte[] image = value as byte[];
                        document.Add(new Paragraph(field.Attribute("Name").Value + ": " + (image == null ? value : "[imagem " + image.Length + " bytes]")));
                    }
            }
            document.Close();

            mimeType = "application/pdf";
            encoding = null;
            fileNameExtension = "pdf";
            streams = new string[0];
            warnings = new Warning[0];
            return pdf.ToArray();
        }
    }
}
