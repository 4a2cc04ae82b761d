/*
 * Copies a large-object property of one object to and from a file through reflection. Export reads
 * the getter and writes the value to a file; Import reads a file and passes its contents to the
 * setter. TypeOfFile picks the form: a byte array written as is for Binary, or a string encoded as
 * ASCII for Ascii. The property's type must match the chosen file type.
 */
namespace Quavito.Eva.Core.Persistence.Common
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Text;

	

	/// <summary>
	/// </summary>
	public class FileLobSupport
	{
		PropertyInfo lobPropertySet_ = null;
		PropertyInfo lobPropertyGet_ = null;
		FileType     typeOfFile_ = FileType.Binary;
		Object       obj_ = null;
		PropertyInfo extensionProperty_ = null;
		PropertyInfo pathProperty_ = null;

		public enum FileType
		{
			Binary = 0,
			Ascii  = 1,
		}
		
		public FileLobSupport(Object obj, PropertyInfo getLobMethod, PropertyInfo setLobMethod)
		{
			lobPropertyGet_ = getLobMethod;
			lobPropertySet_ = setLobMethod;
			obj_ = obj;
		}
		
		/// <summary>
		/// Writes to a fresh temporary file and returns its name so the caller can locate the
		/// export.
		/// </summary>
		public string Export()
		{
			string fileName =   FileNameWithPath();
			Export(fileName);
			return fileName;
		}

		public void Export(string fileName)
		{
			switch (TypeOfFile)
			{
				case FileType.Binary :
					// FileMode.Create overwrites an existing file, including the empty file that
					// Path.GetTempFileName creates.
					FileStream fs = new FileStream (fileName,  FileMode.Create);
					BinaryWriter bw = new BinaryWriter(fs);
					byte[] data = (byte[])lobPropertyGet_.GetGetMethod().Invoke(obj_, null);
					bw.Write(data, 0, data.Length);
					bw.Close();
					fs.Close();
					break;
				case FileType.Ascii :
					FileStream fs2 = new FileStream (fileName,  FileMode.Create);
					StreamWriter sw = new StreamWriter(fs2, Encoding.ASCII);
					string text = (string)lobPropertyGet_.GetGetMethod().Invoke(obj_, null);
					sw.Write(text);
					sw.Close();
					fs2.Close();
					break;
				default :
					break;
			}
		}

		public void Import(string fileName)
		{
			object[] args = new object[1];
			switch (TypeOfFile)
			{
				case FileType.Binary :
					FileStream fs = new FileStream (fileName,  FileMode.Open, FileAccess.Read);
					BinaryReader br = new BinaryReader(fs);
					// Reads the whole file in one call sized by its length.
					byte[] data = br.ReadBytes((int)fs.Length);
					args[0] = data;
					lobPropertySet_.GetSetMethod().Invoke(obj_, args );
					br.Close();
					fs.Close();
					break;
				case FileType.Ascii :
					// Bytes outside the ASCII range decode as '?'.
					StreamReader sr = new StreamReader(fileName, Encoding.ASCII);
					string txt =sr.ReadToEnd();
					args[0] = txt;
					lobPropertySet_.GetSetMethod().Invoke(obj_,args);
					sr.Close();
					break;
				default :
					break;
			}
		}

		public bool ReadOnly 
		{
			get
			{
				// Without a setter, Import cannot be used.
				return lobPropertySet_ == null;
			}
		}

		public PropertyInfo ExtensionProperty
		{
			get	
			{
				return extensionProperty_;
			}
			set 
			{
			    extensionProperty_ = value;
			}
		}

		public PropertyInfo PathProperty
		{
			get	
			{
				return pathProperty_;
			}
			set 
			{
				pathProperty_ = value;
			}
		}

		public FileType TypeOfFile
		{
			get	
			{
				return typeOfFile_;
			}
			set 
			{
				typeOfFile_ = value;
			}
		}

		// Hilfsmethoden
		private string FileNameWithPath()
		{
			// Every path ends in a new temporary file name; the path and extension properties do
			// not affect it.
			if (PathProperty == null && ExtensionProperty == null && ExtensionProperty == null)
				return System.IO.Path.GetTempFileName();
			return System.IO.Path.GetTempFileName();
		}

		



	}
}
