/*
 * Represents a logical node (And, Or, Not or Brace) over one or two child query elements and
 * forwards each operation down the tree. SQL generation goes through AcceptBuilder to the
 * builder's VisitOperator. CompareData evaluates the same logic against an in-memory data object
 * by casting the children to ICompareInMemory. Value handling walks the left side and then the
 * right, so GetValues and the list form of SetValues see values in the same order. Not and Brace
 * use only the left side, and the right side is null for them.
 */
namespace Quavito.Eva.Core.Persistence.Criterions
{
	using System.Collections;
	
	public class CriterionOperator : QueryElement
	{
		public static CriterionOperator And(QueryElement criterion1, QueryElement criterion2)
		{
			return new CriterionOperator(criterion1, criterion2, OperatorType.And);
		}


		public static CriterionOperator Or(QueryElement criterion1, QueryElement criterion2)
		{
			return new CriterionOperator(criterion1, criterion2, OperatorType.Or);
		}


		/// <summary>
		/// Builds a Not node over the single operand, leaving the right side null.
		/// </summary>
		public static CriterionOperator Or(QueryElement criterion1)
		{
			return new CriterionOperator(criterion1, null, OperatorType.Not);
		}


		/// <summary>
		/// Brace marks explicit grouping, and the SQL builder writes its operand in parentheses.
		/// </summary>
		public static CriterionOperator Brace(QueryElement criterion1)
		{
			return new CriterionOperator(criterion1, null, OperatorType.Brace);
		}


		internal CriterionOperator(QueryElement criterion1, QueryElement criterion2, OperatorType linkOperator)
		{
			_linkOperator = linkOperator;
			_criterion1 = criterion1;
			_criterion2 = criterion2;
		}


		public override void Prepare(QueryStateType searchType)
		{
			if (_criterion1 != null)
			{
				_criterion1.Prepare(searchType);	
			}
			if (_criterion2 != null)
			{
				_criterion2.Prepare(searchType);
			}
		}


		/// <summary>
		/// Children are cloned deeply, and a null side stays null in the copy.
		/// </summary>
		internal override QueryElement Clone()
		{
			CriterionOperator criterionOperator;
			if (_criterion1 == null)
			{
				criterionOperator = new CriterionOperator(null, _criterion2.Clone(), _linkOperator);
			}
			else if (_criterion2 == null)
			{
				criterionOperator = new CriterionOperator(_criterion1.Clone(), null, _linkOperator);
			}
			else
			{
				criterionOperator = new CriterionOperator(_criterion1.Clone(), _criterion2.Clone(), _linkOperator);
			}

			return criterionOperator;
		}


		/// <summary>
		/// Only a chain of And nodes can narrow to a single OID criterion. Each side is asked in
		/// turn while the flag stays true, and the right side is skipped once the left clears it.
		/// Any other operator clears the flag.
		/// </summary>
		internal override void GetSimpleOidCriterion(ref Criterion criterion, ref bool uniqueOidSearchNotPossible)
		{
			if (uniqueOidSearchNotPossible == true)
			{
				switch (_linkOperator)
				{
					case OperatorType.And:
						_criterion1.GetSimpleOidCriterion(ref criterion, ref uniqueOidSearchNotPossible);
						if (uniqueOidSearchNotPossible == true)
						{
							_criterion2.GetSimpleOidCriterion(ref criterion, ref uniqueOidSearchNotPossible);
						}
						break;
					default:
						uniqueOidSearchNotPossible = false;
						break;
				}
			}
		}


		/// <summary>
		/// Returns true only when the other element is a CriterionOperator with the same operator
		/// type, its left sides are both non-null and value-equal, and its right sides are too. A
		/// missing side on either node gives false.
		/// </summary>
		internal override bool IsValueEqual(QueryElement queryElement)
		{
			if ((queryElement is CriterionOperator) && (_linkOperator == ((CriterionOperator)queryElement)._linkOperator))
			{
				bool isEqual1 = false;
				bool isEqual2 = true;

				if ((_criterion1 == null) && (((CriterionOperator)queryElement)._criterion1 != null))
				{
					isEqual1 = false;
				}

				if (_criterion1 != null)
				{
					if (((CriterionOperator)queryElement)._criterion1 != null)
					{
						isEqual1 = _criterion1.IsValueEqual(((CriterionOperator)queryElement)._criterion1);
					}
					else
					{
						isEqual1 = false;
					}
				}

				if (_criterion2 == null)
				{
					isEqual2 = false;
				}

				if (_criterion2 != null)
				{
					if (((CriterionOperator)queryElement)._criterion2 != null)
					{
						isEqual2 = _criterion2.IsValueEqual(((CriterionOperator)queryElement)._criterion2);
					}
					else
					{
						isEqual2 = false;
					}
				}

				if (isEqual1 == true)
				{
					return isEqual2;
				}
			}

			return false;
		}


