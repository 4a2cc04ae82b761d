/*
 * Turns query objects into SQL SELECT text by walking criterion trees as a visitor: each element's
 * AcceptBuilder calls back the matching abstract Visit method, and subclasses append SQL fragments
 * to Builder. BuildSelect runs the steps in a fixed order: BuildSelectPre writes the column list
 * and FROM, Build writes the filter into its own buffer, and BuildSelectPost adds paging and
 * ordering. Build keeps a stack of buffers so that nested builds, such as a subquery's criterion,
 * get their own text. It also stores the host variable container that visitors read through
 * HostVariableContainer.
 */
namespace Quavito.Eva.Core.Persistence.Criterions
{
	using System.Collections;
	using System.Text;
	using System.Globalization;

	using Quavito.Eva.Core.Persistence.DbAdapter;
	using Quavito.Services.Exceptions;

	public abstract class CriterionBuilder
	{
		private DbAdapter.IHostVariableContainer hostVariableContainer_;

		/// <summary>
		/// Visitors set this when they write a condition that can match no row. Build does not
		/// clear it, so the flag carries over between builds on one instance.
		/// </summary>
		private bool _resultIsEmpty = false;

		public abstract void VisitCriterion(Criterion criterion);

		public abstract void VisitOperator(CriterionOperator op);

		public abstract void VisitIsLikeCriterion(IsLikeCriterion isLikeCriterion);

		public abstract void VisitSubQuery(SubQuery subQuery);

		/// <remarks>A build SELECT Statement  with a query</remarks>
		public virtual void BuildSelectPre(BaseQuery baseQuery, StringBuilder selectBuilder)
		{
			Column[] columns = baseQuery.SelectColumns();

			// BUILD COLUMNS OF SELECT STATEMENT
			selectBuilder.Append("SELECT ");

			// A PageSize above zero limits the row count with TOP n, while zero or less returns
			// all rows.
			if (baseQuery.PageSize > 0)
			{
				selectBuilder.Append("TOP ");
				selectBuilder.Append(baseQuery.PageSize.ToString(CultureInfo.CurrentCulture));
				selectBuilder.Append(" ");
			}

			// Count selects count(*) instead of columns, and any other function type writes no
			// column list.
			switch (baseQuery.QueryFunctionType)
			{
				case QueryFunctionType.Query :
					for (int i = 0; i < columns.Length; i++)
					{
						if (i > 0)
						{
							selectBuilder.Append(", ");
						}
						selectBuilder.Append(columns[i].Name);
					}
					break;
				
				case QueryFunctionType.Count :
					selectBuilder.Append("count(*)");
					break;
			}


			// BUILD FROM OF SELECT STATEMENT
			selectBuilder.Append(" FROM ");
			selectBuilder.Append(baseQuery.Table.Name);
			selectBuilder.Append(" ");
		}


		public virtual void BuildSelectPost(BaseQuery baseQuery, StringBuilder selectBuilder, StringBuilder criterionBuilder, bool generateOrderBy)
		{
			StringBuilder additionalBuilder = new StringBuilder();
			StringBuilder paginationBuilder = new StringBuilder();
			// Paging needs a stable order, so ORDER BY is built whenever PageSize is set, even
			// when the caller asked for none.
			bool checkOrderBy = generateOrderBy;
			if (!checkOrderBy && baseQuery.PageSize > 0)
			{
				checkOrderBy = true;
			}
			if (checkOrderBy)
			{
				// BUILD ORDER BY AND ADDITIONAL CRITERION OF SELECT STATEMENT
				switch (baseQuery.QueryFunctionType)
				{
					case QueryFunctionType.Query :
						BuildSelectOrderBy(baseQuery, additionalBuilder);
						break;
				}
			}
			// A paged query with no order fields gets an ascending sort on the OID field added.
			// The added entry stays on the query's OrderByFields after this call.
			if (additionalBuilder.Length == 0 && baseQuery.PageSize > 0
				&& baseQuery.QueryFunctionType == QueryFunctionType.Query && baseQuery is Query)
			{
				Query query = baseQuery as Query;
				query.OrderByFields.AddOrderBy(query.MetaClass.OidField.Name, SortType.Ascending);
				BuildSelectOrderBy(baseQuery, additionalBuilder);
			}

			bool criterionExists = false;
			// Pages after the first skip earlier rows by excluding the OIDs of the first
			// PageSize*(PageNumber-1) rows under the same filter and order. For example, PageSize
			// 10 and PageNumber 3 exclude the TOP 20 OIDs.
			if ((baseQuery.PageSize > 0) && (baseQuery.PageNumber > 1))
			{
				string oidColumn = baseQuery.MetaClass.OidField.Column.Name;

				// An empty criterion means no WHERE has been written yet, so the pagination clause
				// opens one; otherwise it is joined with AND.
				if (criterionBuilder.Length == 0)
				{
					paginationBuilder.Append(" WHERE ");
				}
				else
				{
					criterionExists = true;
					paginationBuilder.Append(" AND ");
				}
				paginationBuilder.Append(oidColumn);
				paginationBuilder.Append(" NOT IN (");
				paginationBuilder.Append("SELECT ");

				paginationBuilder.Append("TOP ");
				paginationBuilder.Append(baseQuery.PageSize * (baseQuery.PageNumber - 1));
				paginationBuilder.Append(" ");

				paginationBuilder.Append(oidColumn);
				paginationBuilder.Append(" FROM ");
				paginationBuilder.Append(baseQuery.Table.Name);
				paginationBuilder.Append(criterionBuilder);
				paginationBuilder.Append(additionalBuilder);
				paginationBuilder.Append(")");
			}

			// The criterion text starts with the 7-character " WHERE ", which is cut off here. The
			// rest is wrapped in parentheses so that an OR inside the filter cannot bind with the
			// appended AND NOT IN clause.
			if (criterionExists)
			{
				string criterion = criterionBuilder.ToString();
				selectBuilder.Append(" WHERE (");
				selectBuilder.Append(criterion.Substring(7));
				selectBuilder.Append(")");
			}
			else
			{
				selectBuilder.Append(criterionBuilder);
			}
			selectBuilder.Append(paginationBuilder);
			selectBuilder.Append(additionalBuilder);
		}


