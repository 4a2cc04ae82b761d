/*
 * Creates one task that summarizes the job's input messages for a chosen user, and offers the
 * node's user names as choices for that setting. Run writes a header of MessageText and the
 * message count. For each analyzed message it then adds the partner, the message box, the
 * attachment file names, and the type and number of each document. It passes that text, with
 * Subject and the user found by name, to AddTask.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;

using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;

using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Exception = System.Exception;
using Quavito.Goma;



namespace ixneVio.ClassLib {
	/// <summary>
	/// A JobStep that informs a user about the job's input messages.
	/// </summary>
	[Serializable]
	[WorkflowCategory("Communication")]
	public class NewMessageNotifier : JobStep 
	{
		[NonSerialized]
		private LogContext _lc;
		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if (_lc == null)
					_lc = this.Job.Environment.CreateLogContext("NewMessageNotifier", "");
				return _lc;
			}
		}

		private TaskMessage _messageSubject;
		public TaskMessage Subject
		{
			get { return _messageSubject; }
			set { _messageSubject = value; }

		}
		
		private string _user;
		[Description("The User that will be informed")]
		[TypeConverter(typeof(UserListTypeConverter))]
		public string User
		{
			get {return _user;}
			set {_user = value;}
		}
		
		
		private string _MessageText="Gefundene Nachrichten:";
		public string MessageText
		{
			get {return _MessageText;}
			set {_MessageText = value;}
		}

		/// <summary>
		/// Run method
		/// </summary>
		/// <returns>ActionState</returns>
		public override ActionState Run() 
		{
			// A null input list is an error, while an empty one only logs a trace and still
			// returns Ok.
			if (this.Job.InputMessages == null) throw new Exception("No ImputMesagges available");
			if (this.Job.InputMessages.Count == 0) {
				
				lc.Trace("No messages to notify");
			}
			else
			{
				// The header is MessageText directly followed by the count. The count covers all
				// input messages, but only analyzed ones add detail lines below it.
				string info = MessageText + this.Job.InputMessages.Count.ToString() +"  \r\n";
				
				using (ITransaction te = App.WriteTransaction())
				{
					foreach (ixneVio.Data.Message m in this.Job.InputMessages)
					{
						if (m.Analyzed )
						{
							if (m.Partner!=null)
								info = info + "    " + m.Partner.Name +":  \r\n";
							info = info + "     " + m.MessageBoxName +": \r\n";
							foreach(ixneVio.Data.Attachment a in m.Attachments)
							{
								info = info + "      Filename: " + a.Filename + " \r\n";
								foreach(ixneVio.Data.Interchange ic in a.Interchanges)
								{
									foreach(ixneVio.Data.Document d in ic.Documents)
									info = info + "             " + d.DocType + " Nr. " + d.DocNumber +"\r\n"; 
								}
							}
						}
					
					}
					lc.Trace("Found {0} messages", this.Job.InputMessages.Count);
					ixneVio.Data.User search_user = null;
					// The last user of the job definition's node whose name equals User wins. With
					// no match, search_user stays null and the task is added with a null user.
					foreach (ixneVio.Data.User u in this.Job.JobDef.Node.Users)
					{
						if (u.Name == _user) 
							search_user = u;
					}
					this.Job.Environment.AddTask(_messageSubject, info, null, null,search_user);
					te.Commit();		
				}	
			}
		
			return ActionState.Ok;
		}

	}
	/// Offers the names of the users of the job's node as standard values.
	/// GetStandardValuesExclusive returns false, so the user can also
	/// enter a name that is not in the list.
	public class UserListTypeConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}
		/// <summary>
		/// Reads the user names inside a read transaction, and returns null when the edited object
		/// is not a WorkflowBox.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			WorkflowBox theBox = context.Instance as WorkflowBox;
			if(theBox == null) return null;

			StringCollection users = new StringCollection();
			using (theBox.Job.LocalApp.ReadTransaction())
			{
				foreach (ixneVio.Data.User u in theBox.Job.JobDef.Node.Users)
				{
					users.Add(u.Name);
				}
			}

			return new StandardValuesCollection(users);
		}
	}
}
