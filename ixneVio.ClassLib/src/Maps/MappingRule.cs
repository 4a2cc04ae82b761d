using System;
using System.Collections;
using System.Xml.XPath;
using System.Xml.Xsl;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Goma;
using ixneVio.BaseLib;
using ixneVio.Api;
using ixneVio.Data;

namespace ixneVio.ClassLib.Maps
{
	[Serializable,LazySerializeAttribute]
	public class MappingRule: IRuleExec
	{
		//--------------------------------------------------
		//	public datamembers
		//--------------------------------------------------
		[LazyReadAlternative("Name")]
		private string _Name = string.Empty;
		/// <summary>Name des Regelelements (Name="")</summary>
		public string Name 
		{
			get {return _Name;}
			set {_Name = value;}
		}

		[LazyReadAlternative("Target")]
		private string _Target = string.Empty;
		/// <summary>Pfad zum Zielknoten (Target="")</summary>
		public string Target 
		{
			get {return _Target;}
			set {_Target = value;}
		}

		private bool _isDisabled;
		/// <summary>schaltet die Regel aus, so dass sie nicht mehr ausgeführt wird.</summary>
		public bool IsDisabled 
		{
			get {return _isDisabled;}
			set {_isDisabled = value;}
		}

		[LazyReadAlternative("Selection")]
		private MapSelector _Selector = new MapSelector();

		[NonSerialized]
		private MetaItem _TargetItem;

		[NonSerialized]
		private MapVar _TargetVariable;

