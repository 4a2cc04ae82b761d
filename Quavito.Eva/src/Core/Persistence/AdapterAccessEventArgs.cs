using System;

namespace Quavito.Eva.Core.Persistence
	{
	/// <summary>
	/// Provides additional event informations in case of Adapter.AdapterAccess event.
	/// </summary>
	public class AdapterAccessEventArgs : EventArgs
		{
		#region object members
    
		/// <summary>
		/// Set only by the constructor; AccessType and Info are read-only for event handlers.
		/// </summary>
		private AdapterAccessType _accessType;
		private string _info;
		/// <summary>
		/// Optional and settable after construction; stays null unless the raiser assigns it.
		/// </summary>
		private IData _data;
		/// <summary>
		/// Defaults to false; the raiser sets it afterwards for accesses it marks as function
		/// queries.
		/// </summary>
		private bool _functionQuery=false;
		#endregion

		#region construction and destruction

		/// <summary>
		/// Initialisiert die AdapterAccessEventArgs-Instanz mit den übergebenen Werten.
		/// </summary>
		/// <param name="accessType">Typ des Datenzugriffs</param>
		/// <param name="info">für jeden AdapterAccessType spezifische Information, die der ausführenden Applikation Hinweise auf die Ursache gibt</param>
		public AdapterAccessEventArgs(AdapterAccessType accessType, string info)
		{
			_accessType = accessType;
			_info = info;
		}

		#endregion
		#region properties

		/// <summary>
		/// Gets/Sets Data.
		/// </summary>
		public IData Data  {
			get{ return(_data); }
			set{ _data = value; }
		}

		/// <summary>
		/// Spezifische Information zum Datenzugriff
		/// </summary>
		public string Info {
			get{ return(_info); }
		}

		/// <summary>
		/// Typ des Datenzugriffs
		/// </summary>
		public AdapterAccessType  AccessType {
			get{ return(_accessType); }
		}

		/// <summary>
		/// Gets or sets the FunctionQuery flag.
		/// </summary>
		public bool FunctionQuery 
			{
			get{ return(_functionQuery);}
			set{_functionQuery = value;}
			}
		#endregion

		}//AdapterAccessEventArgs
	}//namespace
