// Stand-in for the ReportViewer control (Microsoft.Reporting.WinForms), a report renderer that is
// not rebuilt here. It has only the members the forms use. It lays no .rdlc out: it shows the
// report's name, its parameters and the rows of every data source, main and subreport, as plain
// text, and renders the same text as a tab-separated table for the "Excel" export.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }

    public class Warning
    {
    }

    public class SubreportProcessingEventArgs : EventArgs
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

        public ReportDataSourceCollection DataSources
        {
            get { return dataSources; }
        }
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class LocalReport : IDisposable
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();
        private SubreportProcessingEventArgs subreports;

        public event SubreportProcessingEventHandler SubreportProcessing;

        public string ReportEmbeddedResource { get; set; }

        public ReportDataSourceCollection DataSources
        {
            get { return dataSources; }
        }

        public void SetParameters(IEnumerable<ReportParameter> values)
        {
            foreach (ReportParameter p in values)
            {
                parameters.RemoveAll(old => old.Name == p.Name);
                parameters.Add(p);
            }
        }

        /// <summary>Only the "Excel" format: the report's content as tab-separated text.</summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            if (format != "Excel")
            {
                throw new NotSupportedException(format);
            }
            // The real LocalReport answers "Excel" with a binary workbook, MIME type
            // application/vnd.ms-excel and extension xls; here the bytes are a UTF-8 byte-order
            // mark followed by tab-separated text, so a file named from fileNameExtension ends in
            // .tsv.
            mimeType = "text/tab-separated-values";
            encoding = "utf-8";
            fileNameExtension = "tsv";
            streams = new string[0];
            warnings = new Warning[0];
            var text = new UTF8Encoding(true);
            var bytes = new List<byte>(text.GetPreamble());
            bytes.AddRange(text.GetBytes(Content(false)));
            return bytes.ToArray();
        }

        /// <summary>Asks the form for its subreport data, once for each refresh.</summary>
        internal void ProcessSubreports()
        {
            subreports = new SubreportProcessingEventArgs();
            if (SubreportProcessing != null)
            {
                SubreportProcessing(this, subreports);
            }
        }

        internal string Content(bool refresh)
        {
            if (refresh || subreports == null)
            {
                ProcessSubreports();
            }
            var sb = new StringBuilder();
            sb.AppendLine(ReportEmbeddedResource);
            foreach (ReportParameter p in parameters)
            {
                sb.AppendLine(p.Name + "\t" + p.Value);
            }
            foreach (ReportDataSource ds in dataSources)
            {
                AppendTable(sb, ds);
            }
            foreach (ReportDataSource ds in subreports.DataSources)
            {
                AppendTable(sb, ds);
            }
            return sb.ToString();
        }

        private static void AppendTable(StringBuilder sb, ReportDataSource ds)
        {
            sb.AppendLine();
            sb.AppendLine("[" + ds.Name + "]");
            DataTable table = ds.Value as DataTable;
            if (table == null)
            {
                var list = ds.Value as IEnumerable;
                if (list != null)
                {
                    foreach (object item in list)
                    {
                        var row = item as DataRowView;
                        sb.AppendLine(row != null ? Line(row.Row.ItemArray) : Convert.ToString(item));
                    }
                }
                return;
            }
            var names = new List<object>();
            foreach (DataColumn c in table.Columns)
            {
                names.Add(c.ColumnName);
            }
            sb.AppendLine(Line(names.ToArray()));
            foreach (DataRow row in table.Rows)
            {
                sb.AppendLine(Line(row.ItemArray));
            }
        }

        private static string Line(object[] cells)
        {
            var text = new string[cells.Length];
            for (int i = 0; i < cells.Length; i++)
            {
                object v = cells[i];
                text[i] = v is DateTime && ((DateTime)v).TimeOfDay == TimeSpan.Zero ? ((DateTime)v).ToString("yyyy-MM-dd") : Convert.ToString(v);
            }
            return string.Join("\t", text);
        }

        public void Dispose()
        {
        }
    }

    public class ReportViewer : UserControl
    {
        private readonly LocalReport localReport = new LocalReport();
        private readonly TextBox view = new TextBox();

        public ReportViewer()
        {
            view.Multiline = true;
            view.ReadOnly = true;
            view.WordWrap = false;
            view.ScrollBars = ScrollBars.Both;
            view.BackColor = SystemColors.Window;
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }

        public LocalReport LocalReport
        {
            get { return localReport; }
        }

        [DefaultValue(true)]
        public bool ShowExportButton { get; set; } = true;

        /// <summary>
        /// Fills the text box at once on the calling thread and raises SubreportProcessing once for
        /// the whole refresh; the real viewer renders in the background and raises that event for
        /// each subreport instance it processes.
        /// </summary>
        public void RefreshReport()
        {
            view.Text = localReport.Content(true).Replace("\r\n", "\n").Replace("\n", "\r\n");
            view.Select(0, 0);
        }
    }
}
