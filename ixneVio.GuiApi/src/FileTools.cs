/*
 * Helpers for picking files through the standard Windows open and save dialogs, and for writing or
 * reading a MapObjectDocument as XML through the ixneVio object writer and reader. The short
 * overloads fill in a default title and pass down to the full dialog methods. Each dialog method
 * returns the chosen path, or null when the user cancels. The XML helpers report any serialization
 * error in a message box instead of throwing it.
 */
namespace ixneVio.GuiApi
{
	using System;
	using System.Windows.Forms;

	using ixneVio.ClassLib.Maps;
	using ixneVio.Api;

	public class FileTools
	{
		public static string GetReadFileName(string defaultFileName)
		{
			// The title defaults to "Load " plus the given name, so "data.xml" gives the title
			// "Load data.xml".
			return GetReadFileName(defaultFileName, "Load " + defaultFileName);
		}
		public static string GetReadFileName(string defaultFileName, string title)
		{
			return GetFileName(defaultFileName, title, true);
		}


		public static string GetWriteFileName(string defaultFileName)
		{
			return GetWriteFileName(defaultFileName, "Save " + defaultFileName);
		}
		public static string GetWriteFileName(string defaultFileName, string title)
		{
			int dummy = 0;
			// The filter index chosen by the user is not needed here, so the out value is
			// discarded.
			return GetWriteFileName(defaultFileName, title, false, null, out dummy);
		}

		/// <summary>
		/// Returns the chosen path, or null on cancel. filterIndex is written in both cases, so
		/// callers can read the user's chosen file type even after a cancel.
		/// </summary>
		public static string GetWriteFileName(string defaultPathAndFileName, string title, bool mustExist, string additionalExtensions, out int filterIndex)
		{
			SaveFileDialog sd = new SaveFileDialog();

			string  path   = System.IO.Path.GetDirectoryName(defaultPathAndFileName);
			string  file   = System.IO.Path.GetFileName(defaultPathAndFileName);
			string  ext    = System.IO.Path.GetExtension(defaultPathAndFileName);
			// Strips the leading dot, so "report.csv" yields "csv" for the filter description.
			if (ext != null && ext.Length > 0 && ext[0] == '.') ext = ext.Remove(0, 1);

			if (path == null || path == string.Empty || path == file)
				path   = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

			string  filter = "All files (*.*)|*.*";
			if (additionalExtensions != null)
			{
				// Each extra extension is put in front of the list, so "xml;txt" ends up ordered
				// txt, xml, then All files.
				string[] exts = additionalExtensions.Split(';');
				foreach(string e in exts)
					filter   = e+" files (*."+e+")|*"+e+"|" + filter;
			}
			// The default file's own type is prepended last, so it always sits first and
			// FilterIndex 1 preselects it.
			if (ext != null && ext != string.Empty)
				filter   = ext+" files (*."+ext+")|*"+ext+"|" + filter;
			sd.Filter			  = filter;
			sd.FilterIndex		  = 1;
			sd.RestoreDirectory	  = true;
			// Saving to a name that does not exist yet must be allowed.
			sd.CheckFileExists	  = false;
			sd.FileName           = file;
			sd.Title              = title;

			DialogResult dr = sd.ShowDialog();
			filterIndex = sd.FilterIndex;
			if (dr == DialogResult.OK)
				return sd.FileName;
			
			return null;
		}

		
		public static string GetFileName(string defaultPathAndFileName, string title, bool mustExist)
		{
			OpenFileDialog of = new OpenFileDialog();

			string  path   = System.IO.Path.GetDirectoryName(defaultPathAndFileName);
			string  file   = System.IO.Path.GetFileName(defaultPathAndFileName);
			string  ext    = System.IO.Path.GetExtension(defaultPathAndFileName);
			if (ext != null && ext.Length > 0 && ext[0] == '.') ext.Remove(0, 1);

			if (path == null || path == string.Empty || path == file)
				path   = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

			string  filter = "All files (*.*)|*.*";
			if (ext != null && ext != string.Empty)
				filter   = ext+" files (*"+ext+")|*"+ext+"|" + filter;
			of.Filter			  = filter;
			of.FilterIndex		  = 1;
			of.RestoreDirectory	  = true;
			// With mustExist true, the dialog itself refuses names of files that are not there.
			of.CheckFileExists	  = mustExist;
			of.FileName           = file;
			of.Title              = title;

			DialogResult dr = of.ShowDialog();
			if (dr == DialogResult.OK)
				return of.FileName;
			
			return null;
		}

		/// <summary>
		/// Returns false when the writer throws. Errors from opening the file are outside the try
		/// block and propagate to the caller.
		/// </summary>
		public static bool WriteXmlDocument(string fileName, MapObjectDocument mdoc)
		{
			bool retValue = true;
			// FileMode.Create truncates an existing file, so its old content is lost even if
			// writing then fails.
			System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 32768);
			IObjectWriter writer = new XmlObjectWriter();

			try
			{
				writer.Initialize(fs, null);
				writer.WriteObject(mdoc);
			}
			catch(System.Exception xe)
			{
				MessageBox.Show(xe.Message, "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Error);
				retValue = false;
			}
			// The stream is closed on both the success and the error path.
			fs.Close();
			return retValue;
		}

		public static MapObjectDocument ReadXmlDocument(string fileName, System.Type t)
		{
			MapObjectDocument retValue = null;
			System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 32768);
			IObjectReader reader = new XmlObjectReader();

			try
			{
				reader.Initialize(fs, null);
				// The result is null if an error was caught or the object read is not a
				// MapObjectDocument.
				retValue = reader.ReadNextObject(t) as MapObjectDocument;
			}
			catch(System.Exception xe)
			{
				MessageBox.Show(xe.Message, "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			fs.Close();
			return retValue;
		}

	}
}
