using System;

namespace Quavito.Goma.Attributes
{
	/// <summary>
	/// Das PersistentFieldAttribute repräsentiert ein Datenfeld innerhalb einer Klasse,
	/// die persistent im Datenbankmanagementsystem GomaDB abgelegt wird.
	/// </summary> 
	/// <remarks>
	/// In GomaDB sind eigentlich nur persistente Datenklassen abgelegt. Alle abgelegten
	/// Klassen können eines ihrer Instanzattribute als persistent markieren, indem sie 
	/// das PersistentFieldAttribute verwenden. Wenn <strong>alle</strong> Instanzattribute einer Klasse
	/// die persistent abgelegt werden sollen das <code>PersistentFieldAttribute</code> verwenden, dann
	/// sollte die Klasse stattdessen mit dem <A HREF="Quavito.GomaDB.PersistentClassAttribute.html">
	///   PersistentClassAttriubte</A> versehen werden.
	/// <para>
	/// Das persistente Datenfeld wird durch den <strong>Name</strong> identifiziert.
	/// </para>
	/// <para>
	/// Der <strong>defaultValue_</strong> bestimmt den Standardwert mit dem das Datenfeld
	/// initiiert wird. Ein persistenter Wert der in der Datenbank nicht eingetragen
	/// ist wird immer auf diesen defaultValue_ gesetzt
	/// </para>
	/// <para>
	/// Der <strong>nullValue_</strong> bestimmt den Wert, an den alle Referenzen (Remote-/RemoteSet-
	/// /RefSet- oder Ref-Attribute) die auf die Instanz verweisen bei vorzeitigem Löschen
	/// des Objekts gesetzt werden sollen.
	/// </para>
	/// <para>
	/// Wird der Name mit einem führenden _ angegeben, go6 erwartet in diesem Fall keine
	/// Referenzspalte, im anderen Fall wird das Feld mit "FPID" angehängt.
	/// Wird der Name mit einem führenden __ angegeben, go6 erwartet in diesem Fall keine
	/// Instanzspalte, im anderen Fall wird das Feld mit "FinId" angehängt.
	/// </para>
	/// </remarks>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple=false)]
	public sealed class PersistentFieldAttribute : Attribute
	{
		/// <summary>
		/// Set only by the constructor, so the stored field name cannot change after the attribute
		/// is applied.
		/// </summary>
		private readonly string _name;
		private ManagedTimeOptions _managedTimeOptions;
		private bool _changedAt           = false;
		private bool _createdAt           = false;

		/// <summary>
		/// Stays null unless DefaultValue is assigned in the attribute usage.
		/// </summary>
		private object defaultValue_;
		/// <summary>
		/// Stays null unless NullValue is assigned in the attribute usage.
		/// </summary>
		private object nullValue_;
		private bool _preselectField      = false;

		/// <summary>
		/// Initialisiert das Attribut für das angegebene Datenfeld.
		/// </summary>
		public PersistentFieldAttribute(string name)
		{
			_name = name;
			// Timestamps default to server-side management unless the ManagedTimeOptions property
			// is assigned in the attribute usage.
			_managedTimeOptions = ManagedTimeOptions.ServerSide;
			
		}

		/// <summary>
		/// Der übergebene Name wird als Feldname der Instanz verwendet und bestimmt 
		/// somit den Namen mit dem das Attribut der aktuellen Instanz angesprochen werden kann.
		/// </summary>
		public string Name 
		{
			get
			{
				return this._name;
			}
		}

		/// <summary>
		/// Standardwert, der für den Initialisierungswert des Attribut
		/// verwendet wird wenn eine neue Instanz
		/// dieser Attributt-definierenden Klasse erzeugt wird.
		/// </summary>
		public object DefaultValue 
		{
			get
			{
				return this.defaultValue_;
			}
			set
			{
				this.defaultValue_=value;
			}
		}

		/// <summary>
		/// Bestimmt ob dieses Attribut bei einem Lesezugriff vorab geladen werden soll.
		/// </summary>
		public bool Preselect 
		{
			get
			{
				return this._preselectField;
			}
			set
			{
				this._preselectField=value;
			}
		}

	
		/// <summary>
		/// Bestimmt den Standardwert, der für die referenzierenden Kanten verwendet wird 
		/// wenn die beendetet wird.
		/// </summary>
		public object NullValue 
		{
			get
			{
				return this.nullValue_;
			}
			set
			{
				this.nullValue_=value;
			}
		}

		/// <summary>
		/// Bestimmt ein Datenfeld (vom Typ Date), in dem GO6-Datenbank automatisch legt den lokalen
		/// Erzeugungszeitstempel ab, der zu einer Instanz gehört, die dieses Attribut
		/// definiert.
		/// <see cref="PersistentFieldAttribute"/> für weitere Details,
		/// wie Metadaten beeinflusst werden.
		/// </summary>
		public bool CreatedAt 
		{
			// Flags and values here are stored only; this class applies none of them, so their
			// effect depends on whoever reads the attribute.
			get
			{
				return this._createdAt;
			}
			// Nothing stops CreatedAt and ChangedAt from both being set on one field.
			set
			{
				this._createdAt = value;
			}
		}

		/// <summary>
		/// Bestimmt ein Datenfeld (vom Typ Date), in dem GO6-Datenbank automatisch legt den
		/// lokalen Aktualisierungszeitstempel ab, der zu einer Instanz gehört, die dieses Attribut
		/// definiert.
		/// <see cref="PersistentFieldAttribute"/> für weitere Details,
		/// wie Metadaten beeinflusst werden.
		/// </summary>
		public bool ChangedAt 
		{
			get
			{
				return this._changedAt;
			}
			set
			{
				this._changedAt = value;
			}
		}

		/// <summary>
		/// Bestimmt den Kontext der Zeitstempel, die automatisch verwaltet werden.
		/// </summary>
		public ManagedTimeOptions ManagedTimeOptions
		{
			get
			{
				return this._managedTimeOptions;
			}
			set
			{
				this._managedTimeOptions = value;
			}
		}
	}
}
