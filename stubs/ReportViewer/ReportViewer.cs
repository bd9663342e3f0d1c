// Stand-in for the Microsoft.Reporting.WinForms ReportViewer control: no package registry reachable here
// serves it, and it is a report renderer. It holds only the members the module calls and shows the report's
// parameters and data rows as plain text; the report definition named by ReportPath is read so that, as the
// real control does, a data source or parameter the definition does not declare is refused.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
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

    public class ReportDataSource
    {
        public ReportDataSource() { }

        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource> { }

    public class LocalReport
    {
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();
        /// <summary>
        /// Both flags are only stored in this stub and change nothing, since it renders plain text;
        /// in the real control they decide whether external images and hyperlinks in the report are
        /// shown.
        /// </summary>
        public bool EnableExternalImages { get; set; }
        public bool EnableHyperlinks { get; set; }
        /// <summary>
        /// This stub only stores ReportEmbeddedResource and always reads the definition from
        /// ReportPath, whereas the real LocalReport loads the definition from the embedded resource
        /// this names.
        /// </summary>
        public string ReportEmbeddedResource { get; set; }
        public string ReportPath { get; set; }

        private IEnumerable<string> Declared(string element)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ReportPath);
            return XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == element).Select(e => (string)e.Attribute("Name"));
        }

        public void SetParameters(ReportParameter parameter)
        {
            if (!Declared("ReportParameter").Contains(parameter.Name))
                throw new ArgumentException("An attempt was made to set a report parameter '" + parameter.Name + "' that is not defined in this report.");
            parameters.RemoveAll(p => p.Name == parameter.Name);
            parameters.Add(parameter);
        }

        internal string Render()
        {
            List<string> dataSets = Declared("DataSet").ToList();
            StringBuilder text = new StringBuilder();
            foreach (ReportParameter p in parameters) text.AppendLine(p.Name + ": " + p.Value);
            foreach (ReportDataSource source in DataSources)
            {
                if (!dataSets.Contains(source.Name))
                    throw new InvalidOperationException("The data source '" + source.Name + "' is not declared in the report definition.");
                text.AppendLine().AppendLine("[" + source.Name + "]");
                foreach (object row in (source.Value as IEnumerable) ?? new object[0])
                {
                    foreach (var property in row.GetType().GetProperties())
                        text.AppendLine(property.Name + ": " + property.GetValue(row, null));
                    text.AppendLine();
                }
            }
            return text.ToString();
        }
    }

    public class ReportViewer : UserControl
    {
        private readonly TextBox view = new TextBox
        {
            Name = "view", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill
        };

        public ReportViewer()
        {
            Controls.Add(view);
        }

        public LocalReport LocalReport { get; } = new LocalReport();

        public void RefreshReport()
        {
            view.Text = LocalReport.Render().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }
    }
}
