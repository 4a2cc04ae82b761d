/*
 * Keeps a many-to-many relation and its mapping table in step: each insert or removal first
 * changes the in-memory relation, then writes or deletes the matching row only if that change
 * happened.
 */
using Quavito.Eva;

namespace Quavito.Eva.Core.Persistence
{
	public class	MappingRelation	:	InstanceRelation
	{
		#region Constructeurs

		public MappingRelation(MetaRelation metaRelation, 
			Query query, Data source)
			:base(metaRelation,query, source)
		{
		}

		#endregion

		#region InstanceRelation Members

		protected override internal bool RemoveData(Data data)
		{
			bool	removed = base.RemoveData(data);

			if(removed)
			{				

				Data	first = null, second = null;

				// The pair is ordered by which side of the relationship this relation is, so
				// Source goes first only when IsFirstMember.
				if(this.MetaRelation.IsFirstMember)
				{
					first  = this.Source;
					second = data;
				}
				else
				{
					first  = data;
					second = this.Source;
				}
		
				MappingTable	mappingTable = 
					this.MetaRelation.Relationship.MappingTable;


				mappingTable.DeleteDataInDB(first, second);				
				
			}
			
			return removed;
		}


		public override void Insert(object instance)
		{
			Data	data = this.MetaClass.GetData(instance);

			bool	inserted = base.InsertData(data);

			if(inserted)
			{
				Data	first = null, second = null;

				if(this.MetaRelation.IsFirstMember)
				{
					first  = this.Source;
					second = data;
				}
				else
				{
					first  = data;
					second = this.Source;
				}

				MappingTable	mappingTable = 
					this.MetaRelation.Relationship.MappingTable;

				// Skipped when the base insert added nothing, so no row is written for that data.
				mappingTable.insert(first, second);				
			}
		}
	


		#endregion
	}
}
