/*
 * Hands out and reads named counter values for each node and reference key. Each CounterValue
 * found or created is cached in a hashtable keyed by node id, counter name and reference key. On a
 * cache miss, both methods look up the Node, then its CounterDef, then the CounterValue.
 * GetNextCounterValue runs inside a write transaction that it commits or rolls back, while
 * GetCurrentCounterValue only reads and never creates.
 */
using System;
using System.Collections;

using Quavito.Eva.Core;
using ixneVio.Data;

using Application = ixneVio.Data.Application;

namespace ixneVio.Server
{
	public class CounterManager
	{
		Application				_app;

		/// <summary>
		/// Shared by both methods and never cleared, so an entry lasts as long as this manager.
		/// </summary>
		Hashtable				_counterHash	= new Hashtable();

		public CounterManager(Application app)
		{
			_app = app;
		}

		internal long GetNextCounterValue(Guid nodeOid, string counterName, string refInstanceKey, out bool newCounterInstanceAdded)
		{
			// For example, counter "Invoice" with key "A1" gives "{guid}->Invoice->A1".
			string cacheKey = nodeOid.ToString() + "->" + counterName + "->" + refInstanceKey;
			
			long counterValue;

			counterValue = -1;

			newCounterInstanceAdded = false;

			ITransaction t = _app.WriteTransaction();
			try
			{
				CounterValue cv = _counterHash[cacheKey] as CounterValue;
				if (cv == null)
				{										
					Node node = _app.FindObject(typeof(Node), nodeOid) as Node;
					if (node == null) throw new Exception("Unable to locate baseNode " + nodeOid.ToString());						

					CounterDef cd = node.FindCounterDef(counterName);
					if (cd == null) throw new Exception("Unable to find Counter Definition named: " + counterName);
					
					cv = cd.FindCounterValue(refInstanceKey);
					if (cv == null)
					{
						// A newly created value returns its CurrentValue rather than advancing,
						// and the out flag tells the caller a new instance was added.
						cv		= cd.CreateCounterValue();
						cv.RefName			= refInstanceKey;
						counterValue		= cv.CurrentValue;
						newCounterInstanceAdded = true;
					}
					else 
						counterValue	= cv.CalculateNextValue();
				
					// Caching here lets later calls skip the node and definition lookups.
					_counterHash[cacheKey]	= cv;
				}
				else
					counterValue	= cv.CalculateNextValue();

				t.Commit();
			} 
			catch
			{
				t.Rollback();
				// Rethrowing after the rollback keeps the original exception for the caller.
				throw;
			}
			finally
			{
				if (t != null) t.Dispose();
			}

			return counterValue;
		}

		internal long GetCurrentCounterValue(Guid nodeOid, string counterName, string refInstanceKey)
		{
			string cacheKey = nodeOid.ToString() + "->" + counterName + "->" + refInstanceKey;
			
			long counterValue;

			counterValue = -1;

			
			ITransaction t = _app.ReadTransaction();
			try
			{
				CounterValue cv = _counterHash[cacheKey] as CounterValue;
				if (cv == null)
				{										
					Node node = _app.FindObject(typeof(Node), nodeOid) as Node;
					if (node == null) throw new Exception("Unable to locate baseNode " + nodeOid.ToString());						

					CounterDef cd = node.FindCounterDef(counterName);
					if (cd == null) throw new Exception("Unable to find Counter Definition named: " + counterName);
					
					cv = cd.FindCounterValue(refInstanceKey);
					if (cv == null) throw new Exception("Unable to find Counter Value named: " + refInstanceKey);
					
					counterValue	= cv.CurrentValue;
				
					_counterHash[cacheKey]	= cv;
				}
				else
					counterValue	= cv.CurrentValue;
			} 
			catch
			{
				// Any failure in this method, including a missing node, surfaces as this single
				// message.
				throw new Exception("Unable to find Counter Definition named: " + counterName + " and Counter Value named: " + refInstanceKey);
			}
			finally
			{
				if (t != null) t.Dispose();
			}

			return counterValue;
		}
	}
}
