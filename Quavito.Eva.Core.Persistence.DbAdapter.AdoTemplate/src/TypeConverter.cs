using System;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
	/// <summary>
	/// Summary description for TypeConverter.
	/// </summary>
	public class TypeConverter
	{
		public TypeConverter ()
		{
		}


		/// <summary>
		/// db zeit jahr wird von sql als 1900 zurück gegeben, deshalb speichert goma zeit immer von 2000.01.01 - ...
		/// </summary>
		public virtual Object DbToSystemType (Object dbValue, System.Type targetType)
		{
			object rc;

			// goma time nur als sql datetime
			if (dbValue != null && targetType == typeof (TimeSpan))
			{
				DateTime dt = (DateTime)dbValue;
				// Only the time part is kept; the date is dropped. Example: 1900-01-01
				// 13:45:10.250 becomes 13:45:10.250.
				rc = new System.TimeSpan(0, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
			}
			else
			{
				rc = dbValue;
			}

			return rc;
		}


		/// <summary>
		/// db zeit jahr wird von sql als 1900 zurück gegeben, deshalb speichert goma zeit immer von 2000.01.01
		/// </summary>
		public virtual Object SystemToDbType (Object systemValue, System.Type systemType)
		{
			object rc;

			//goma time nur als sql datetime
			if (systemValue != null && systemType == typeof (TimeSpan))
			{
				TimeSpan ts = (TimeSpan)systemValue;
				// Days of the TimeSpan are dropped, so a span of 1 day 2 hours is stored as
				// 2000-01-01 02:00.
				rc = new DateTime(2000, 1, 1, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
			}
			else
			{
				rc = systemValue;
			}

			return rc;
		}
	}
}
