/*
 * Brings stored data up to date after a program upgrade, or on demand, by querying every instance
 * of an affected type and calling a conversion method on each inside a write transaction. Upgrade
 * compares the version the data came from against a fixed ascending list of thresholds and runs,
 * in order, every step whose threshold is above it. Progress text goes to an optional watcher set
 * by Initialize; without one, SetInfo does nothing.
 */
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using ixneVio.Api;
using System;

namespace ixneVio.Data
{
	#region ReOrganizer
	[ManagedClass(Application=typeof(Application))]
	public class ReOrganizer
	{
		#region Fields
		[Quavito.Goma.Attributes.DataField]
		private Quavito.Eva.Core.IData	_data;
		/// <summary>
		/// Set only by Initialize and may stay null; SetInfo checks for that.
		/// </summary>
		private IProgress _watcher;
		#endregion

		public Application Application
		{
			get { return (Application) _data.Application; }
		}

		public void Upgrade(Version fromVersion)
		{
			SetInfo("Upgrading from Version " + fromVersion.ToString());

			Version destVersion = new Version("1.6.6.22");
			if (fromVersion < destVersion)
			{
				SetInfo("Upgrading step to Version " + destVersion.ToString());
				ReCalculateNodeLevels();
			}

			destVersion = new Version("1.6.6.24");
			if (fromVersion < destVersion)
			{
				SetInfo("Upgrading step to Version " + destVersion.ToString());
				ReCalculateNodeLevels();
			}

			destVersion = new Version("1.8.0.1");
			if (fromVersion < destVersion)
			{
				SetInfo("Upgrading step to Version " + destVersion.ToString());
				ReSerializeMappings();
				// Maps are re-serialized before jobs; each helper commits its own transaction, so
				// steps that already finished stay committed if a later step throws.
				ReSerializeJobs();
			}

			destVersion = new Version("2.0.15.0");
			if (fromVersion < destVersion)
			{
				SetInfo("Upgrading step to Version " + destVersion.ToString());
				ReOrganizeHarddiskReceiveChannel();
			}

			destVersion = new Version("2.0.16.0");
			if (fromVersion < destVersion)
			{
				SetInfo("Upgrading step to Version " + destVersion.ToString());
				ReOrganizeUserAccessRights();
			}
        }


        /// <summary>
        /// The new ReOrganizeHarddiskReceiveChannel
        /// </summary>
        public void ReOrganizeHarddiskReceiveChannel()
        {
            // All channels are changed in one transaction, which is committed only after the loop
            // ends.
            using (ITransaction t = Application.WriteTransaction())
            {
                Query q = Application.CreateQuery(typeof(HarddiskReceiveChannel));
                foreach(HarddiskReceiveChannel nr in q.Execute())
                {
                    nr.ReOrganizeDeleteAcceptedFilesField();
                }
                t.Commit();
            }            
        }

        /// <summary>
        /// The new ReOrganizeUserAccessRights
        /// </summary>
        public void ReOrganizeUserAccessRights()
        {
            // Follows the same pattern as ReOrganizeHarddiskReceiveChannel, applied to every
            // AccessRight.
            using (ITransaction t = Application.WriteTransaction())
            {
                Query q = Application.CreateQuery(typeof(AccessRight));
                foreach(AccessRight ac in q.Execute())
                {
                    ac.ReOrganizeNewUserAccessRightsFields();
                }
                t.Commit();
            }
        }

		/// <summary>
		/// Runs only the node level recalculation, whatever the version.
		/// </summary>
		public void ReOrganize()
		{
			SetInfo("Starting ReOrganization");
			SetInfo("  ReCalculate NodeLevels ");
			ReCalculateNodeLevels();
			SetInfo("Reorganization Done");
		}

		protected void ReCalculateNodeLevels()
		{
			using (ITransaction t = Application.WriteTransaction())
			{	
				Query q = Application.CreateQuery(typeof(Node));

				foreach(Node nr in q.Execute())
				{
					nr.RecalculateLevel();
				}
				t.Commit();
			}
		}

		#region Initialize
		[ManagedMethod(MethodType.Initialize)]
		public void Initialize(IProgress watcher)
		{
			this._watcher = watcher;
		}
		#endregion

		public void SetInfo(String msg)
		{
			if (_watcher != null)
				_watcher.Info(msg);
		}

        public void ReSerializeMappings()
        {
            using (ITransaction t = Application.WriteTransaction())
            {
                Query q = Application.CreateQuery(typeof(MapDef));

                foreach (MapDef nr in q.Execute())
                {
                    bool flag = false;
                    SetInfo("Upgrading Map  '" + nr.Name + "'");

                    try
                    {
                        // Any exception while reading the old format is caught; the map is then
                        // renamed with a failure prefix and flag skips SaveMapping for it, but the
                        // renamed map is still committed with the rest.
                        nr.LoadOldMapping();
                    }
                    catch
                    {
                        string newName = "Couldn't upgrade Map " + nr.Name;
                        // Names over 64 characters are cut to their first 63.
                        if (newName.Length > 64)
                            newName = newName.Substring(0, 63);

                        nr.Name = newName;
                        flag = true;
                    }

                    if (!flag)
                        nr.SaveMapping();
                }
                t.Commit();
            }
        }


        public void ReSerializeJobs()
        {
            using (ITransaction t = Application.WriteTransaction())
            {
                Query q = Application.CreateQuery(typeof(JobDef));
                foreach (JobDef nr in q.Execute())
                {
                    bool flag = false;
                    SetInfo("Upgrading Job  '" + nr.Name + "'");
                    try
                    {
                        // Uses the same load, rename-on-failure and save sequence as
                        // ReSerializeMappings, applied to jobs and saved with SaveJob.
                        nr.LoadOldMapping();
                    }
                    catch
                    {
                        string newName = "Couldn't upgrade job " + nr.Name;
                        if (newName.Length > 64)
                            newName = newName.Substring(0, 63);

                        nr.Name = newName;
                        flag = true;
                    }

                    if (!flag)
                        nr.SaveJob();
                }
                t.Commit();
            }            
        }
        #region Fields
        /// <summary>
        /// Sub Class that contains constants for the names of managed fields.
        /// </summary>
        public class Fields
        {
        }
        #endregion

    }
	#endregion
}
