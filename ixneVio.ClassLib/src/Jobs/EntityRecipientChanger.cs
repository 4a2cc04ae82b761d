/*
 * Workflow step that sets the Recipient frame variable of each incoming document object to a
 * partner chosen by its partner number. The partner is looked up on the first call to
 * HandleEntitiyObject and then kept for the lifetime of the instance.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.BaseLib;


namespace ixneVio.ClassLib.Jobs
{
	[Serializable]
	[LazySerialize]
	public class EntityRecipientChanger : WorkflowBox 
	{
		[System.ComponentModel.TypeConverter(typeof(PartnerTNrTypeConverter))]
		public string NewRecipientPartnerTNr
			{
				get { return _newRecipientPartnerTNr; }
				set { _newRecipientPartnerTNr = value; }
			}
		[System.ComponentModel.Browsable(false)]
		protected LogContext lc {
			get
				{
					if (_lc==null)
						_lc = Job.Environment.CreateLogContext("EntityRecipientChanger",NewRecipientPartnerTNr);	
					return _lc;
				}
		}
		
		[WorkflowMethod(typeof(EntityObjectHandler))]
		public void HandleEntitiyObject(object sender, EntityObjectArgs args){
			
					lc.Enter("HandleEntityObject");
					using(Job.LocalApp.ReadTransaction())
					{
						// Initialize runs only once per instance. If the partner was not found
						// then, every later call logs the error and returns without touching the
						// document.
						if (!_isInitialized)
							Initialize();
						if (_newPartner is null)
						{
							lc.Error("Cannot find Partner with TNr '{0}'", NewRecipientPartnerTNr);
							return;
						}
						// Stores the partner object itself, not its number, under the Recipient
						// key.
						args.DocObject.DocumentFrameVariables[Maps.DocumentVars.Recipient] = _newPartner;
						lc.Trace("Partner changed to '{0}'", _newPartner.Name);
					}
					lc.Leave();
		}
		
#region private
		private void Initialize()
		{
			_newPartner = FindPartner(NewRecipientPartnerTNr);
			_isInitialized = true;
		}
		
		/// <summary>
		/// Keeps the text before the first space or hyphen, so '4711 - Name' and '4711' both give
		/// '4711'. It then queries partners of this node with that TNr and returns the first hit,
		/// or null when there is none.
		/// </summary>
		private Partner FindPartner(string partnerTNrName)
		{
			if (partnerTNrName == null || partnerTNrName == string.Empty)
				return null;


			string partnerTNrOnly = partnerTNrName.Split(' ','-')[0].Trim();

			Query q = Job.LocalApp.CreateQuery(typeof(Partner));
			q.Criterion = q.Field("Node") == Job.LocalApp.Node
				& q.Field("TNr") == partnerTNrOnly;
					
			if ( (q.Execute().Count > 0) )
				return q.Execute()[0] as Partner;

			return null;
			
		}
		
		private string _newRecipientPartnerTNr;

		[NonSerialized]
		private LogContext _lc;
		private bool _isInitialized;
		private Partner _newPartner;
#endregion
	}
}