		/// <summary>Gets the target MetaItem of the map rule (calculated)</summary>
		[UnSaved,System.ComponentModel.Browsable(false)]
		public MetaItem TargetItem 
		{
			get 
			{
				if(_TargetItem==null)
				{
					// Computed once from the parent rule set's target item and cached.
					// ClearExpressionCache resets it, which is required after Target or Parent
					// changes.
					_TargetItem = MapTargetExpression.CalcTarget(Parent.TargetItem,Target);
				}
				return _TargetItem;
			}
		}
		/// <summary>
		/// Gets the target MapVar, if the target expression starts with a '$' the rest of the expression is asuemd as variable name
		/// is one is to be found in the mapping context. Otherwise a null is returned.
		/// </summary>
		[UnSaved,System.ComponentModel.Browsable(false)]
		public MapVar TargetVariable 
		{
			get 
			{
				// A Target starting with '$' names a mapping variable, e.g. "$Total" looks up
				// "Total". A failed lookup stays null and is retried on the next access.
				if( _TargetVariable==null && Target !=null && Target.Length>0 && Target[0]=='$' )
				{
					_TargetVariable = Parent.Mapping.Context.SaveGetVar( Target.Substring(1));
				}

				return _TargetVariable;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public MapSelector Selector
		{
			get {return _Selector;}
			set {_Selector = value;}
		}

		public string Selection
		{
			get {return Selector.Query;}
			set {Selector.Query = value;}
		}

		private SelectOperationMode _SelectionMode=SelectOperationMode.FirstResult;
		public SelectOperationMode SelectionMode
		{
			get {return _SelectionMode;}
			set {_SelectionMode = value;}
		}

		//--------------------------------------------------
		//	generic additional selectors
		//--------------------------------------------------
		private ArrayList _Selectors;

		public ArrayList Selectors
		{
			get
			{
				if(_Selectors==null) _Selectors = new ArrayList();
				return _Selectors;
			}
		}

		/// <summary>Flag that indicates that the mapping rules requires a value.</summary>
		private bool valueRequired;
		/// <summary>Flag that indicates that the mapping rules requires a value.</summary>
		public bool ValueRequired
		{
			get
			{
				return valueRequired;
			}
			set
			{
				valueRequired = value;
			}
		}
		
		/// <summary>help result after rule has been executed.</summary>
		[NonSerialized] public string Result;

		//--------------------------------------------------
		//	constructors
		//--------------------------------------------------
		public MappingRule()
		{
		}

		/// <summary>
		/// Copy constructor: only the name, target, selection mode and selector queries are copied.
		/// Parent, IsDisabled, ValueRequired and cached expressions are not carried over.
		/// </summary>
		public MappingRule( MappingRule src )
		{
			this.Name = src.Name;
			this.Target = src.Target;
			this.SelectionMode = src.SelectionMode;
			this.Selector.Query = src.Selector.Query;
			MapSelector ms;
			foreach( MapSelector msOld in src.Selectors )
			{
				ms = new MapSelector();
				ms.Query = msOld.Query;
				Selectors.Add( ms );
			}
		}

		//--------------------------------------------------
		//	properties/members
		//--------------------------------------------------
		private MappingRuleSet _Parent;
		[System.ComponentModel.Browsable(false)]
		public MappingRuleSet Parent
		{
			get {return _Parent;}
			set	{ChangeParent( value,true,true );}			
		}
		/// <summary>
		/// same as property Parent. primarly for report tracing
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public MappingRuleSet RuleSet
		{
			get {return _Parent;}
		}

		/// <summary>
		/// Keeps Parent and the parent's Rules list in step. The rule is removed from the old list
		/// and added to the new one only when the parent actually changes, so setting the same
		/// parent again adds no duplicate.
		/// </summary>
		protected void ChangeParent(MappingRuleSet newParent, bool remove_from_old_parent, bool add_to_new_parent)
		{
			bool is_changed = _Parent != newParent;
			if(_Parent != null)
			{
				if(is_changed)
				{
					if(remove_from_old_parent && _Parent.Rules.IndexOf(this) != -1)
					{
						_Parent.Rules.Remove(this);
					}
				}
			}
			_Parent = newParent;
			
			if(_Parent != null)
			{
				if(is_changed)
				{
					if(add_to_new_parent)
					{
						_Parent.Rules.Add(this);
					}
				}
			}
		}

		//--------------------------------------------------
		//	methods
		//--------------------------------------------------

		private object Convert(object o, Type target_type)
		{
			if(o == null) return null;

			// For a node set, only the string value of the first node is used; an empty node set
			// maps to null.
			if( o is XPathNodeIterator)
			{
				XPathNodeIterator ni = o as XPathNodeIterator;
				if(ni.Count == 0) return null;
				if(ni.MoveNext() == false) return null;
				o = ni.Current.Value;
			}
			o = TypeConversion.Convert(o, target_type);
			return o;
		}

		public void ClearExpressionCache()
		{
			this._TargetVariable = null;
			this._TargetItem = null;
			this.Selector.ClearExpressionCache();
			foreach (MapSelector selector in this.Selectors)
			{
				selector.ClearExpressionCache();
			}
		}
	
		protected object EvalSelector(XPathNavigator nav,MapSelector ms)
		{
			XPathExpression CompiledQuery = ms.GetCompiledQuery(nav,this.Parent.Mapping.Context);
			object o = nav.Evaluate(CompiledQuery);

			// Without a target item, such as a variable target, the value is converted to string.
			if(this.TargetItem != null) 
			{
				o=Convert(o,this.TargetItem.DataType);
			}
			else 
			{
				o = Convert(o,typeof(string));
			}

			return o;
		}

		/// <summary>
		/// Evaluate and convert MappingRuleSet.Selection with object
		/// </summary>
		/// <param name="nav">Source navigator</param>
		/// <returns>Evaluate and convert MappingRuleSet.Selection with object</returns>
		protected object Eval(XPathNavigator nav)
		{
			// Rules per mode: FirstResult returns the main selector's value if non-empty,
			// otherwise the first non-empty additional selector. EvaluateAll keeps the last
			// non-empty value. Concatenate joins the non-empty values in order; for example "A",
			// "", "B" gives "AB". Null and empty results are always skipped.
			object o = null;
			
			object o_tmp = null;
			 
			o_tmp = this.EvalSelector(nav,this.Selector); 
			
			if(o_tmp!=null && !o_tmp.Equals(string.Empty))
			{
				o = o_tmp;
			}


			if(SelectionMode == SelectOperationMode.FirstResult && o != null) 
			{
				return o;
			}

			foreach(MapSelector msl in this.Selectors)
			{
				o_tmp = this.EvalSelector(nav,msl);

				if(SelectionMode==SelectOperationMode.FirstResult && o_tmp!=null && !o_tmp.Equals(string.Empty) ) 
				{
					o = o_tmp;
					break;
				}
				else if(SelectionMode==SelectOperationMode.EvaluateAll && o_tmp!=null && !o_tmp.Equals(string.Empty) ) 
				{
					o = o_tmp;
				}
				else if(SelectionMode==SelectOperationMode.Concatenate && o_tmp!=null && !o_tmp.Equals(string.Empty) )
				{
					o = o + o_tmp.ToString();
				}
			}

			return o;
		}


		public void Execute(XPathNavigator nav, MapObjectElement e)
		{
			if( _isDisabled ) 
			{
				return;
			}
			if( _Target==null || _Target==string.Empty) 
			{
				return;
			}

			// Null or empty values write nothing; they only raise an error when ValueRequired is
			// set.
			object valueObj = this.Eval(nav);
			if( valueObj==null || valueObj.Equals(string.Empty))
			{
				if( ValueRequired) 
				{
					this.RuleSet.Mapping.NoteError("Required MappingRule {0} has no value", Name );
				}
				return;
			}

			Result = valueObj.ToString();

			// set variable
			if( TargetVariable!=null )
			{
				TargetVariable.Value = Result;
				return;
			}
			
			if(this.TargetItem == null && Target !=null && Target!=string.Empty ) 
			{
				this.RuleSet.Mapping.NoteError("MappingRule {0}: Cannot locate target field reference {1}",Name, Target ); // could not find target item - should never happen hopefully because we validate the document before mapping
				return;
			}
			
			 // handle special cases
			if(this.TargetItem.Parent != e.MetaItem && this.TargetItem.Parent.Parent == e.MetaItem)
			{ // map item is a property of the parent element item
				MapObjectElement[] moe = e.Elements.FindAll(this.TargetItem.Parent.Name);
				if(moe.Length > 0) 
				{
					e = moe[moe.Length -1]; // attach last found element of this type.
				}
				else 
				{
					MapObjectElement topad = new MapObjectElement(this.TargetItem.Parent,null);
					e.AddElement(topad);
					e = topad;
				}
			}

			// Assignment failures are recorded as mapping errors, so the remaining rules still
			// run.
			try
			{
				e.SetValue(this.TargetItem,valueObj);
			}
			catch(Exception ex)
			{
				this.RuleSet.Mapping.NoteError("Mapping Assignment failure in {0}: {1}",Name,  ex.Message);
			}
		}


		//--------------------------------------------------
		//	extra properties (tagging or grouping) - not serialized
		//--------------------------------------------------
		[NonSerialized] private object _Tag;
		[UnSaved, System.ComponentModel.Browsable(false)] public object Tag
		{
			get {return _Tag;}
			set {_Tag = value;}
		}
	}
}
