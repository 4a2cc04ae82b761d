/*
 * Writes a task notification into a stream that the caller supplies, either as plain text or as an
 * HTML page. Output is appended after any existing content, and the stream is left at its start so
 * the caller can read or send it. Both public methods write the same fields: a framed header with
 * the task name, creation date, responsible user, optional resolve object, task message and
 * optional link. After the header come one block per source object from WriteSourceObjectInfo and
 * then the additional info. The writers are flushed but never disposed, so the caller keeps
 * ownership of the stream.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using Quavito.Eva;
using System.Text;
using ixneVio.Data;

namespace ixneVio.ClassLib
{
	public class NotificationTools
	{
		/// <summary>
		/// The text variant writes task values as they are, without encoding, using the system
		/// default encoding.
		/// </summary>
		public void CreateNotificationMessageText(Stream attachContent, Task t, string urlRef)
		{
			// reach the end of the stream to write content:
			attachContent.Seek(0, SeekOrigin.End);

			// The writer is flushed at the end instead of disposed, because disposing a
			// StreamWriter also closes attachContent.
			StreamWriter sw = new StreamWriter(attachContent, Encoding.Default);
			sw.WriteLine(new string('=', 80));
			sw.WriteLine("  Task:            {0} ", t.DisplayName);
			sw.WriteLine("  Created:         {0} ", t.CreationDate);
            sw.WriteLine("  ResponsableUser: {0}, {1} ", t.ResponsibleUser.Name, t.ResponsibleUser.NotificationAddress);
            if (t.ResolvObjectReference != null){
                sw.WriteLine("  ResolveObject:   {0} ", t.ResolvObjectReference.DisplayName);
            }
			sw.WriteLine("  TaskMessage:     {0} ", t.TaskMessage);

			// The link is written only for a non-empty base. The task Oid is appended as a query
			// parameter, so a base of "x/task" becomes "x/task?TaskOID=" followed by the Guid.
			if(urlRef != null && urlRef != String.Empty){
                string sUrl = urlRef;
                sUrl = sUrl.Insert(sUrl.Length, "?TaskOID=" + t.Oid.ToString());
				sw.WriteLine("  URL:             {0} ", sUrl);
			}
			sw.WriteLine(new string('=', 80));
			sw.WriteLine();
			// Source-object blocks are appended through the same writer, between the header frame
			// and the additional info.
			WriteSourceObjectInfo(attachContent, sw, t);
			sw.WriteLine();
			sw.WriteLine();
			sw.WriteLine("  Additional Info: {0}", t.Info);
			sw.WriteLine(String.Empty);
			sw.Flush();
			// Rewinds so the caller reads the whole stream, including any content that was there
			// before this call.
			attachContent.Seek(0, SeekOrigin.Begin);
		}


		/// <summary>
		/// The HTML variant has the same layout inside a pre block. Task values are written with
		/// HTML encoding.
		/// </summary>
		public void CreateNotificationMessageHTML(Stream attachContent, Task t, string urlRef)
		{
			// reach the end of the stream to write content:
			attachContent.Seek(0, SeekOrigin.End);

			StreamWriter sw = new StreamWriter(attachContent, Encoding.Default);
			sw.WriteLine(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD HTML 4.01 Transitional//EN"">");
			sw.WriteLine(@"<html>");
			sw.WriteLine(@"<head>");
			sw.WriteLine(@"</head>");
			sw.WriteLine(@"<body bgcolor=""#ffffff"" text=""#000000"">");
			sw.WriteLine(@"<pre wrap="""">{0}", new string('=', 80));
			sw.WriteLine("  Task:            {0} ", Html(t.DisplayName));
			sw.WriteLine("  Created:         {0} ", t.CreationDate);
			// Builds a mailto link from the notification address. The address is HTML
			// encoded.
			string sWeb = @"<a href=""mailto:" + Html(t.ResponsibleUser.NotificationAddress) + @""">" + Html(t.ResponsibleUser.NotificationAddress) + "</a>";
			sw.WriteLine("  ResponsableUser: {0}, {1} ", Html(t.ResponsibleUser.Name), sWeb);
			if (t.ResolvObjectReference != null)
			{
				sw.WriteLine("  ResolveObject:   {0} ", Html(t.ResolvObjectReference.DisplayName));
			}
			sw.WriteLine("  TaskMessage:     {0} ", Html(t.TaskMessage));

			if (urlRef != null && urlRef != String.Empty)
			{
				string sUrl = urlRef;
				sUrl = sUrl.Insert(sUrl.Length, "?TaskOID=" + t.Oid.ToString());
                sWeb = @"<a href=""" + Html(sUrl) + @""">" + Html(sUrl) + "</a>";
				sw.WriteLine("  URL:             {0}", sWeb);
			}
			sw.WriteLine(new string('=', 80));
			sw.WriteLine();
			// Source-object info is first rendered into a separate UTF-8 buffer with no byte order
			// mark. It is then decoded and HTML-encoded as one string, so partner and mailbox
			// names are escaped like the other values.
			MemoryStream sourceInfo = new MemoryStream();
			StreamWriter sourceWriter = new StreamWriter(sourceInfo, new UTF8Encoding(false));
			WriteSourceObjectInfo(sourceInfo, sourceWriter, t);
			sourceWriter.Flush();
			sw.Write(Html(Encoding.UTF8.GetString(sourceInfo.ToArray())));
			sw.WriteLine();
			sw.WriteLine();
			sw.WriteLine("  Additional Info: {0}", Html(t.Info));
			sw.WriteLine(String.Empty);
			sw.WriteLine(@"</pre>");
			sw.WriteLine(@"</body>");
			sw.WriteLine(@"</html>");
			sw.Flush();

			attachContent.Seek(0, SeekOrigin.Begin);
		}

		/// <summary>
		/// Null becomes an empty string. Any other value goes through ToString and is then
		/// HTML-encoded, so "&lt;A&amp;B&gt;" becomes "&amp;lt;A&amp;amp;B&amp;gt;".
		/// </summary>
		private static string Html(object value)
		{
			return value == null ? String.Empty : System.Net.WebUtility.HtmlEncode(value.ToString());
		}

		/// <summary>
		/// For each source object of the task, writes its display name. When a message can be
		/// reached from the object, it also writes that message's trading partner, own location and
		/// message box, each with its GLN where one exists. A Message is used directly, while an
		/// Attachment, Interchange or Document is followed up its parent chain to the message. The
		/// checks compare exact runtime types, so a subclass of these types matches none of them.
		/// </summary>
		private void WriteSourceObjectInfo(Stream attachContent, StreamWriter sw, Task t)
		{
			// Any exception ends the listing. Blocks already flushed stay in the stream, and the
			// caller carries on without seeing an error.
			try
			{
				Type type;
				Message msg = null;
				foreach (ObjectReference objRef in t.SourceObjects)
				{
					type = objRef.Reference.GetType();
					if (type == typeof(Message))
					{
						msg = objRef.Reference as Message;
					}
					else
					{
						if (type == typeof(Attachment))
						{
							msg = (objRef.Reference as Attachment).Message;
						}
						else
						{
							if (type == typeof(Interchange))
							{
								msg = (objRef.Reference as Interchange).Attachment.Message;
							}
							else
							{
								if (type == typeof(Document))
								{
									msg = (objRef.Reference as Document).Interchange.Attachment.Message;
								}
							}
						}
					}

					// reach the end of the stream to append content:
					attachContent.Seek(0, SeekOrigin.End);
					sw.WriteLine("  SourceObject:   {0}\n", objRef.DisplayName);
					if (msg != null)
					{
						sw.WriteLine("  Tradingpartner: {0}  ", msg.Partner.Name);
						sw.WriteLine("  GLN:            {0}\n", msg.Partner.GLN);
						sw.WriteLine("  Systempartner:  {0}  ", msg.OwnLocation.Name);
						sw.WriteLine("  GLN:            {0}\n", msg.OwnLocation.GLN);
						sw.WriteLine("  Messagebox:     {0}\n", msg.MessageBox.Name);
					}
					// Flushing after each object keeps every block in the stream before the next
					// seek to the end.
					sw.Flush();
				}
			}
			catch
			{
			}
		}
	}
}
