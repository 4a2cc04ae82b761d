using System;
using System.Data;

namespace Quavito.Goma.Attributes
{
	/// <summary>
	/// Die Eigenschaft <strong>association</strong> (Referenz auf einzelne Instanz) zeigt auf eine
	/// andere Instanz innerhalb des GomaDBs. Das zugundeliegende System erzeugt im 
	/// Hintergrund, wenn nicht auf eine existente Relation verwiesen wird (<code>relationshipName</code>) eine 
	/// Relation für die angegebene Eigenschaft. ). Es wird dazu ein für RDB relationales Schema erzeugt,
	/// bei dem Beziehungen zwischen den Klassen in der GomaDB mittels Schlüssel-Fremdschlüssel
	/// Beziehungen modelliert werden. Als Wert muss der Fremdschlüsselwert 
	/// mit dem Namen mit dem Zusatz "FPID" angelegt werden.
	/// <para>
	/// Die Eigenschaft <strong>remoteSets</strong> (Referenz auf mehrere Instanzen) zeigt auf mehrere 
	/// andere Instanzen innerhalb des GomaDBs. Sie wird selten benötigt, weil i.d.R. das Auffinden
	/// mehrere Instanzen mittels relationaler Metadaten erfolgen kann.
	/// Das zugundeliegende System erzeugt im Hintergrund, wenn nicht auf eine existente
	/// Relation verwiesen wird (<code>relationshipName</code>) eine relationale Relation für die angegebene Eigenschaft. 
	/// Es wird dazu ein für RDB relationales Schema erzeugt, bei dem Beziehungen zwischen den Klassen
	/// in der GomaDB mittels Schlüssel-Fremdschlüssel Beziehungen modelliert werden.
	/// Als Wert muss eine durch Kommata separierte Liste der FIDs der entfernten Objekten
	/// mit dem Namen mit dem Zusatz "List" angelegt werden.
	/// </para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple=false)]
	public sealed class RelationAttribute : Attribute
	{
		private readonly string _relationshipName;
		/// <summary>
		/// A relation counts as an association until Composition or Aggregation is set to true.
		/// </summary>
		private RelationTypes relationType_ = RelationTypes.Association;
		private readonly Type _relatedType;
		private readonly string _tableName;
		private bool bidirectional_ = true;
		private bool first_ = false;
		private bool second_ = false;
		private RelationConstraint constraint_ = RelationConstraint.NotDefined;

		/// <summary>
		/// Initialisiert das Attribut für den angegebenen remoteType_ mit dem 
		/// angegebenen <code>relationName</code> als Name der Relation.
		/// </summary>
		public RelationAttribute(string name, Type type)
		{
			_relationshipName = name;
			_relatedType = type;
		}

		/// <summary>
		/// Erstellt das Attribut und bestimmt eine vorhandene Relation.
		/// </summary>
		public RelationAttribute(string name, Type type, string tableName)
		{
			_relationshipName = name;
			_tableName = tableName;
			_relatedType = type;
		}

		/// <summary>
		/// Bestimmt ob die Relation eine Composition ist.
		/// </summary>
		public bool Composition
		{
			get 
			{
				return (relationType_  == RelationTypes.Composition);
			}
			// Setting false is ignored; only a true value changes the relation type.
			set 
			{
				if (value) 
				{
					relationType_ = RelationTypes.Composition;
					// Composition forces a client-side cascade, overwriting a Constraint assigned
					// earlier; a Constraint assigned later wins instead.
					this.constraint_ = RelationConstraint.ClientCascade;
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
				return (this.relationType_==RelationTypes.Aggregation);
			}
			set 
			{
				if (value) 
				{
					// Aggregation leaves the constraint untouched, unlike composition.
					this.relationType_=RelationTypes.Aggregation;
					this.first_ = true;
				}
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
		/// Bestimmt ob die Relation eine Assoziation ist.
		/// </summary>
		public bool Association 
		{
			get 
			{
				return (this.relationType_==RelationTypes.Association);
			}
			// Setting Association to true resets the type but keeps the constraint and First flag
			// set by an earlier Composition or Aggregation.
			set 
			{
				if (value) 
				{
					this.relationType_=RelationTypes.Association;
				}
			}
		}

		/// <summary>
		/// Liefert den Namen dieses Attributs unter dem es verwendet werden kann.
		/// </summary>
		public string Name
		{
			get
			{
				return this._relationshipName;
			}
		}

		/// <summary>
		/// Liefert den Typen dieses Attributs.
		/// </summary>
		public Type Type
		{
			get
			{
				return this._relatedType;
			}
		}

		public string TableName
		{
			get
			{
				return this._tableName;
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
		/// Bestimmt ob die Relation bestimmt kann in Richtung der Relationierung 
		/// und/oder in umgekehrter Richtung mit dem RLU abgefragt werden kann.
		/// <strong>Wird zu bidirectional angepasst</strong>
		/// <remarks>
		/// Wenn ein Set bidirectional auf <code>false</code> gesetzt wird führt dies immer zu einem RLU
		/// welches zurück kommt. -> Der Relationsknoten wird als Ziel bestimmt.
		/// </remarks>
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
		/// <summary>
		/// Bestimmt den Typen der anzulegenden Relation.
		/// </summary>
		public RelationTypes RelationType
		{
			get
			{
				return this.relationType_;
			}
		}

	}
}
