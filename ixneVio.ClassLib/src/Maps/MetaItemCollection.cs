/*
 * Holds MetaItem entries in CollectionBase's inner list and looks them up by name. Add and Remove
 * are internal, so only this assembly changes membership, while any caller can search, read, or
 * replace by index.
 */
using System.Collections;

namespace ixneVio.ClassLib.Maps
{
    public class MetaItemCollection : CollectionBase
    {
        internal void Add(MetaItem mi)
        {
            InnerList.Add(mi);
        }

        public MetaItem Find(string name)
        {
            foreach (MetaItem metaItem in this)
            {
                if (metaItem.Name == name)
                    return metaItem;
            }
            return null;
        }

        /// <summary>
        /// Matches Name case-insensitively, or EffectiveExternalName against the lowercased query
        /// without lowercasing the external name, so for "Price" either Name "PRICE" or external
        /// name "price" matches. name must not be null.
        /// </summary>
        public MetaItem FindLower(string name)
        {
            foreach (MetaItem metaItem in this)
            {
                if (metaItem.EffectiveExternalName == name.ToLower() || metaItem.Name.ToLower() == name.ToLower())
                    return metaItem;
            }
            return null;
        }

        public int IndexOf(MetaItem mi)
        {
            return InnerList.IndexOf(mi);
        }

        internal void Remove(MetaItem mi)
        {
            InnerList.Remove(mi);
        }

        public MetaItem this[int index]
        {
            get
            {
                return (MetaItem)InnerList[index];
            }
            set
            {
                InnerList[index] = value;
            }
        }
    }
}
