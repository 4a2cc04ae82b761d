/*
 * Keeps an ordered list of IRuleExec rules in which Add skips items already present, as judged by
 * Contains. The explicit IList.Add sends untyped callers through the same check, while Insert and
 * the indexer setter place items without it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ixneVio.ClassLib.Maps
{
    [Serializable]
    [ixneVio.BaseLib.LazySerialize]
    public class RuleCollection : System.Collections.CollectionBase, IList
    {
        public RuleCollection() : base()
        {
        }

        /// <summary>
        /// Adding one rule twice to an empty collection returns 0, then -1, and leaves one entry.
        /// </summary>
        public int Add(IRuleExec ire)
        {
            if (!InnerList.Contains(ire))
            {
                return InnerList.Add(ire);
            }
            else
            {
                return -1;
            }
        }

        public IRuleExec this[int index]
        {
            get { return ((IRuleExec)InnerList[index]); }
            set { InnerList[index] = value; }
        }

        public void Remove(IRuleExec ire)
        {
            InnerList.Remove(ire);
        }

        public void Insert(int pos, IRuleExec ire)
        {
            InnerList.Insert(pos, ire);
        }

        public int IndexOf(IRuleExec ire)
        {
            return InnerList.IndexOf(ire);
        }

        /// <summary>
        /// Values that are not IRuleExec become null through as.
        /// </summary>
        int IList.Add(object value)
        {
            return (this.Add(value as IRuleExec));
        }
    }
}