		/// <remarks>A build SELECT Statement  with a query</remarks>
		public virtual string BuildSelect(BaseQuery baseQuery, IHostVariableContainer hostVariableContainer)
		{
			StringBuilder selectBuilder = new StringBuilder();
			StringBuilder queryBuilder = new StringBuilder();
			
			BuildSelectPre(baseQuery, selectBuilder);
			if (baseQuery.Criterion != null)
			{
				queryBuilder.Append(Build(baseQuery.Criterion, hostVariableContainer));
			}
			BuildSelectPost(baseQuery, selectBuilder, queryBuilder, true);

			string result = selectBuilder.ToString();

			return result;
		}
		

		public string Build(QueryElement element)
		{
			return Build(element, null);
		}


		public string Build(QueryElement element, IHostVariableContainer hostVariableContainer)
		{
			// The container is replaced on every call, including nested ones, and stays set after
			// Build returns.
			hostVariableContainer_ = hostVariableContainer;
			// Each call gets a fresh buffer on top of the stack, and Builder always returns that
			// top buffer. A nested Build from inside a visitor therefore writes separately, and
			// the outer text resumes after the Pop.
			builderStack_.Push(new StringBuilder());
			
			// A null element yields an empty string without calling PreBuild or PostBuild.
			if (element != null)
			{
				PreBuild(element);
				element.AcceptBuilder(this);
				PostBuild(element);
			}

			return ((StringBuilder)builderStack_.Pop()).ToString();
		}


		private Stack builderStack_ = new Stack();


		public StringBuilder Builder
		{
			get
			{
				return (StringBuilder)builderStack_.Peek();
			}
		}


		public DbAdapter.IHostVariableContainer HostVariableContainer
		{
			get
			{
				return hostVariableContainer_;
			}
		}


		public virtual void PreBuild(QueryElement element)
		{
		}


		public virtual void PostBuild(QueryElement element)
		{
		}


		public bool ResultIsEmpty
		{
			get{ return _resultIsEmpty; }
			set{ _resultIsEmpty = value; }
		}


		#region private methods

		private static void BuildSelectOrderBy(BaseQuery baseQuery, StringBuilder builder)
		{
			Query query = baseQuery as Query;
			if ((query != null) && (query.OrderByFields.Fields.Length > 0))
			{
				builder.Append(" Order By ");
				// Set to true after the first field so the comma goes before each later field, as
				// in " Order By a Asc, b Desc".
				bool firstField = false;

				foreach (OrderField orderField in query.OrderByFields.Fields)
				{
					if (firstField)
					{
						builder.Append(", ");
					}
					builder.Append(orderField.Field.Column.Name);

					if (orderField.SortType == SortType.Descending)
					{
						builder.Append(" Desc");
					}
					else
					{
						builder.Append(" Asc");
					}
					firstField = true;
				}
			}
		}
		#endregion
	}
}
