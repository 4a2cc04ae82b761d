/*
 * Writes T-SQL WHERE text from criterion trees. PreBuild opens every build with " WHERE ", and the
 * Visit methods append comparisons, LIKE clauses, logical operators and IN subqueries to the
 * current Builder buffer. Values become host variables when a container was passed to Build;
 * otherwise they are written as literals, with string quotes escaped. Subqueries reuse the base
 * class's nested Build and BuildSelectPost, so their filter and paging follow the same rules as a
 * top-level SELECT.
 */
using System.Data;
using System.Globalization;
using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence.Criterions
{
	[System.Serializable]
	public class SqlCriterionBuilder : CriterionBuilder
	{
		public SqlCriterionBuilder()
		{
		}


		public override void VisitCriterion(Criterion criterion)
		{
			bool closeBraceAfterValue;

			switch (criterion.CriterionType)
			{
				// An IN over an empty list is written as the always-false 0=1, and ResultIsEmpty
				// is set.
				case CriterionType.EmptyIsIn:
					ResultIsEmpty = true;
					Builder.Append("0=1");
					break;
				case CriterionType.IsIn :
					GenerateCriterionOp(criterion.ColumnName, criterion, out closeBraceAfterValue);
					bool firstLoop;

					firstLoop = true;
					// Each list item is stored in criterion.Value and written through
					// GenerateCriterionValue, so after the loop Value holds the last item. For
					// example, values 1 and 2 give "col in (1, 2 ) ".
					foreach(object value in criterion.IsInValues)
					{
						criterion.Value = value;

						if (!firstLoop)
						{
							Builder.Append(", ");
						}
						
						GenerateCriterionValue(criterion);
						firstLoop = false;
					}
					Builder.Append(" ) ");
					
					if (closeBraceAfterValue)
					{
						Builder.Append(" ) ");
					}
					break;
				default:
					// For NotEqual the op step opens a parenthesis that is closed here after the
					// value, as in "(col is null or col != 5)" for a non-mandatory field.
					GenerateCriterionOp(criterion.ColumnName, criterion, out closeBraceAfterValue);
					GenerateCriterionValue(criterion);

					if (closeBraceAfterValue)
					{
						Builder.Append(")");
					}
					
					break;
			}
		}


		public override void VisitOperator(CriterionOperator op)
		{
			switch (op.OperatorType)
			{
				case OperatorType.Not :
					Builder.Append(" NOT ");
					// Not wraps both an Or and an And operand in parentheses, so the negation
					// covers the whole operand.
					AcceptGrouped(op.LeftSide, true);
					break;
				case OperatorType.Or :
					// Or operands get no extra parentheses here, since And and Not group an Or
					// operand themselves.
					op.LeftSide.AcceptBuilder(this);
					Builder.Append(" OR ");
					op.RightSide.AcceptBuilder(this);
					break;
				case OperatorType.And :
					// An Or operand of And is wrapped, so And(Or(a, b), c) gives "(a OR b) AND c".
					AcceptGrouped(op.LeftSide, false);
					Builder.Append(" AND ");
					AcceptGrouped(op.RightSide, false);
					break;
				case OperatorType.Brace :
					Builder.Append("(");
					op.LeftSide.AcceptBuilder(this);					
					Builder.Append(")");
					break;
				default :
					Builder.Append(" invalid operator ");
					break;
			}
		}


		/// <summary>
		/// Writes an operand in parentheses when it is an unbraced Or (or, with groupAnd, an And),
		/// so SQL precedence cannot regroup it against the tree.
		/// </summary>
		private void AcceptGrouped(QueryElement operand, bool groupAnd)
		{
			CriterionOperator inner = operand as CriterionOperator;
			bool group = inner != null && (inner.OperatorType == OperatorType.Or || (groupAnd && inner.OperatorType == OperatorType.And));
			if (group)
				Builder.Append("(");
			operand.AcceptBuilder(this);
			if (group)
				Builder.Append(")");
		}


		public override void VisitIsLikeCriterion(IsLikeCriterion isLikeCriterion)
		{
			if (isLikeCriterion.NotLike)
			{
				// NOT LIKE is written as "( col NOT LIKE p OR col is null)", so rows with a null
				// column also satisfy the condition.
				Builder.Append("( ");
			}
			if (isLikeCriterion.IsNumeric)
			{	
				// Numeric columns are converted to char so LIKE works on their text form.
				Builder.Append("CONVERT(char, ");
				Builder.Append(isLikeCriterion.Column.Name);
				Builder.Append(") ");	
			}
			else
			{
				Builder.Append(isLikeCriterion.Column.Name);
			}
			if (isLikeCriterion.NotLike)
			{
				Builder.Append(" NOT LIKE ");
			}
			else
			{	
				Builder.Append(" LIKE ");
			}

			if (HostVariableContainer != null)
			{
				// The pattern is bound as a string parameter, even for numeric columns.
				Builder.Append(HostVariableContainer.AddHostVariableValue(isLikeCriterion.Column, isLikeCriterion.Value, DbType.String));
			}
			else
			{
				Builder.Append("'");
				Builder.Append(EscapeLiteral(isLikeCriterion.Value));
				Builder.Append("'");
			}
			if (isLikeCriterion.NotLike)
			{	
				Builder.Append(" OR ");
				Builder.Append(isLikeCriterion.Column.Name);
				Builder.Append(" is null)");
			}
		}

		public override void VisitSubQuery(SubQuery subQuery)
		{
			// Holds the mapping table select text, and stays null when the subquery does not go
			// over a mapping table.
			string queryTable = null;

			if (subQuery.QueryOverMappingTable)
			{
				queryTable = subQuery.MappingTableSelect();
			}

			Builder.Append(subQuery.Column.Name);

			Query subSelectQuery = subQuery.Query;
			// This is null both when the subquery has no criterion and when its criterion is not a
			// plain Criterion, such as an operator node.
			Criterion criterion = subSelectQuery.Criterion as Criterion;

			if (subQuery.FKeySubquery && subQuery.QueryOverMappingTable)
			{
				bool closeBraceAfterValue;
				// Without a criterion, NotEqual picks IN and otherwise NOT IN, the reverse of the
				// choice made when a criterion exists. The foreign key branch below repeats the
				// same choice.
				if (ReferenceEquals(criterion, null))
				{
					if(subQuery.NotEqual)
					{
						Builder.Append(" IN (");
					}
					else
					{
						Builder.Append(" NOT IN (");
					}
				}
				else
				{
					if (subQuery.NotEqual)
					{
						Builder.Append(" NOT IN (");
					}
					else
					{
						Builder.Append(" IN (");
					}

				}


				// No inner SELECT is written here. Either the mapping select is used as it is, or
				// its text takes the column's place in a comparison built from the criterion, and
				// the IN list is closed at once.
				if (object.ReferenceEquals(null, criterion))
				{
					Builder.Append(queryTable);
				}
				else
				{
					GenerateCriterionOp(queryTable, criterion, out closeBraceAfterValue);
					GenerateCriterionValue(criterion);
					if (closeBraceAfterValue)
						Builder.Append(")");
				}
				Builder.Append(")");
				return;
			}
			else if (subQuery.FKeySubquery)
			{
				if (ReferenceEquals(criterion, null))
				{
					if (subQuery.NotEqual)
					{
						Builder.Append(" IN (");
					}
					else
					{
						Builder.Append(" NOT IN (");
					}
				}
				else 
				{
					if (subQuery.NotEqual)
					{
						Builder.Append(" NOT IN (");
					}
					else
					{
						Builder.Append(" IN (");
					}
				}
			}
			else
			{
				Builder.Append(" IN (");
			}

			// A subquery that is not over a foreign key but uses a mapping table nests the inner
			// SELECT in a second IN after the mapping select, which needs an extra closing
			// parenthesis at the end. Without an inner criterion, the mapping select alone closes
			// the list.
			if (queryTable != null)
			{
				Builder.Append(queryTable);
				if (subSelectQuery.Criterion == null)
				{
					Builder.Append(")");
					return;
				}
				Builder.Append(" IN (");
			}
			

			// BUILD SELECT QUERY
			Column selectColumn = null;
			Builder.Append("SELECT ");

			if (subSelectQuery.PageSize > 0)
			{
				Builder.Append("TOP ");
				Builder.Append(subSelectQuery.PageSize.ToString(CultureInfo.CurrentCulture));
				Builder.Append(" ");
			}


			// After the loop this holds the last select column, which the foreign key filter below
			// uses.
			for (int i = 0; i < subSelectQuery.Columns().Length; i++)
			{
				if (i > 0)
				{
					Builder.Append(", ");
				}
				selectColumn = subSelectQuery.Columns()[i];
				Builder.Append(selectColumn.Name);
			}

			// BUILD FROM
			Builder.Append(" FROM ");
			Builder.Append(subSelectQuery.Table.Name);


			// BUILD WHERE
			System.Text.StringBuilder queryBuilder = new System.Text.StringBuilder();
			if (subSelectQuery.Criterion != null)
			{
				// This nested Build writes into its own buffer and starts with " WHERE ", as
				// BuildSelectPost expects.
				queryBuilder.Append(Build(subSelectQuery.Criterion,HostVariableContainer));
			}
			else if(selectColumn != null && ReferenceEquals(criterion, null) && subQuery.FKeySubquery)
			{
				// With no criterion on a foreign key subquery, rows whose last select column is
				// null are left out of the inner SELECT.
				queryBuilder.Append(" WHERE ");
				queryBuilder.Append(selectColumn.Name);
				queryBuilder.Append(" is not null");
			}


			// BUILD ORDER BY AND ADDITIONAL CRITERION
			BuildSelectPost(subSelectQuery, Builder, queryBuilder, false);


			// BuildSelectPost has already appended filter, paging and ordering straight into
			// Builder. Because generateOrderBy is false, it writes ordering only for a paged
			// subquery.
			Builder.Append(")");
			if (queryTable != null)
			{
				Builder.Append(")");
			}
		}


		public override void PreBuild(QueryElement element)
		{
			// Every build from this class starts with " WHERE ", including nested ones, and
			// BuildSelectPost cuts that prefix off by length when it wraps the criterion.
			Builder.Append(" WHERE ");
		}


		#region private methods

		/// <summary>
		/// closeBrace tells the caller to append ")" after the value, and only NotEqual sets it.
		/// </summary>
		private void GenerateCriterionOp(string columnName, Criterion criterion, out bool closeBrace)
		{   
			// Close brace for NotEqual
			if (CriterionType.NotEqual == criterion.CriterionType)
			{
				closeBrace = true;
				Builder.Append("(");
			}
			else
			{
				closeBrace = false;
			}


			Builder.Append(columnName);

			switch (criterion.CriterionType)
			{
				case CriterionType.Null :
					Builder.Append(" is null ");
					break;

				case CriterionType.NotNull :
					Builder.Append(" is not null ");
					break;

				case CriterionType.Invalid :
					Builder.Append(" operator not defined ");
					break;
				
				case CriterionType.Equal :
					Builder.Append(" = ");
					break;

				case CriterionType.NotEqual :
					// A non-mandatory field also accepts null, because SQL "!=" is never true for
					// a null column.
					if(!criterion.Field.Mandatory)
					{
						Builder.Append(" is null or ");
						Builder.Append(criterion.ColumnName);
					}
					Builder.Append(" != ");
					break;

				case CriterionType.Greater :
					Builder.Append(" > ");
					break;

				case CriterionType.GreaterOrEqual :
					Builder.Append(" >= ");
					break;

				case CriterionType.Less :
					Builder.Append(" < ");
					break;

				case CriterionType.LessOrEqual :
					Builder.Append(" <= ");
					break;


				case CriterionType.IsIn :
					Builder.Append(" in (");
					break;

				default :
					throw new Exception(Quavito.Services.Exceptions.ExceptionType.General, "Unknown Type in Criterion");
			}
		}

		
		private void GenerateCriterionValue(Criterion criterion)
		{
			// A field comparison writes the other column's name instead of a value.
			if (criterion.CompareWithField != null)
			{
				Builder.Append(criterion.CompareWithField.Column.Name);
				return;
			}

			Column column = criterion.Column;
			object criterionValue = criterion.Value;


			// A null value writes nothing, which leaves only the operator text.
			if (criterionValue != null)
			{
				if (HostVariableContainer != null)
				{
					// The container returns the placeholder name that is written in place of the
					// value.
					string variableName = HostVariableContainer.AddHostVariableValue(column, criterionValue);
					Builder.Append(variableName);
				}
				else
				{
					// Literal formatting follows the column's declared type, not the value's. The
					// integer, boolean and Guid casts need the value boxed as exactly that type,
					// or they throw InvalidCastException.
					switch (System.Type.GetTypeCode(column.Type))
					{
						case System.TypeCode.DateTime :
							// The value is parsed from its text form and written in the sortable
							// "s" pattern, yyyy-MM-ddTHH:mm:ss, which does not depend on culture.
							System.DateTime dateTime = System.DateTime.Parse(criterionValue.ToString(), CultureInfo.CurrentCulture);
							Builder.Append("'");
							Builder.Append(dateTime.ToString("s", CultureInfo.CurrentCulture));
							Builder.Append("'");
							break;

						case System.TypeCode.Decimal :
							// Invariant culture keeps a point as the decimal separator, so 1.5 is
							// written as "1.5" even under a culture that uses a comma.
							Builder.Append(System.Convert.ToDecimal(criterionValue, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture));
							break;

						case System.TypeCode.Int16 :
							Builder.Append(((short)criterionValue).ToString(CultureInfo.CurrentCulture));
							break;

						case System.TypeCode.Int32 :
							Builder.Append(((int)criterionValue).ToString(CultureInfo.CurrentCulture));
							break;

						case System.TypeCode.Int64 :
							Builder.Append(((long)criterionValue).ToString(CultureInfo.CurrentCulture));
							break;

						case System.TypeCode.String :
							Builder.Append("'");
							Builder.Append(EscapeLiteral((string)criterionValue));
							Builder.Append("'");
							break;

						case System.TypeCode.Boolean :
							if ((bool)criterionValue)
							{
								Builder.Append("1");
							}
							else
							{
								Builder.Append("0");
							}
							break;

						// Any other Object type code is taken to be a Guid and is written quoted.
						case System.TypeCode.Object :
							Builder.Append("'");
							Builder.Append(((System.Guid)criterionValue).ToString());
							Builder.Append("'");
							break;

						default :
							throw new Exception(Quavito.Services.Exceptions.ExceptionType.General, "Unknown Type in Criterion");
					}
				}
			}
		}


		/// <summary>
		/// Doubles single quotes for SQL string literals, so it's becomes 'it''s' once quoted; null
		/// stays null.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}

		#endregion
	}
}
