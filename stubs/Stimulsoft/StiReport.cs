// Stand-in for the Stimulsoft.Report engine. A report engine is a renderer, so this is a plain stand-in that
// lets the code run: it keeps the registered data, renders it as a plain table of text (a title, then per
// data source a name row, a header row and one row per item), saves and loads templates and rendered
// documents in its own line format, and exports the rendered rows as PDF, CSV, SpreadsheetML, DOCX, GIF or JPEG.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report {
	public enum StiExportFormat { Pdf = 1, Excel = 2, Csv = 3, Word2007 = 4, ImageGif = 17, ImageJpeg = 21 }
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

	/// <summary>The report dictionary: Synchronize adds a data source for each registered data.</summary>
	public class StiDictionary {
		private StiReport _report;
		internal StiDictionary(StiReport report) { _report = report; }

		public void Clear() { _report.DataSources.Clear(); }

		public void Synchronize() {
			foreach (KeyValuePair<string, object> d in _report.DataStore) {
				if (_report.DataSources.Exists(s => s.Name == d.Key)) continue;
				List<string> cols = new List<string>();
				foreach (PropertyDescriptor p in StiReport.Columns(d.Value)) cols.Add(p.Name);
				_report.DataSources.Add(new StiDataSource(d.Key, cols.ToArray()));
			}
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
		private bool IsRendered { get; set; }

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
			IsRendered = true;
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
			sb.Append("ReportAlias=").Append(ReportAlias).Append('\n');
			sb.Append("ReportGuid=").Append(ReportGuid).Append('\n');
			sb.Append("ReportUnit=").Append(ReportUnit).Append('\n');
			sb.Append("ScriptLanguage=").Append(ScriptLanguage).Append('\n');
			sb.Append("ReferencedAssemblies=").Append(string.Join(";", ReferencedAssemblies ?? new string[0])).Append('\n');
			foreach (StiDataSource s in DataSources) sb.Append("DataSource=").Append(s.Name).Append('\t').Append(string.Join("\t", s.Columns)).Append('\n');
			if (document && IsRendered) {
				sb.Append("Rendered=True\n");
				foreach (string[] row in _rows) sb.Append("Row=").Append(string.Join("\t", Array.ConvertAll(row, Clean))).Append('\n');
			}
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
			IsRendered = false;
			for (int i = 1; i < lines.Length; i++) {
				int eq = lines[i].IndexOf('=');
				if (eq < 0) continue;
				string v = lines[i].Substring(eq + 1);
				switch (lines[i].Substring(0, eq)) {
					case "ReportName": ReportName = v; break;
					case "ReportAlias": ReportAlias = v; break;
					case "ReportGuid": ReportGuid = v; break;
					case "ReportUnit": ReportUnit = (StiReportUnitType)Enum.Parse(typeof(StiReportUnitType), v); break;
					case "ScriptLanguage": ScriptLanguage = (StiReportLanguageType)Enum.Parse(typeof(StiReportLanguageType), v); break;
					case "ReferencedAssemblies": ReferencedAssemblies = v.Length == 0 ? new string[0] : v.Split(';'); break;
					case "DataSource":
						string[] p = v.Split('\t');
						DataSources.Add(new StiDataSource(p[0], p.Length > 1 ? new List<string>(p).GetRange(1, p.Length - 1).ToArray() : new string[0]));
						break;
					case "Rendered": IsRendered = true; break;
					case "Row": _rows.Add(v.Split('\t')); break;
				}
			}
		}

		/// <summary>Writes the rendered rows in the given format.</summary>
		public void ExportDocument(StiExportFormat format, Stream stream) {
			switch (format) {
				case StiExportFormat.Pdf: ExportPdf(stream); break;
				case StiExportFormat.Csv: Write(stream, Lines(";", true)); break;
				case StiExportFormat.Excel: ExportSpreadsheet(stream); break;
				case StiExportFormat.Word2007: ExportDocx(stream); break;
				case StiExportFormat.ImageGif: ExportImage(stream, ImageFormat.Gif); break;
				case StiExportFormat.ImageJpeg: ExportImage(stream, ImageFormat.Jpeg); break;
				default: throw new NotSupportedException("Export format " + format + " is not supported.");
			}
		}

		private List<string> Lines(string separator, bool quote) {
			List<string> lines = new List<string>();
			foreach (string[] row in _rows) {
				string[] cells = row;
				if (quote) cells = Array.ConvertAll(row, c => c.IndexOfAny(new char[] { '"', ';' }) >= 0 ? "\"" + c.Replace("\"", "\"\"") + "\"" : c);
				lines.Add(string.Join(separator, cells));
			}
			return lines;
		}

		private static void Write(Stream stream, List<string> lines) {
			byte[] b = Encoding.UTF8.GetBytes(string.Join("\r\n", lines) + "\r\n");
			stream.Write(b, 0, b.Length);
		}

		private static string Xml(string s) {
			return System.Security.SecurityElement.Escape(s);
		}

		private void ExportSpreadsheet(Stream stream) {
			List<string> x = new List<string>();
			x.Add("<?xml version=\"1.0\"?><?mso-application progid=\"Excel.Sheet\"?>");
			x.Add("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Report\"><Table>");
			foreach (string[] row in _rows) {
				StringBuilder sb = new StringBuilder("<Row>");
				foreach (string c in row) sb.Append("<Cell><Data ss:Type=\"String\">").Append(Xml(c)).Append("</Data></Cell>");
				x.Add(sb.Append("</Row>").ToString());
			}
			x.Add("</Table></Worksheet></Workbook>");
			Write(stream, x);
		}

		private void ExportDocx(Stream stream) {
			StringBuilder body = new StringBuilder();
			foreach (string line in Lines("\t", false)) body.Append("<w:p><w:r><w:t xml:space=\"preserve\">").Append(Xml(line)).Append("</w:t></w:r></w:p>");
			using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true)) {
				Entry(zip, "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
				Entry(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
				Entry(zip, "word/document.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + body + "</w:body></w:document>");
			}
		}

		private static void Entry(ZipArchive zip, string name, string text) {
			using (StreamWriter w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false))) w.Write(text);
		}

		private void ExportImage(Stream stream, ImageFormat format) {
			List<string> lines = Lines("    ", false);
			using (Font f = new Font(FontFamily.GenericMonospace, 10F))
			using (Bitmap bmp = new Bitmap(800, 20 + 16 * lines.Count))
			using (Graphics g = Graphics.FromImage(bmp)) {
				g.Clear(Color.White);
				for (int i = 0; i < lines.Count; i++) g.DrawString(lines[i], f, Brushes.Black, 10F, 10F + 16F * i);
				bmp.Save(stream, format);
			}
		}

		// A4 pages of 60 lines in Helvetica 10pt; characters outside Latin-1 become '?'.
		private void ExportPdf(Stream stream) {
			List<string> lines = Lines("    ", false);
			int pages = Math.Max(1, (lines.Count + 59) / 60);
			List<string> objs = new List<string>();
			objs.Add("<< /Type /Catalog /Pages 2 0 R >>");
			StringBuilder kids = new StringBuilder();
			for (int p = 0; p < pages; p++) kids.Append(4 + 2 * p).Append(" 0 R ");
			objs.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>");
			objs.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
			for (int p = 0; p < pages; p++) {
				StringBuilder c = new StringBuilder("BT /F1 10 Tf 12 TL 40 800 Td\n");
				for (int i = p * 60; i < Math.Min(lines.Count, p * 60 + 60); i++) {
					c.Append('(').Append(lines[i].Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
				}
				c.Append("ET");
				objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
				objs.Add("<< /Length " + Latin1.GetByteCount(c.ToString()) + " >>\nstream\n" + c + "\nendstream");
			}
			MemoryStream ms = new MemoryStream();
			List<long> offsets = new List<long>();
			PdfWrite(ms, "%PDF-1.4\n");
			for (int i = 0; i < objs.Count; i++) {
				offsets.Add(ms.Length);
				PdfWrite(ms, (i + 1) + " 0 obj\n" + objs[i] + "\nendobj\n");
			}
			long xref = ms.Length;
			StringBuilder t = new StringBuilder("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n");
			foreach (long o in offsets) t.Append(o.ToString("0000000000")).Append(" 00000 n \n");
			t.Append("trailer\n<< /Size " + (objs.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			PdfWrite(ms, t.ToString());
			ms.WriteTo(stream);
		}

		private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1", EncoderFallback.ReplacementFallback, DecoderFallback.ReplacementFallback);

		private static void PdfWrite(MemoryStream ms, string s) {
			byte[] b = Latin1.GetBytes(s);
			ms.Write(b, 0, b.Length);
		}
	}
}

namespace Stimulsoft.Report.Dictionary {
	public enum StiFieldsProcessingType { All }
	public enum StiPropertiesProcessingType { All }
}
