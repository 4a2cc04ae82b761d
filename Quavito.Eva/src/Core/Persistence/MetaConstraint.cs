/*
 * Name-keyed collections that describe persistent classes: constraints, fields, references and
 * relations. Each collection keeps a Hashtable by name to detect duplicates, and Attach reports a
 * duplicate with a LoadClass exception. Constraints and fields also keep an array for indexed
 * access and for enumeration in attach order, while references and relations enumerate the
 * Hashtable's values. A MetaConstraint holds its name, its kind and the fields it covers.
 */
using System;
using System.Collections;
using Quavito.Goma.Attributes;

namespace Quavito.Eva.Core.Persistence
{
	#region Auxillary classes
	/// <summary>
	/// Description of MetaConstraints.
	/// </summary>
	public class MetaConstraints : IEnumerable
	{
		/// <summary>
		/// Grows by one slot per Attach and keeps attach order for indexing and enumeration.
		/// </summary>
		private MetaConstraint[] constraintsArray_ = new MetaConstraint[ 0 ];
		private Hashtable constraints_ = new Hashtable();

		internal void Attach( MetaConstraint constraint )
		{
			if( constraints_.Contains( constraint.Name ) )
			{
				throw new Exception( Quavito.Services.Exceptions.ExceptionType.LoadClass, "MetaConstraint with name '" + constraint.Name + "' is already registered" );
			}
			// The array is copied into one that is a slot larger, so attaching n constraints
			// copies 0+1+…+(n−1) elements in all.
			MetaConstraint[] oldConstraints = constraintsArray_;
			constraintsArray_ = new MetaConstraint[ oldConstraints.Length + 1 ];
			oldConstraints.CopyTo( constraintsArray_, 0 );
			constraintsArray_[ constraintsArray_.Length - 1 ] = constraint;
			constraints_.Add( constraint.Name, constraint );
		}

		public IEnumerator GetEnumerator()
		{
			return constraintsArray_.GetEnumerator();
		}

		public MetaConstraint this[ int index ]
		{
			get
			{
				return constraintsArray_[ index ];
			}
		}

		public MetaConstraint this[ string constraintName ]
		{
			get
			{
				return constraints_[ constraintName ] as MetaConstraint;
			}
		}

		public int Count
		{
			get
			{
				return constraints_.Count;
			}
		}
	}

	/// <summary>
	/// Description of MetaConstraint.
	/// </summary>
	public class MetaConstraint
	{
		private readonly string name_;
		private readonly MetaConstraintTypes constraintType_;
		private readonly MetaFields metaFields_ = new MetaFields();	

		internal MetaConstraint( MetaField metaField, ConstraintAttribute constraint )
		{
			name_ = constraint.Name;
			// Only Unique and Mandatory are mapped; any other attribute type leaves the enum's
			// default value.
			switch( constraint.ConstraintType )
			{
				case ConstraintTypes.Unique:
					constraintType_ = MetaConstraintTypes.Unique;
					break;
				case ConstraintTypes.Mandatory:
					constraintType_ = MetaConstraintTypes.Mandatory;
					break;
			}
			// The constraint starts with just the field it was declared on.
			metaFields_.Attach( metaField );
		}

		public MetaConstraintTypes ConstraintType
		{
			get
			{
				return constraintType_;
			}
		}

		public string Name
		{
			get
			{
				return name_;
			}
		}

		public MetaFields MetaFields
		{
			get
			{
				return metaFields_;
			}
		}
	}

	/// <summary>
	/// Description of MetaFields.
	/// </summary>
	public class MetaFields : IEnumerable
	{
		Hashtable fields_ = new Hashtable();

		internal void Attach( MetaField field )
		{
			if( fields_.Contains( field.Name ) )
			{
				throw new Exception( Quavito.Services.Exceptions.ExceptionType.LoadClass, "MetaField with name '" + field.Name + "' is already registered" );
			}
			// The array grows by one slot only when the field's Index is at or past the current
			// length, and the field is always written to the last slot. With an empty array, a
			// field of Index 0 grows it to one slot and lands in slot 0.
			if( fieldArray_.Length <= field.Index )
			{
				MetaField[] oldFields = fieldArray_;
				fieldArray_ = new MetaField[ oldFields.Length + 1 ];
				oldFields.CopyTo( fieldArray_, 0 );
			}
			fieldArray_[ fieldArray_.Length - 1 ] = field;
			fields_.Add( field.Name, field );
		}

		public IEnumerator GetEnumerator()
		{
			return fieldArray_.GetEnumerator();
		}

		public MetaField this[ int index ]
		{
			get
			{
				return fieldArray_[ index ];
			}
		}

