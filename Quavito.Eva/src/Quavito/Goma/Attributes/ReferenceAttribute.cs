using System;

namespace Quavito.Goma.Attributes
{

	/// <summary>
	/// Die Eigenschaft <strong>association</strong> (Referenz auf einzelne Instanz) zeigt auf eine
	/// andere Instanz innerhalb des GomaDBs. Das zugundeliegende System erzeugt im 
	/// Hintergrund, wenn nicht auf eine existente Relation verwiesen wird (relationName) eine 
	/// Relation für die angegebene Eigenschaft. Es wird dazu ein für RDB relationales Schema erzeugt,
	/// bei dem Beziehungen zwischen den Klassen in der GomaDB mittels Schlüssel-Fremdschlüssel
	/// Beziehungen modelliert werden. Als Wert muss der Fremdschlüsselwert 
	/// mit dem Namen mit dem Zusatz "FPID" angelegt werden.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property,AllowMultiple=false)]
	public sealed class ReferenceAttribute : Attribute
	{
		private readonly string _name;		
		private readonly string tableName_;
		private readonly Type _type;

		private bool virtual_ = false;
		/// <summary>
		/// A reference counts as an association until Part, Composition or Aggregation is set to
		/// true.
		/// </summary>
		private ReferenceTypes referenceType_ = ReferenceTypes.Association;
		private bool bidirectional_ = true;
		private bool first_ = false;
		private bool second_ = false;
		private RelationConstraint constraint_ = RelationConstraint.NotDefined;
		private RelationConstraint _oppositeConstraint = RelationConstraint.NotDefined; 

		/// <summary>
		/// Initialisiert das Attribut für den angegebenen remoteType_ mit dem 
		/// angegebenen <code>relationName</code> als Name der Relation.
		/// </summary>
		public ReferenceAttribute(string name, Type type)
		{
			_type = type;
			_name = name;
		}

		/// <summary>
		/// Erstellt das Attribut und bestimmt eine vorhandene Relation.
		/// </summary>
		public ReferenceAttribute(string name, Type type, string tableName)
		{
			this.tableName_ = tableName;
			_type = type;
			_name = name;
		}

		/// <summary>
		/// Liefert den Typen dieses Attributs.
		/// </summary>
		public Type Type
		{
			get
			{
				return this._type;
			}
		}

		/// <summary>
		/// Liefert den Namen dieses Attributs unter dem es verwendet werden kann.
		/// </summary>
		public string Name
		{
			get
			{
				return this._name;
			}
		}

		/// <summary>
		/// Definiert einen Constraint.
		/// </summary>
		public RelationConstraint Constraint 
		{
			get 
			{
				return this.constraint_;
			}
			set 
			{
				this.constraint_ = value;
			}
		}

		/// <summary>
		/// Definiert den Constraint der Gegenrichtung.
		/// </summary>
		public RelationConstraint OppositeConstraint 
		{
			get 
			{
				return this._oppositeConstraint;
			}
			set 
			{
				this._oppositeConstraint = value;
			}
		}

		/// <summary>
		/// Bestimmt ob die Relation eine Assoziation ist.
		/// </summary>
		public bool Association 
		{
			get 
			{
				return (this.referenceType_==ReferenceTypes.Association);
			}
			set 
			{
				if (value) 
				{
					this.referenceType_=ReferenceTypes.Association;
				}
			}
		}

		/// <summary>
		/// Bestimmt ob die Relation eine Part ist.
		/// </summary>
		public bool Part 
		{
			get 
			{
				return (this.referenceType_==ReferenceTypes.Part);
			}
			// Setting false is ignored, so a kind once chosen can only be replaced by setting
			// another kind to true.
			set 
			{
				if (value) 
				{
					this.referenceType_=ReferenceTypes.Part;
					// A part also marks this side as the second edge; setting Second afterwards
					// can override it.
					this.second_ = true;
				}
			}
		}

		/// <summary>
		/// Bestimmt ob die Relation eine Composition ist.
		/// </summary>
		public bool Composition 
		{
			get 
			{
				return (this.referenceType_==ReferenceTypes.Composition);
			}
			set 
			{
				if (value) 
				{
					this.referenceType_=ReferenceTypes.Composition;
					// Composition and aggregation mark this side as the first edge.
					this.first_ = true;
				}
			}
		}

		/// <summary>
		/// Bestimmt ob die Relation eine Aggregation ist.
		/// </summary>
		public bool Aggregation 
		{
			get 
			{
				return (this.referenceType_==ReferenceTypes.Aggregation);
			}
			set 
			{
				if (value) 
				{
					this.referenceType_=ReferenceTypes.Aggregation;
					this.first_ = true;
				}
			}
		}

		/// <summary>
		/// Bestimmt ob die Relation eine Virtual ist (siehe KAP).
		/// </summary>
		public bool Virtual
		{
			get 
			{
				return this.virtual_;
			}
			// The cascade only takes effect if Aggregation was set before Virtual; in the opposite
			// order the constraint stays as it was.
			set 
			{
				this.virtual_=value;
				// Overwrites any Constraint value assigned earlier in the same attribute usage.
				if (this.referenceType_==ReferenceTypes.Aggregation && virtual_)
					this.constraint_=RelationConstraint.DbCascade;
			}
		}

		/// <summary>
		/// Bestimmt ob die Relation in ihrer Relationsrichtung gesehen das erste Objekt ist.
		/// Dies ist derzeit nur dann notwendig relevant, wenn ein virtuelles Aggregat
		/// verwendet wird. Mit Hilfe dieser Eigenschaften läßt sich dann 
		/// das Primär- und Fremdschlüsselobjekt bestimmen.
		/// </summary>
		public bool First
		{
			get 
			{
				return this.first_;
			}
			set 
			{
				this.first_=value;
			}
		}

		public string TableName
		{
			get
			{
				return this.tableName_;
			}
		}

		/// <summary>
		/// Bestimmt ob dies die zweite (nicht zwingend die gegenüberliegende) Kante ist.
		/// Dies ist derzeit nur dann notwendig relevant, wenn ein virtuelles Aggregat
		/// verwendet wird. Mit Hilfe dieser Eigenschaften läßt sich dann 
		/// das Primär- und Fremdschlüsselobjekt bestimmen.
		/// </summary>
		public bool Second
		{
			get 
			{
				return this.second_;
			}
			set
			{
				this.second_=value;
			}
		}
		/// <summary>
		/// Bestimmt den Typen der anzulegenden Relation.
		/// </summary>
		public ReferenceTypes ReferenceType
		{
			get
			{
				return this.referenceType_;
			}
		}

		/// <summary>
		/// Bestimmt ob die Relation bestimmt kann in Richtung der Relationierung 
		/// und/oder in umgekehrter Richtung mit dem RLU abgefragt werden kann.
		/// <strong>Wird zu bidirectional angepasst</strong>
		/// </summary>
		public bool Bidirectional
		{
			get 
			{
				return this.bidirectional_;
			}
			set 
			{
				this.bidirectional_ = value;
			}
		}

	}
}
