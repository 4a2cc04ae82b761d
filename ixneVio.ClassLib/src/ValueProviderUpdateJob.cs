/*
 * Job step that asks the node's lookup-table value providers to refresh their values from their
 * backends, either every provider or the one named in ValueProvider. All refreshes run in one
 * write transaction that is committed at the end, and the fetched item counts are traced.
 * ValueProviderListTypeConverter offers the names of the node's value providers as suggested
 * values for the ValueProvider property.
 */
using System;
using System.ComponentModel;

using ixneVio.BaseLib;
using ixneVio.Data;

using Quavito.Eva.Core;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Implementation of an JobStep. calls all or a specific valueprovider to update its lookup values.
	/// </summary>
	[Serializable]
	[DefaultProperty("ValueProvider")]
	public class ValueProviderUpdateJob : JobStep
	{	private string _valueProvider;
		private bool _updateAllValueProviders = false;

		/// <summary>
		/// Default Ctor
		/// </summary>
		public ValueProviderUpdateJob()
		{

		}
		/// <summary>
		/// Which ValueProvider should be updated
		/// </summary>
		[TypeConverter(typeof(ValueProviderListTypeConverter))]
		[Description( "The value provider which should be asked for an update" )]
		public string ValueProvider
		{	get { return _valueProvider; }
			set { _valueProvider = value; }
		}
		/// <summary>
		/// Updates all given value providers
		/// </summary>
		public bool UpdateAllValueProviders
		{
			get { return _updateAllValueProviders; }
			set { _updateAllValueProviders = value; }
		}

		override public ActionState Run()
		{	
			LogContext lc = this.Job.Environment.CreateLogContext("ValueProviderUpdater","");
			lc.Enter("Run");
			ActionState retVal = ActionState.Ok;
			using ( ITransaction t = App.WriteTransaction() )
			{	if (_updateAllValueProviders)
				{	lc.LogTrace("Updateing all ValueProviders");
					// Providers with a null BackendProviderInstance are skipped. Nothing in this
					// branch sets Error, so it reports Ok unless a refresh throws.
					foreach (LookupTableValueProvider vp in App.Node.ValueProviders)
					{	if (vp.BackendProviderInstance == null)
						{	lc.LogTrace("Skipping unbound ValueProvider {0}", vp.Name);
							continue;
						}
						lc.LogTrace("Updating ValueProvider {0}", vp.Name);
						int cnt = vp.RefreshBackendValues();
						lc.LogTrace("{0} Items fetched from {1}", cnt, vp.Name);
					}
				}
				else
				{	LookupTableValueProvider vp =  App.FindObject(App.Node.ValueProviders, "Name", ValueProvider) as LookupTableValueProvider;
					if (vp != null)
					{	lc.LogTrace("Updating ValueProvider {0}", vp.Name);
						int cnt = vp.RefreshBackendValues();
						lc.LogTrace("{0} Items fetched from {1}", cnt, vp.Name);
					}
					else
					{	lc.Error("ValueProvider {0} cannot be found", ValueProvider );
						retVal = ActionState.Error;
					}
				}
				t.Commit();
			}
			// Leave is not reached when a refresh throws, because the method has no try/finally
			// around it.
			lc.Leave();
			return retVal;
		}


	}

	/// <summary>
	/// Type Converter for the ValueProvider Value.
	/// </summary>
	public class ValueProviderListTypeConverter : StringConverter
	{
		public override bool GetStandardValuesSupported ( System.ComponentModel.ITypeDescriptorContext context )
		{	return true;
		}

		/// <summary>
		/// False lets a name outside the list be typed in. Run then reports Error if that name
		/// matches no provider.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}

		public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context)
		{	WorkflowBox box = context.Instance as WorkflowBox;
			if (box == null)
				return null;
			System.Collections.Specialized.StringCollection vals = new System.Collections.Specialized.StringCollection();
			// The names are read inside a read transaction of the job's local app, taken from the
			// providers of the job definition's node.
			using( Quavito.Eva.Core.ITransaction tx = box.Job.LocalApp.ReadTransaction())
			{	foreach ( LookupTableValueProvider vp in box.Job.JobDef.Node.ValueProviders)
				{	vals.Add(vp.Name);
				}
			}
			return new StandardValuesCollection(vals);
		}
	}
}