		/// <summary>
		/// The searched class is taken from the left operand only.
		/// </summary>
		public override object SearchIn
		{
			get
			{
				return ((ICompareInMemory)_criterion1).SearchIn;
			}
		}


		public override void TraceInfo(System.Text.StringBuilder builder)
		{
			switch (_linkOperator)
			{
				case OperatorType.Not :
					builder.Append("NOT ");
					_criterion1.TraceInfo(builder);
					break;
				case OperatorType.Or :
					_criterion1.TraceInfo(builder);
					builder.Append(" OR ");
					_criterion2.TraceInfo(builder);
					break;
				case OperatorType.And :
					_criterion1.TraceInfo(builder);
					builder.Append(" And ");
					_criterion2.TraceInfo(builder);
					break;
				case OperatorType.Brace :
					builder.Append(" ( ");
					_criterion1.TraceInfo(builder);
					builder.Append(" ) ");
					break;
			}
		}


		/// <summary>
		/// And evaluates the right side only when the left matches, and Or stops at the first
		/// match. An operator type not listed yields false.
		/// </summary>
		public override bool CompareData(IData data)
		{
			bool status = false;
			switch (_linkOperator)
			{
				case OperatorType.Not :
					status = !((ICompareInMemory)_criterion1).CompareData(data);
					break;
				case OperatorType.Or :
					status = (((ICompareInMemory)_criterion1).CompareData(data) || ((ICompareInMemory)_criterion2).CompareData(data));
					break;
				case OperatorType.And :
					status = (((ICompareInMemory)_criterion1).CompareData(data));
					if (status == true)
					{
						status = ((ICompareInMemory)_criterion2).CompareData(data);
					}
					break;
				case OperatorType.Brace :
					status = ((ICompareInMemory)_criterion1).CompareData(data);
					break;
			}
			return status;
		}


		public override void AddMappingEntry(Data data)
		{
			// Null sides are skipped, and each present child receives the same data object.
			ICompareInMemory compareInMemory = _criterion1;
			if (compareInMemory != null)
			{
				compareInMemory.AddMappingEntry(data);
			}
			compareInMemory = _criterion2;
			if (compareInMemory != null)
			{
				compareInMemory.AddMappingEntry(data);
			}
		}


		public override void SetValues(IRow row)
		{
			if (_criterion1 != null)
			{
				_criterion1.SetValues(row);
			}
			if (_criterion2 != null)
			{
				_criterion2.SetValues(row);
			}
		}


		public override void GetValues(System.Collections.ArrayList addedValues)
		{
			if (_criterion1 != null)
			{
				_criterion1.GetValues(addedValues);
			}
			if (_criterion2 != null)
			{
				_criterion2.GetValues(addedValues);
			}
		}


		/// <summary>
		/// Each side reads its own values from the list and returns the next free index, where the
		/// right side then starts. For example, two single-value children starting at 0 read items
		/// 0 and 1 and return 2.
		/// </summary>
		public override int SetValues(System.Collections.ArrayList valueList, int startIndex)
		{
			int index = _criterion1.SetValues(valueList, startIndex);
			if (_criterion2 != null)
			{
				index = _criterion2.SetValues(valueList, index);
			}

			return index;
		}


		/// <summary>
		/// In-memory search requires the left side to support it, and the right side must either be
		/// absent or support it too.
		/// </summary>
		public override bool SearchInMemoryPossible
		{
			get
			{
				if (_criterion1.SearchInMemoryPossible == true)
				{
					if (_criterion2 == null)
					{
						return true;
					}
					else if (_criterion2.SearchInMemoryPossible == true)
					{
						return true;
					}
				}
				return false;
			}
		}


		public override void AcceptBuilder(CriterionBuilder builder)
		{
			builder.VisitOperator(this);
		}


		
		public OperatorType OperatorType
		{
			get
			{
				return _linkOperator;
			}
		}

		public QueryElement LeftSide
		{
			get
			{
				return _criterion1;
			}
		}

		public QueryElement RightSide
		{
			get
			{
				return _criterion2;
			}
		}

		private OperatorType  _linkOperator;
		private QueryElement _criterion1;
		private QueryElement _criterion2;
	}
}