		public MetaField this[ string fieldName ]
		{
			get
			{
				return fields_[ fieldName ] as MetaField;
			}
		}

		public MetaField[] Array()
		{
			return fieldArray_;
		}

		public int Count
		{
			get
			{
				return fields_.Count;
			}
		}

		private MetaField[] fieldArray_ = new MetaField[ 0 ];

		/// <summary>
		/// Throws on null; otherwise returns true only when the field registered under the same
		/// name is this very instance.
		/// </summary>
		public bool Contains( MetaField field )
		{
			if( field == null )
			{
				throw new ArgumentNullException( "field" );
			}
			return field == this[ field.Name ];
		}

		/// <summary>
		/// Fields without a column are ignored; any other field is added both to the name table and
		/// to the end of the array.
		/// </summary>
		protected void AddField( MetaField field )
		{
			if( field.Column == null )
			{
				return;
			}
			fields_.Add( field.Name, field );
			MetaField[] oldFields = fieldArray_;
			fieldArray_ = new MetaField[ oldFields.Length + 1 ];
			oldFields.CopyTo( fieldArray_, 0 );
			fieldArray_[ fieldArray_.Length - 1 ] = field;
		}

		/// <summary>
		/// Fields without a column are ignored. Any other field is removed from the name table, and
		/// the array is rebuilt one slot shorter, keeping the order of the rest.
		/// </summary>
		protected void RemoveField( MetaField field )
		{
			int pos = 0;
			if( field.Column == null )
			{
				return;
			}
			fields_.Remove( field.Name );
			MetaField[] oldFields = fieldArray_;
			fieldArray_ = new MetaField[ oldFields.Length - 1 ];
			for( int i = 0 ; i < oldFields.Length ; i++ )
			{
				if( !ReferenceEquals( oldFields[ i ], field ) )
				{
					fieldArray_[ pos ] = oldFields[ i ];
					pos++;
				}
			}
		}

		/// <summary>
		/// Copies another set's fields into this one. The array is replaced, but names are added to
		/// the existing table, so a name already present throws.
		/// </summary>
		protected void Clone( MetaFields metaFields )
		{
			foreach( MetaField field in metaFields.fields_.Values )
			{
				fields_.Add( field.Name, field );
			}
			fieldArray_ = new MetaField[ metaFields.fieldArray_.Length ];
			metaFields.fieldArray_.CopyTo( fieldArray_, 0 );
		}
	}

	/// <summary>
	/// Description of MetaReferences.
	/// </summary>
	public class MetaReferences : IEnumerable
	{
		Hashtable metaReferences_ = new Hashtable();

		internal void Attach( MetaReference metaReference )
		{
			if( metaReferences_.Contains( metaReference.Name ) )
			{
				throw new Exception( Quavito.Services.Exceptions.ExceptionType.LoadClass, "MetaMetaReference with name '" + metaReference.Name + "' is already registered" );
			}
			metaReferences_.Add( metaReference.Name, metaReference );
		}

		/// <summary>
		/// Hashtable enumeration, so the order is not the attach order.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return metaReferences_.Values.GetEnumerator();
		}

		public MetaReference this[ string relationshipName ]
		{
			get
			{
				return metaReferences_[ relationshipName ] as MetaReference;
			}
		}

		public int Count
		{
			get
			{
				return metaReferences_.Count;
			}
		}
	}

	/// <summary>
	/// Description of MetaRelations.
	/// </summary>
	public class MetaRelations : IEnumerable
	{
		Hashtable metaRelations_ = new Hashtable();

		internal void Attach( MetaRelation metaRelation )
		{
			// A repeated name is accepted only when the registered relation's first class equals
			// the new relation's second class. In that case the new relation is dropped and the
			// first one is kept.
			if( metaRelations_.Contains( metaRelation.Name ) )
			{
				if( ( metaRelations_[ metaRelation.Name ] as MetaRelation ).Relationship.FirstClass != metaRelation.Relationship.SecondClass )
				{
					throw new Exception( Quavito.Services.Exceptions.ExceptionType.LoadClass, "MultipleMetaReference with name '" + metaRelation.Name + "' is already registered" );
				}
			}
			else
			{
				metaRelations_.Add( metaRelation.Name, metaRelation );
			}
		}

		public IEnumerator GetEnumerator()
		{
			return metaRelations_.Values.GetEnumerator();
		}

		public MetaRelation this[ string relationshipName ]
		{
			get
			{
				return metaRelations_[ relationshipName ] as MetaRelation;
			}
		}

		public int Count
		{
			get
			{
				return metaRelations_.Count;
			}
		}
	}
	#endregion
}
