/*
 * Represents one node in a tree of mapping rules. It selects source nodes with the XPath in
 * Selection, resolves Target against the target object metadata to find or create a target
 * element, and runs its child rules (plain rules and nested rule sets) against each selected node.
 * Setting a parent keeps Mapping, Level and the parent's Rules list consistent and pushes the
 * changes down the subtree. Compiled expressions and resolved target items are cached until
 * ClearExpressionCache is called, which recurses through all children. MapTargetExpression turns a
 * slash-separated target path into the target MetaItem plus the intermediate items between it and
 * the start item.
 */
using System;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

using ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	[Serializable]
	[LazySerialize()]
	public class MappingRuleSet: IRuleExec
	{
		// Internals
		private Mapping _Mapping;
		/// <summary>
		/// Owning rule set. It is changed only through Parent/ChangeParent, which also keeps this
		/// object in the owner's _Rules.
		/// </summary>
		private MappingRuleSet _Parent;
		/// <summary>
		/// Depth in the tree: 0 when there is no parent, otherwise the parent's Level + 1.
		/// </summary>
		private int _Level;

		#region Handle internal variables
		private bool _validateCreatedObjects; // for debuging purpose
		/// <summary>
		/// When true, Execute notes an error if the Selection yields no value.
		/// </summary>
		private bool _valueRequired;
		/// <summary>
		/// Checked only by Execute. When it is set, Execute returns before evaluating anything.
		/// </summary>
		private bool _isDisabled;
		#endregion Handle internal variables

		#region Serialized Attributes

		[LazyReadAlternative("Name")]
		private string _Name;
		[LazyReadAlternative("Selection")]
		private string _Selection;
		[NonSerialized]
		private MetaItem _TargetItem;
		[NonSerialized]
		private MapTargetExpression _targetItemExpression;
		[LazyReadAlternative("Target")]
		private string _Target; // Target = Relative xPath from parent target element

		/// <summary>
		/// Child MappingRule and MappingRuleSet objects. Their order is the order in which they
		/// execute.
		/// </summary>
		private RuleCollection _Rules= new RuleCollection();

		#endregion Serialized Attributes

		#region Unserialized Attributes

		/// <summary>
		/// Set to the selected node count in Execute. ProgressCur counts the nodes handled so far
		/// and is passed along with each Mapping.Progress call.
		/// </summary>
		[NonSerialized]
		public int ProgressMax;
		[NonSerialized]
		public int ProgressCur;

		/// <summary>
		/// Cached compiled Selection. It is only stored when the Selection contains no '$'.
		/// </summary>
		[NonSerialized]
		private XPathExpression _compiledExpression;

		#endregion Unserialized Attributes

		// create empty
		public MappingRuleSet()
		{
		}

		// create with Mapping
		public MappingRuleSet(Mapping m)
		{
			_Mapping = m;
		}

		[Browsable(false)]
		public Mapping Mapping
		{
			get 
			{
				// A set without its own Mapping takes its parent's Mapping and keeps it from then
				// on.
				if(_Mapping==null && _Parent!=null)
					_Mapping= Parent.Mapping;
				return _Mapping; 
			}
		}

		[Browsable(false)]
		public MappingRuleSet Parent
		{
			get { return _Parent; }
			set
			{
				// Asks for both removal from the old parent's list and addition to the new
				// parent's list.
				ChangeParent(value, true, true);
			}
		}

		#region IRuleExec Members

		[NonSerialized]
		private object _Tag;
		[UnSaved]
		[Browsable(false)]
		public object Tag
		{
			get { return _Tag;}
			set { _Tag = value; }
		}

		public int Level
		{
			get { return _Level; }
		}

		// for debuging purpose
		public bool ValidateCreatedObjects
		{
			get { return _validateCreatedObjects; }
			set { _validateCreatedObjects = value; }
		}

		public bool ValueRequired
		{
			get { return _valueRequired; }
			set { _valueRequired = value; }
		}

		// for debuging purpose and performance
		public bool IsDisabled
		{
			get { return _isDisabled; }
			set { _isDisabled = value; }
		}

		// This must have feature changing parent and parent rules
		protected void ChangeParent(MappingRuleSet newParent, bool remove_from_old_parent, bool add_to_new_parent)
		{
			// Moves this set under newParent and recomputes Mapping and Level. The two flags let
			// callers skip list maintenance; child updates pass false for both because the
			// children already sit in this set's _Rules.
			bool parent_changed= (_Parent!=newParent);

			// cleanup old parents
			if(_Parent!=null)
			{
				// Removal happens only on a real change, so assigning the same parent again does
				// not drop this set from its list.
				if(parent_changed)
					if(remove_from_old_parent)
						if(_Parent._Rules.IndexOf(this)>=0)
							_Parent._Rules.Remove(this);
			}

			// Add new rule on new Parent
			_Parent= newParent;

			// The recursive update is skipped when the parent is unchanged and Mapping and Level
			// already match it. For example, re-setting the same parent with Level already
			// parent.Level+1 does not walk the subtree.
			bool this_and_subrules_should_be_updated= true;
			if(_Parent!=null)
			{
				if(!parent_changed && _Mapping==_Parent.Mapping && _Level==_Parent.Level+1)
					this_and_subrules_should_be_updated= false;

				_Mapping= _Parent.Mapping;
				// Example: a root set has Level 0, its child set gets 1, and a set under that
				// child gets 2.
				_Level= _Parent.Level +1;

				// Adding only on change prevents duplicate entries in the parent's Rules.
				if(parent_changed)
					if(add_to_new_parent)
						_Parent._Rules.Add(this);
			}
			else	// no parent
			{
				if(!parent_changed && _Mapping==null && _Level==0)
					this_and_subrules_should_be_updated= false;

				// A detached set becomes a root at Level 0 with no Mapping.
				_Level= 0;
				_Mapping= null;
			}

			if(this_and_subrules_should_be_updated)
			{
				// Update subrules
				foreach(object o in Rules)
				{
					// Nested sets recompute Mapping and Level from this set. Plain rules are
					// handed this set through their own Parent setter.
					if(o is MappingRuleSet)
					{
						(o as MappingRuleSet).ChangeParent(this, false, false);
					}
					else if(o is MappingRule)
					{
						(o as MappingRule).Parent= this;
					}
				}
			}
		}

		public void MoveItemBefore(IRuleExec ire, IRuleExec ire_before)
		{
			// The item is removed before the anchor is looked up, so the index is taken from the
			// shortened list; if the anchor is not in the list, the exception is thrown before
			// anything is removed.
			if(ire_before==ire || _Rules.IndexOf(ire_before)==-1)
				throw new IndexOutOfRangeException("-1 out of legal range");
			_Rules.Remove(ire);	// Handles sucessful remove event

			int i= _Rules.IndexOf(ire_before);
			if(i==-1)
				throw new IndexOutOfRangeException(i.ToString() + " out of legal range");

			// Example: with [A,B,C], moving C before A removes C to leave [A,B], finds i=0, and
			// inserts to give [C,A,B].
			_Rules.Insert(i, ire);	// Handles sucessful insert event
		}

		public void MoveItemAfter(IRuleExec ire, IRuleExec ire_after)
		{
			if(ire_after==ire || _Rules.IndexOf(ire_after)==-1)
				throw new IndexOutOfRangeException("-1 out of legal range");
			_Rules.Remove(ire);	// Handles sucessful remove event
			int i= _Rules.IndexOf(ire_after);
			if(i==-1)
				throw new IndexOutOfRangeException(i.ToString() + " out of legal range");

			// Example: with [A,B,C], moving A after C removes A to leave [B,C], finds i=1, and
			// inserts at 2 to give [B,C,A].
			_Rules.Insert(i+1, ire);	// Handles sucessful insert event
		}

		#endregion IRuleExec Members

		public void AddRuleSet(MappingRuleSet mrs)
		{
			// Goes through the Parent setter, so the set is appended to Rules and takes this set's
			// Mapping and Level+1.
			mrs.Parent= this;
		}

		public void AddRule(MappingRule mr)
		{
			mr.Parent= this;
		}

		#region Attributes of Rule

		public string Name
		{
			get { return _Name; }
			set { _Name= value; }
		}

		public string Selection
		{
			get { return _Selection; }
			set { _Selection= value; }
		}

		[Browsable(false), UnSaved]
		public MetaItem TargetItem
		{
			get 
			{ 
				// The cache check uses _targetItemExpression, not _TargetItem. A target that could
				// not be resolved therefore stays null until ClearExpressionCache is called.
				// Resolution starts from the parent's TargetItem, or from the Mapping's root meta
				// for a top-level set.
				if(_targetItemExpression == null)
				{
					// Calc TargetItem, we need it!!
					MetaItem mi= this.Mapping.TargetObjectMeta.Root;
					if(this.Parent!=null)
						mi= Parent.TargetItem;

					_targetItemExpression= MapTargetExpression.GetTargetExpression(mi, Target);
					_TargetItem= _targetItemExpression.TargetItem;
				}
				return _TargetItem; 
			}
		}

		public string Target
		{
			get { return _Target; }
			set { _Target= value; }
		}

		#endregion Attributes of Rule

		[Browsable(false)]
		public RuleCollection Rules
		{
			get { return _Rules; }
		}

		#region Execute XPath Rules

		public void ExecuteStepped(XPathNavigator nav, MapObjectElement e)
		{
			// Selects with Selection directly, without the cached expression or the empty-result
			// handling in Evaluate.
			XPathNodeIterator nti= nav.Select(Selection);
			while(nti.MoveNext())
			{
				MapObjectElement eTarget= null;
				// A null TargetItem passes e through, the root item maps to the document root, and
				// any other item gets a new element created for it.
				if(TargetItem==null)
				{
					// Element propageeres :-(
					eTarget= e;
				}
				else if(TargetItem==this.Mapping.TargetObjectMeta.Root)
				{
					// Point Target Element to RootElement
					eTarget= e.Document.Root;
				}
				else
				{
					eTarget= new MapObjectElement(TargetItem, null);
					// The new element is appended, with structure created, and becomes the
					// document's current element.
					e.Document.AppendElement(eTarget, AppendElementOptions.CreateStructure | AppendElementOptions.SetAsCurrent);
				}

				foreach(IRuleExec ire in Rules)
				{
					// Spins until Mapping.DoNextStep returns true, so Mapping decides when each
					// child rule may run.
					while(!this.Mapping.DoNextStep(this, ire)){}
					if(ire is MappingRuleSet)
					{
						(ire as MappingRuleSet).ExecuteStepped(nti.Current, eTarget);
					}
					else
					{
						ire.Execute(nti.Current, eTarget);
					}
					// Resets the current element after every child because a child may have
					// appended elements and moved Current.
					eTarget.Document.Current= eTarget;
				}
			}
		}

		/// <summary>
		/// Clears this set's cached target and expression and then the caches of every child rule.
		/// </summary>
		public void ClearExpressionCache()
		{
			_targetItemExpression= null;
			_TargetItem= null;
			_compiledExpression= null;

			foreach(IRuleExec ire in Rules)
			{
				ire.ClearExpressionCache();
			}
		}

		private XPathExpression GetExpression(XPathNavigator nav)
		{
			if(_compiledExpression!=null)
				return _compiledExpression;
			XPathExpression expr= nav.Compile(Selection);
			expr.SetContext(this.Mapping.Context);

			// A Selection containing '$' is compiled again on every call and never cached.
			if(Selection.IndexOf("$")==-1)
			{
				// This expression is reusable (no Mapping based variables)
				_compiledExpression= expr;
			}

			return expr;
		}

		private object Evaluate(XPathNavigator nav, XPathExpression expr)
		{
			// To omit empty NodeIterators it's easier to allow null responses!
			object rval= nav.Evaluate(expr);
			Type t= rval. GetType();

			// Evaluate value types
			if(t.IsValueType)
			{
				// A false boolean counts as no value. Numbers, including 0, are returned as they
				// are.
				if(t==typeof(bool))
					if(!(bool) rval)
						return null;

				return rval;
			}

			// Evaluate string results
			if(t== typeof(string))
			{
				if(rval==null)
					return null;
				if((string)rval==String.Empty)
					return null;

				return rval;
			}

			XPathNodeIterator ni= rval as XPathNodeIterator;

			// Evaluate EmptyElements
			if(ni!=null)
			{
				// An empty node set counts as no value.
				if(ni.Count==0)
					return null;

				// Leaves the iterator on its first node. Execute relies on this position for its
				// do/while loop.
				if(!ni.MoveNext())
					return null;

				// A single attribute whose value is empty also counts as no value.
				if ( ni.Count == 1 &&
					ni.Current.IsEmptyElement &&
					ni.Current.NodeType == XPathNodeType.Attribute)
				{
					string val= ni.Current.Value;
					if(val==null)
						return null;
					if(val==String.Empty)
						return null;
				}

				// Here we may return valid XPathNodeIterator!
				return ni;
			}

			// Any other result type is noted as an error and treated as no value.
			this.Mapping.NoteError("Unexpected result type {0}: {1} in RuleSet {2}",
				t.Name, 
				rval.ToString(), 
				this.Name);

			return null;
		}

		/// <summary>
		/// Chooses among four cases: an empty or "." Target reuses currentElement, an unresolved
		/// target notes an error and returns null, the root item creates a new target document, and
		/// any other item appends new elements.
		/// </summary>
		private MapObjectElement GetTargetElement(MapObjectElement currentElement, 
			out bool objectCreated)
		{
			MapObjectElement rval= null;
			objectCreated= false;

			if(Target==null || Target==String.Empty || Target==".")
			{
				// Propagate currentElement
				rval= currentElement;
			}
			else if(TargetItem==null)
			{
				this.Mapping.NoteError("unable to locate TargetElement {0}", Target);
			}
			else if(TargetItem==this.Mapping.TargetObjectMeta.Root)
			{
				// this is our target
				rval= this.Mapping.CreateNewTargetDocument();
				objectCreated= true;
			}
			else
			{
				// Create new Element
				foreach(MetaItem mi in _targetItemExpression.PathItems)
				{
					// Relies on _targetItemExpression having been filled by the TargetItem check
					// above. Intermediate elements are appended in path order before the target
					// element.
					this.Mapping.TargetDoc.AppendElement(new MapObjectElement(mi, null));
				}

				rval=  new MapObjectElement(TargetItem, null);
				this.Mapping.TargetDoc.AppendElement(rval);
				objectCreated= true;
			}

			return rval;
		}

		private MapObjectElement HandleValue(XPathNavigator nav, XPathNavigator currentNav, MapObjectElement e)
		{
			bool objectCreated;
			MapObjectElement returnElem;
			returnElem = GetTargetElement(e, out objectCreated);

			XPathNavigator useNav = currentNav;
			// For scalar results there is no current node, so the children run against the
			// original navigator.
			if(useNav==null)
				useNav= nav;

			// Exec rules
			foreach(IRuleExec ire in Rules)
			{
				// A failing child is noted, together with its inner exception message, and the
				// remaining children still run.
				try
				{
					ire.Execute(useNav, returnElem);
				}
				catch(Exception ex)
				{
					this.Mapping.NoteError("Problem in ExecuteRule({0}): {1}", ire.Name, ex.Message);
					if(ex.InnerException!=null)
						this.Mapping.NoteError("... " + ex.InnerException.Message, new object[0]);
				}
			}

			// Things to do after we've evaluated RuleSet
			if(objectCreated && this._validateCreatedObjects)
			{
				// Only elements created in this call are validated, and only when
				// _validateCreatedObjects is set.
				if(!ValidateObject(returnElem))
				{
					this.Mapping.NoteError("Cretaed Object {0} is invalid in Rule {1}", returnElem.Name, Name);
				}
			}
			return returnElem;
		}

		public void Execute(XPathNavigator nav, MapObjectElement e)
		{
			if(_isDisabled)
				return;

			XPathExpression expr = GetExpression(nav);
			object val= Evaluate(nav, expr);
			if(val == null)
			{
				if(ValueRequired)
				{
					this.Mapping.NoteError("Selection is empty in required MappingRuleSet {0}", Name);
				}

				return;
			}

			XPathNodeIterator ni= val as XPathNodeIterator;
			if(ni != null)
			{
				ProgressCur= 0;
				bool stay_on_current_node= false;
				// A Selection such as "@id" selects attributes, so the children run against the
				// context navigator instead of each attribute node.
				if(this.Selection.StartsWith("@"))
					stay_on_current_node= true;

				ProgressMax= ni.Count;
				Mapping.Progress(this, ProgressInfo.Start);
				// Uses do/while because Evaluate has already moved the iterator to its first node.
				do
				{
					XPathNavigator currentNav= ni.Current;
					if(stay_on_current_node)
						currentNav= nav;

					HandleValue(nav, currentNav, e);
					ProgressCur++;
					Mapping.Progress(this, ProgressInfo.Step);
				}
				while(ni.MoveNext());
				
				Mapping.Progress(this, ProgressInfo.End);

				return;
			}

			// Numbers, true and non-empty strings run the children once against nav.
			HandleValue(nav, null, e);
		}
		#endregion Execute XPath Rules

		private bool ValidateObject(MapObjectElement e)
		{
			bool valid= true;

			// Checks only the direct SubItems of the element's MetaItem.
			foreach(MetaItem mi in e.MetaItem.SubItems)
			{
				if(mi.RequiredAttribute != null)
				{
					if(mi.RequiredAttribute.Required)
					{
						if(mi.GetInstanceValue(e.Instance) == null)
						{
							this.Mapping.NoteError("Required Instance Value {0} missing", mi.Name);
							valid=false;
						}
					}
				}
			}

			return valid;
		}
	}

	/// <summary>
	/// Parses a target path and resolves it against MetaItems. It exposes the resolved TargetItem
	/// and the intermediate PathItems.
	/// </summary>
	internal class MapTargetExpression
	{
		private StringCollection _Elements;
		private bool _IsRelative;
		public MetaItem[] PathItems;
		public MetaItem TargetItem;

		public MapTargetExpression()
		{
		}

		public MapTargetExpression(MetaItem parentItem, string target)
		{
			this.Parse(target);
			this.CalcTarget(parentItem);
		}

		public void Parse(string target)
		{
			_Elements= new StringCollection();
			// An empty target is relative with no elements, so CalcTarget resolves it to the
			// parent item itself.
			if(target==null || target.Length==0)
			{
				_IsRelative= true;
				return;
			}

			_Elements.AddRange(target.Split('/'));

			// parse target
			if(target.StartsWith("/"))
			{
				// "/Root/A" splits into ["", "Root", "A"]. The leading empty part is dropped,
				// leaving ["Root", "A"].
				_Elements.RemoveAt(0);
				_IsRelative= false;		// absolute requested
			}
			else
			{
				_IsRelative= true;	// relative requested
			}
		}

		public StringCollection Elements
		{
			get { return _Elements; }
		}

		public bool IsRelative
		{
			get { return _IsRelative; }
		}

		public bool IsAbsolute
		{
			get { return !_IsRelative; }
		}

		// Rewrite TargetItem according to Target attribute
		public MetaItem CalcTarget(MetaItem parentItem)
		{
			ArrayList pathItems= new ArrayList();

			//Rewrite TargetItem according to Target attribute
			MetaItem tgtItem= null;
			if(IsAbsolute)
			{
				// Start with Root
				tgtItem= parentItem.MOMeta.Root;
			}
			else
			{
				// Start with ParentItem
				tgtItem= parentItem;
			}

			if(Elements.Count>0)
			{
				int iStart= 0;
				if(IsAbsolute)
				{
					// In an absolute path the first part must name the root item. Otherwise the
					// result is null, TargetItem stays null and PathItems is empty.
					if(Elements[0]==null || Elements[0].Trim()!=tgtItem.Name)
						return null;
					iStart= 1;
				}

				for(int i = iStart; i<Elements.Count && tgtItem != null; i++)
				{
					string elem = Elements[i];
					if(elem != null)	// Do not interpret empty elements
						if(elem != String.Empty)
						{
							elem= elem.Trim();
							// Interpret meaning of elements
							if(elem.Length>=1)
							{
								if(elem[0]=='@')
								{
									// A part starting with '@' is used only as the last part, with
									// the '@' stripped.
									if(i != Elements.Count-1)
										continue;	// ignore non last Elements beginning with a '@'
									elem= elem.Substring(1);
								}
								else
									if(elem=="..")
								{
									// Parent Element
									tgtItem= tgtItem.Parent;
									continue;	// Don't add ".." pathelements
								}
								else if(elem==".")
								{
									continue;
								}
								// A name that is not found yields null, which ends the loop and
								// the resolution.
								tgtItem= tgtItem.Items.Find(elem);
								if(tgtItem!=null)
								{
									pathItems.Add(tgtItem);
								}
							}
						}
				}
			}

			if(tgtItem!=null)
			{
				// Drops the target itself so that only intermediate items remain. For example,
				// relative "A/B/C" collects [A,B,C] and ends with PathItems [A,B] and TargetItem
				// C.
				if(pathItems.Count>0)
					if(pathItems[pathItems.Count-1]==tgtItem)
						pathItems.RemoveAt(pathItems.Count-1);

				PathItems= pathItems.ToArray(typeof(MetaItem)) as MetaItem[];
				TargetItem= tgtItem;
			}

			// Makes PathItems an empty array rather than null even when resolution fails.
			if(PathItems==null)
				PathItems= new MetaItem[0];

			return tgtItem;
		}

		public static MetaItem CalcTarget(MetaItem parent_target, string pth)
		{
			// Returns only the resolved item, or null when the path cannot be resolved.
			MapTargetExpression mte = new MapTargetExpression(parent_target, pth);
			return mte.TargetItem;
		}

		public static MapTargetExpression GetTargetExpression(MetaItem parent_target, string pth)
		{
			return new MapTargetExpression(parent_target, pth);
		}

	}
}
