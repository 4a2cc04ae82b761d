/*
 * Describes a property's relationship to a target type. The kind starts as Association and becomes
 * Aggregation once Container or Part is set true; setting either one false leaves the kind
 * unchanged.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Property,
		AllowMultiple=false)]
	public sealed class RelationshipAttribute : Attribute
	{
		private readonly Type _type;
		private RelationshipType _relationshipType = RelationshipType.Association;
		private string _pairField = null;
		private bool _composition = false;
		private bool _container = false;
		private bool _part = false;
		private bool _relation = false;
		public RelationshipAttribute(Type type)
		{
			_type = type;
		}
		public RelationshipType RelationshipType
		{
			get { return _relationshipType; }
		}
		public bool Composition
		{
			get { return _composition; }
			// Only true is accepted, so Composition can be switched on but never back off.
			set
			{
				if (!value) {
					throw new ArgumentException("Composition cannot be set false."); }
				_composition = value;
			}
		}
		/// <summary>
		/// Reference and Relation share one field as opposites; by default Reference is true and
		/// Relation false.
		/// </summary>
		public bool Reference
		{
			get { return !_relation; }
			set { _relation = !value; }
		}
		public bool Relation
		{
			get { return _relation; }
			set { _relation = value; }
		}
		public bool Container
		{
			get { return _container; }
			set 
			{
				// An endpoint may not be both container and part. The check runs after the kind
				// and the flag are written, so a throwing set leaves the kind as Aggregation and
				// the new value stored.
				if (value) {
					_relationshipType = RelationshipType.Aggregation; }
				_container = value;
				if (_container && _part) {
					throw new InvalidOperationException(
						"Aggregation endpoint can be either part or container."); }
			}
		}
		public bool Part
		{
			get { return _part; }
			set 
			{
				if (value) {
					_relationshipType = RelationshipType.Aggregation; }
				_part = value;
				if (_container && _part) {
					throw new InvalidOperationException(
						"Aggregation endpoint can be either part or container."); }
			}
		}
		public string PairField
		{
			get { return _pairField; }
			set { _pairField = value; }
		}
		public Type TargetType
		{
			get { return _type; }
		}
	}
}
