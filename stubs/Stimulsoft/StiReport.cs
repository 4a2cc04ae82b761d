// Stand-in for the Stimulsoft.Report engine. A report engine is a renderer, so this is a plain stand-in that
// lets the code run: it keeps the registered data, renders it as a plain table of text (a title, then per
// data source a name row, a header row and one row per item), saves and loads templates and rendered
// documents in its own line format, and exports the rendered rows as lines of text in every format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report {
	public enum StiExportFormat { Pdf = 1, Excel = 2, Csv = 3, Word2007 = 4 }
	public enum StiReportUnitType { Centimeters }
	public enum StiReportLanguageType { CSharp }

	/// <summary>Global settings of the business-object dictionary.</summary>
	public sealed class StiOptions {
		public sealed class Dictionary {
			public sealed class BusinessObjects {
				public static bool AllowUseFields { get; set; }
				public static bool AllowUseProperties { get; set; }
				public static int MaxLevel { get; set; }
				public static Stimulsoft.Report.Dictionary.StiFieldsProcessingType FieldsProcessingType { get; set; }
				public static Stimulsoft.Report.Dictionary.StiPropertiesProcessingType PropertiesProcessingType { get; set; }
			}
		}
	}

	/// <summary>A data source of the report dictionary: a name and its column names.</summary>
	public class StiDataSource {
		internal StiDataSource(string name, string[] columns) { Name = name; Columns = columns; }
		public string Name { get; private set; }
		public string[] Columns { get; private set; }
	}

	/// <summary>The data given with RegData, by name.</summary>
	public class StiDataStore : List<KeyValuePair<string, object>> {
		/// <summary>Drops the data registered with RegData, the only data this store holds.</summary>
		public void ClearReportDatabase() { Clear(); }
	}

	/// <summary>
	/// The report dictionary: Synchronize adds a data source for each registered data, then tells the
	/// designers showing the report.
	/// </summary>
	public class StiDictionary {
		private StiReport _report;
		internal StiDictionary(StiReport report) { _report = report; }
		internal event EventHandler Synchronized;

		public void Clear() { _report.DataSources.Clear(); }

		public void Synchronize() {
			foreach (KeyValuePair<string, object> d in _report.DataStore) {
				if (_report.DataSources.Exists(s => s.Name == d.Key)) continue;
				List<string> cols = new List<string>();
				foreach (PropertyDescriptor p in StiReport.Columns(d.Value)) cols.Add(p.Name);
				_report.DataSources.Add(new StiDataSource(d.Key, cols.ToArray()));
			}
			if (Synchronized != null) Synchronized(this, EventArgs.Empty);
		}
	}

	public class StiReport {
		private const string Signature = "StiReport";
		private List<string[]> _rows = new List<string[]>();

		public StiReport() {
			DataSources = new List<StiDataSource>();
			DataStore = new StiDataStore();
			Dictionary = new StiDictionary(this);
			ReferencedAssemblies = new string[0];
		}

		public string ReportName { get; set; }
		public string ReportAlias { get; set; }
		public string ReportGuid { get; set; }
		public string ReportSource { get; set; }
		public StiReportUnitType ReportUnit { get; set; }
		public StiReportLanguageType ScriptLanguage { get; set; }
		public string[] ReferencedAssemblies { get; set; }
		public bool SaveReportInResources { get; set; }
		public StiDesigner Designer { get; set; }
		public List<StiDataSource> DataSources { get; private set; }
		public StiDataStore DataStore { get; private set; }
		public StiDictionary Dictionary { get; private set; }

		public void RegData(string name, object data) {
			DataStore.Add(new KeyValuePair<string, object>(name, data));
		}

		/// <summary>Shows the report in its designer.</summary>
		public void Design() {
			if (Designer == null) Designer = new StiDesigner();
			Designer.Report = this;
			Designer.ShowDialog();
		}

		public void Render() {
			_rows.Clear();
			_rows.Add(new string[] { ReportName ?? "" });
			foreach (KeyValuePair<string, object> d in DataStore) {
				_rows.Add(new string[] { d.Key });
				PropertyDescriptorCollection cols = Columns(d.Value);
				string[] head = new string[cols.Count];
				for (int i = 0; i < cols.Count; i++) head[i] = cols[i].Name;
				_rows.Add(head);
				foreach (object item in Items(d.Value)) {
					string[] row = new string[cols.Count];
					for (int i = 0; i < cols.Count; i++) row[i] = Convert.ToString(cols[i].GetValue(item));
					_rows.Add(row);
				}
			}
		}

		internal static PropertyDescriptorCollection Columns(object data) {
			if (data is ITypedList) return ((ITypedList)data).GetItemProperties(null);
			foreach (object item in Items(data)) return TypeDescriptor.GetProperties(item);
			return PropertyDescriptorCollection.Empty;
		}

		private static IEnumerable Items(object data) {
			if (data is IEnumerable && !(data is string)) return (IEnumerable)data;
			return data == null ? new object[0] : new object[] { data };
		}

		// Template and document files: the signature line, then Key=Value lines; a document adds its rows.
		public byte[] SaveToByteArray() { return Save(false); }

		public byte[] SaveDocumentToByteArray() { return Save(true); }

		public void Load(byte[] template) { Read(template); }

		public void LoadDocument(byte[] document) { Read(document); }

		private byte[] Save(bool document) {
			StringBuilder sb = new StringBuilder(Signature + "\n");
			sb.Append("ReportName=").Append(ReportName).Append('\n');
			sb.Append("ReferencedAssemblies=").Append(string.Join(";", ReferencedAssemblies ?? new string[0])).Append('\n');
			foreach (StiDataSource s in DataSources) sb.Append("DataSource=").Append(s.Name).Append('\t').Append(string.Join("\t", s.Columns)).Append('\n');
			if (document)
				foreach (string[] row in _rows) sb.Append("Row=").Append(string.Join("\t", Array.ConvertAll(row, Clean))).Append('\n');
			return Encoding.UTF8.GetBytes(sb.ToString());
		}

		private static string Clean(string s) {
			return s == null ? "" : s.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
		}

		private void Read(byte[] data) {
			string[] lines = Encoding.UTF8.GetString(data).Split('\n');
			if (lines[0] != Signature) throw new FormatException("Not a report file.");
			DataSources.Clear();
			_rows.Clear();
			for (int i = 1; i < lines.Length; i++) {
				int eq = lines[i].IndexOf('=');
				if (eq < 0) continue;
				string v = lines[i].Substring(eq + 1);
				switch (lines[i].Substring(0, eq)) {
					case "ReportName": ReportName = v; break;
					case "ReferencedAssemblies": ReferencedAssemblies = v.Length == 0 ? new string[0] : v.Split(';'); break;
					case "DataSource":
						string[] p = v.Split('\t');
						DataSources.Add(new StiDataSource(p[0], new List<string>(p).GetRange(1, p.Length - 1).ToArray()));
						break;
					case "Row": _rows.Add(v.Split('\t')); break;
				}
			}
		}

		/// <summary>
		/// Writes the rendered rows as lines of text, cells parted by ';' as in a CSV file, whatever the
		/// format asked for: this stand-in lays out no pages, pictures or sheets.
		/// </summary>
		public void ExportDocument(StiExportFormat format, Stream stream) {
			StringBuilder sb = new StringBuilder();
			foreach (string[] row in _rows)
				sb.Append(string.Join(";", Array.ConvertAll(row, c => c.IndexOfAny(new char[] { '"', ';' }) >= 0 ? "\"" + c.Replace("\"", "\"\"") + "\"" : c))).Append("\r\n");
			byte[] b = Encoding.UTF8.GetBytes(sb.ToString());
			stream.Write(b, 0, b.Length);
		}
	}
}

namespace Stimulsoft.Report.Dictionary {
	public enum StiFieldsProcessingType { All }
	public enum StiPropertiesProcessingType { All }
}
