using System;
using Quavito;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Service for handling the preloading of persistent data.
	/// </summary>
	public struct PrefetchService : IApplicationBoundObject
	{
		/// <summary>
		/// Initializes a <code>PrefetchService</code>.
		/// </summary>
		/// <param name="application">
		/// The <code>Application</code> instance that this service is bound to.
		/// </param>
		public PrefetchService(Application application)
		{
			// This is a struct, so default(PrefetchService) skips this check and leaves the
			// application null; every prepare method then fails when it resolves the meta-class
			// through Application.
			if (application == null)
				throw new ArgumentNullException("application");

			// The service only holds this reference; it keeps no other state between calls.
			_application = application;
		}

		/// <summary>
		/// Prepares the passed <paramref name="values"/> by marking the relationship and view
		/// fields of its meta-class to be prefetched.
		/// </summary>
		/// <param name="values">
		/// The <see cref="IQuerySet"/> instance containing to be marked with the fetch information.
		/// </param>
		/// <returns>
		/// The passed <paramref name="values"/> instance.
		/// </returns>
		public IReadSet PrepareSet(IReadSet values)
		{
			if (values == null)
				throw new ArgumentNullException("values");

			// Sets that are not query sets are returned unchanged, with nothing marked for
			// prefetch.
			IQuerySet querySet = values as IQuerySet;
			if (querySet != null)
				PrepareQuery(querySet.Query);

			// The same instance is returned, so callers can chain the call on the set they passed
			// in.
			return values;
		}

		/// <summary>
		/// Prepares the passed <paramref name="values"/> by marking the fields to be fetched based
		/// on the passed <paramref name="visibilityContext"/>.
		/// </summary>
		/// <param name="values">
		/// The <see cref="IQuerySet"/> instance containing to be marked with the fetch information.
		/// </param>
		/// <param name="visibilityContext">
		/// The visibility context to apply when calculating what fields should be fetched.
		/// </param>
		/// <returns>
		/// The passed <paramref name="values"/> instance.
		/// </returns>
		public IReadSet PrepareSet(IReadSet values, string visibilityContext)
		{
			if (values == null)
				throw new ArgumentNullException("values");
			if (visibilityContext == null)
				throw new ArgumentNullException("visibilityContext");

			IQuerySet querySet = values as IQuerySet;
			// A read set that is not a query set skips the field selection entirely.
			if (querySet != null)
				PrepareQuery(querySet.Query, visibilityContext);

			return values;
		}

		/// <summary>
		/// Prepares the passed <paramref name="query"/> by marking the fields to be fetched based
		/// on the passed <paramref name="visibilityContext"/>.
		/// </summary>
		/// <param name="query">The query instance to be prepared.</param>
		/// <param name="visibilityContext">
		/// The visibility context to apply when calculating what fields should be fetched.
		/// </param>
		public void PrepareQuery(Query query, string visibilityContext)
		{
			if (query == null)
				throw new ArgumentNullException("query");
			if (visibilityContext == null)
				throw new ArgumentNullException("visibilityContext");

			// The meta-class is looked up by the query's CLR type through the bound application,
			// so the application's registered meta-class drives the field list.
			IMetaClass metaClass = this.Application[query.MetaClass.Type];

			// call it over each field in the visibility context
			System.Collections.ArrayList fieldNames =
				new System.Collections.ArrayList(metaClass.MetaFields.Count);

			// One non-view proxy field anywhere in the context is enough to keep the query's own
			// fetch field selection.
			bool hasProxyFields = false;

			foreach (IMetaField field in metaClass.MetaFields.GetFieldsByVisibility(visibilityContext))
			{
				// we don't want to force the selection of persistent fields
				// if there is a proxy field in the current field selection
				if (field.IsProxyField && !field.IsViewField)
					hasProxyFields = true;
					
				// collect the persistent fields to be fetched
				if (field.IsPersistent)
					fieldNames.Add(field.Name);

				//only prepare the relationship and view fields
				//the other, persistent fields we already figure out
				//by setting the fetch fields in the query (see the code below)
				if (field.IsRelationship || field.IsViewField)
					PrepareField(field, query);
			}

			// With no proxy field the query fetches only the persistent fields of the context. For
			// example, a context of Name, Owner (a relationship) and Total (a transient field)
			// sets the fetch fields to Name and to Owner too if it is persistent, and Owner is
			// also prefetched. An empty context sets an empty field list.
			if (!hasProxyFields)
			{
				string [] fields = (string[]) fieldNames.ToArray(typeof(string));
				query.FetchFields.SetFields(fields);
			}
		}

		/// <summary>
		/// Prepares the passed <paramref name="query"/> by marking the relationship and view
		/// fields of its meta-class to be prefetched.
		/// </summary>
		/// <param name="query">The query instance to be prepared.</param>
		public void PrepareQuery(BaseQuery query)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			// Unlike the visibility overload, this overload never changes FetchFields; it only
			// adds prefetches for relationship and view fields.
			IMetaClass metaClass = this.Application[query.MetaClass.Type];

			// call it over each field of the meta-class
			foreach (IMetaField field in metaClass.MetaFields)
			{
				//only prepare the relationship and view fields
				if (field.IsRelationship || field.IsViewField)
					PrepareField(field, query);
			}
		}

		/// <summary>
		/// Prepares the passed <paramref name="field"/> for prefetching.
		/// </summary>
		public void PrepareField(IMetaField field, BaseQuery query)
		{
			// Only relationship and view fields are accepted; any other field throws before the
			// query is checked.
			if (field == null)
				throw new ArgumentNullException("field");
			else if (!field.IsRelationship && !field.IsViewField)
				throw new ArgumentException("Field must be relationship or view field.", "field");
			if (query == null)
				throw new ArgumentNullException("query");

			//if it's just a normal relationship we
			//prefetch the whole preloaded field
			if (field.IsViewField)
				PrepareViewField(field, query);
			else if (field.IsPersistent)
				query.Prefetch(field.Name);
		}

		/// <summary>
		/// Calculates the set of fields to prefetch for a view field and initiates prefetching.
		/// </summary>
		/// <param name="field">Field to be inspected and prefetched if applicable.</param>
		/// <param name="query">The query instance to apply the prefetch.</param>
		private void PrepareViewField(IMetaField field, BaseQuery query)
		{
			// The cast requires view fields to implement IViewField; any other implementation
			// throws InvalidCastException here.
			IViewField viewField = (IViewField) field;
			IMetaField referenceField = viewField.ReferenceField;
			IMetaField viewedField = viewField.ViewedField;
			// A non-persistent reference field prefetches nothing, and any nested view field below
			// it is skipped as well.
			if (referenceField.IsPersistent)
			{
				// prefetch the reference field if there is one
				PrefetchQuery prefetch = query.Prefetch(referenceField.Name);
				
				// add the specified fields
				prefetch.FetchFields.AddFields(GetFetchFields(viewField));
				
				//if this is a nested viewfield, rinse and repeat
				if (viewedField.IsViewField)
					PrepareViewField((IViewField)viewedField, prefetch);
			}
		}

		/// <summary>
		/// Calculates the set of fields to prefetch for a view field and initiates prefetching.
		/// </summary>
		/// <param name="viewField">Field to be inspected and prefetched if applicable.</param>
		/// <param name="query">The query instance to apply the prefetch.</param>
		private void PrepareViewField(IViewField viewField, PrefetchQuery query)
		{
			// This overload nests each level under the previous prefetch. For a view field that
			// reaches through B and then through C, the query gets Prefetch(B), and that prefetch
			// gets Prefetch(C).
			IMetaField referenceField = viewField.ReferenceField;
			IMetaField viewedField = viewField.ViewedField;

			// A non-persistent reference stops the chain at this level.
			if (referenceField.IsPersistent)
			{
				// prefetch the reference field if there is one
				PrefetchQuery prefetch = query.Prefetch(referenceField.Name);
				
				// add the specified fields
				prefetch.FetchFields.AddFields(this.GetFetchFields(viewField));
				//if this is a nested viewfield, rinse and repeat
				if (viewedField.IsViewField)
					PrepareViewField((IViewField)viewedField, prefetch);
			}
		}

		/// <summary>
		/// Gets the set of persistent fields of the meta-class owning the viewed field of the passed
		/// <paramref name="viewField"/>.
		/// </summary>
		/// <remarks>
		/// If the viewed field is persistent, then only it is returned.
		/// </remarks>
		/// <param name="viewField">The view field to evaluate.</param>
		/// <returns>Field names of persistent members.</returns>
		private string[] GetFetchFields(IViewField viewField)
		{
			// If the viewed field is persistent, only its name is fetched. If it is not, every
			// persistent field of the viewed field's meta-class is fetched; for a class with Id,
			// Name and a transient Label, that gives Id and Name.
			IMetaField viewedField = viewField.ViewedField;
			IMetaClass metaClass = viewedField.MetaClass;
			System.Collections.ArrayList fieldNames =
				new System.Collections.ArrayList(metaClass.MetaFields.Count);

			// if the viewed field is persistent, then only it is fetched.
			if (viewedField.IsPersistent)
				fieldNames.Add(viewedField.Name);
			else 
			{
				// then we need to go through all the viewed fields
				// and add persistent fields
				foreach (IMetaField field in metaClass.MetaFields)
					if (field.IsPersistent)
						fieldNames.Add(field.Name);
			}

			// The result may be empty when the viewed class has no persistent fields. AddFields
			// then receives an empty array.
			return (string[]) fieldNames.ToArray(typeof(string));
		}

		/// <summary>
		/// Gets the <see cref="Application"/> instance that this service is bound to.
		/// </summary>
		public Application Application
		{
			get { return _application; }
		}

		private Application _application;
	}
}
