using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using ixneVio.Api;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// File and stream helpers used by the channels, the jobs and the GUI.
	/// </summary>
	public class FileTools
	{
		public static DirectoryInfo CheckCreateDirectory(string path)
		{
			DirectoryInfo di = new DirectoryInfo(path);
			if (!di.Exists)
				di.Create();
			return di;
		}

		/// <summary>
		/// Creates the folder of a path. Unless isDirectory is set, the last part of the path is
		/// taken as a file name; a path ending in a separator names the folder itself.
		/// </summary>
		public static void CheckCreatePath(string path, bool isDirectory)
		{
			string dir = isDirectory ? path : Path.GetDirectoryName(path);
			if (dir != null && dir.Length > 0)
				CheckCreateDirectory(dir);
		}

		public static void RemoveFiles(string dir, string mask)
		{
			foreach (FileInfo fi in new DirectoryInfo(dir).GetFiles(mask))
				fi.Delete();
		}

		/// <summary>
		/// Copies src from its current position to its end into dst.
		/// </summary>
		public static void WriteThrough(Stream src, Stream dst)
		{
			byte[] buffer = new byte[NetTools.WriteBufferSize];
			int read;
			while ((read = src.Read(buffer, 0, buffer.Length)) > 0)
				dst.Write(buffer, 0, read);
		}

		/// <summary>
		/// Creates (or overwrites) the file at path with the rest of the stream.
		/// </summary>
		public static void WriteFile(Stream s, string path)
		{
			FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
			try
			{
				WriteThrough(s, fs);
			}
			finally
			{
				fs.Close();
			}
		}

		/// <summary>
		/// Reads the key=value lines of one [section] of an INI file; the section name is matched
		/// without regard to case, and lines starting with ';' are comments.
		/// </summary>
		public static NameValueCollection LoadIniFileSection(string file, string section)
		{
			NameValueCollection values = new NameValueCollection();
			bool inSection = false;
			foreach (string raw in File.ReadAllLines(file, Encoding.Default))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					inSection = string.Compare(line.Substring(1, line.Length - 2).Trim(), section, true) == 0;
					continue;
				}
				int eq = line.IndexOf('=');
				if (inSection && eq > 0 && !line.StartsWith(";"))
					values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			return values;
		}

		/// <summary>
		/// Reads one line of single-byte text. The line keeps its closing "\n" and loses any
		/// "\r", so an empty line comes back as "\n". Stops after maxLength bytes; returns null
		/// at the end of the stream.
		/// </summary>
		public static string ReadLine(Stream s, int maxLength)
		{
			StringBuilder sb = new StringBuilder();
			int b = -1;
			for (int i = 0; i < maxLength; i++)
			{
				b = s.ReadByte();
				if (b == -1)
					break;
				if (b == '\r')
					continue;
				sb.Append((char) b);
				if (b == '\n')
					break;
			}
			if (b == -1 && sb.Length == 0)
				return null;
			return sb.ToString();
		}

		/// <summary>
		/// Inserts text between the name and the extension: "out/a.edi" gives "out/a&lt;insert&gt;.edi".
		/// </summary>
		public static string FileNameInsert(string fileName, string insert)
		{
			string dir = Path.GetDirectoryName(fileName);
			string name = Path.GetFileNameWithoutExtension(fileName) + insert + Path.GetExtension(fileName);
			return (dir == null || dir.Length == 0) ? name : Path.Combine(dir, name);
		}

		/// <summary>
		/// Guesses the format from the first line of a file.
		/// </summary>
		public static EdiFileType GuessFileType(string firstLine)
		{
			if (firstLine == null)
				return EdiFileType.None;
			string s = firstLine.TrimStart();
			if (s.StartsWith("UNA") || s.StartsWith("UNB"))
				return EdiFileType.Edifact;
			if (s.StartsWith("ISA"))
				return EdiFileType.AnsiX12;
			if (s.StartsWith("<"))
				return EdiFileType.Xml;
			return EdiFileType.None;
		}
	}
}
