/*
 * Books lookup values carried by a document into the application through LookupValueItemServices.
 * Both workflow entry points store the incoming document and its root instance as a
 * LookupValueDocument, then share HandleLookupValueDocument. Only the translation path turns a
 * failed booking into an Error result.
 */
using ixneVio.BaseLib;
using ixneVio.ClassLib.Maps;
using ixneVio.Data;
using System;
using System.ComponentModel;

using ixneVio.Api;

namespace ixneVio.ClassLib.Jobs
{
	[Serializable]
	public class LookupValuesLoaderJob : WorkflowBox
	{
		[NonSerialized] private	LogContext	_lc = null;
		[Browsable(false)]
		private	LogContext lc { get{ if( _lc == null ) _lc = Job.Environment.CreateLogContext("LookupValueLoader",""); return _lc; } }

		/// <summary>
		/// These fields are not serialized, so they are null after deserialization and are refilled
		/// on each call. The services object is created lazily on first booking.
		/// </summary>
		[NonSerialized] private ixneVio.Data.Document	_document = null;
		[NonSerialized] private LookupValueDocument	_lookupValueDocument = null;
		[NonSerialized] private LookupValueItemServices _lvServices = null;

		[WorkflowMethod(typeof(EntityObjectHandler))]
		public void HandleEntitiyObject(object sender, EntityObjectArgs args)
		{
			lc.Enter("HandleEntityObject");
			_document = args.Document;
			// If the root instance is not a LookupValueDocument, null is passed on to booking.
			_lookupValueDocument = ( args.DocObject as MapObjectDocument ).Root.Instance as LookupValueDocument;
			HandleLookupValueDocument();
			lc.Leave();
		}

		[WorkflowMethod(typeof(DocumentTransformedHandler))]
		public void DocumentTranslated( object Translator, DocumentTransformedArgs e ) 
		{
			lc.Action = "OnDocumentTranslated";
			
			_document = e.DocContext.OriginDocument;
			_lookupValueDocument = e.TargetDocument.Root.Instance as LookupValueDocument;

			bool result = HandleLookupValueDocument();

			// A false result from booking marks the transformation as failed for the workflow.
			if(!result)
				e.ResultState = ActionState.Error;
		}
		
		private bool HandleLookupValueDocument()
		{
			lc.Info("Started with Doc: {0}", "LookupValues csv file");

			if(_lvServices == null)
				_lvServices = new LookupValueItemServices( Job.Environment.App, lc );
			return _lvServices.BookLookupValueItemDocument(_lookupValueDocument);
		}
	}
}
