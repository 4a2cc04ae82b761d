/*
 * Orders IData objects by a list of meta fields, each with its own sort direction. The
 * constructors resolve field names on the meta class and pair each field with a direction, and
 * Insert can splice in another key later. Compare walks the keys in order and returns the first
 * non-zero field comparison, negated when that key is Descend.
 */
using Quavito.Eva.Core.Persistence;
using System;
using System.Collections;

namespace Quavito.Eva.Core.Persistence {
  public class ObjectComparer : IComparer {
    #region Class Privates

    MetaField[]    sortByFields_;
    MetaClass      metaClass_;
    ArrayList      sequenceOrderList_ = new ArrayList();

    #endregion

    #region Constructors

    public ObjectComparer(string[] sortByFieldNames, 
                          SequenceOrder[] sequenceOrder, 
                          MetaClass metaClass) {
      init(sortByFieldNames, sequenceOrder, metaClass);
    }

    public ObjectComparer(string[] sortByFieldNames, MetaClass metaClass) {
      // Passes a one-element array holding the enum's default value, which init then repeats for
      // every field.
      init(sortByFieldNames, new SequenceOrder[1], metaClass);
    }

    private void init(string[] sortByFieldNames, 
                      SequenceOrder[] sequenceOrder, MetaClass metaClass) {
      metaClass_ = metaClass;
      sortByFields_ = new MetaField[sortByFieldNames.Length];
      for (int i = 0; i < sortByFieldNames.Length; i++) {
        sortByFields_[i] = metaClass_.Fields[sortByFieldNames[i]];

        // A direction array shorter than the name list has its last entry reused: names {A, B, C}
        // with {Descend} give Descend for all three.
        if (sequenceOrder.Length <= i) {
          sequenceOrderList_.Add(sequenceOrder[sequenceOrder.Length-1]);
        }
        else {
          sequenceOrderList_.Add(sequenceOrder[i]);
        }
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// The field array and the direction list both shift at index, which must lie between 0 and the
    /// current key count.
    /// </summary>
    public void Insert(int index, string fieldName, SequenceOrder sequenceOrder) {
      MetaField[] newSortByFields = new MetaField[sortByFields_.Length + 1];
      Array.Copy(sortByFields_, 0, newSortByFields, 0, index);
      newSortByFields[index] = metaClass_.Fields[fieldName];
      Array.Copy(sortByFields_, index, newSortByFields, index + 1, sortByFields_.Length - index);
      sortByFields_ = newSortByFields;
      sequenceOrderList_.Insert(index, sequenceOrder);
    }
    #endregion

    #region IComparer Implementation

    public int Compare(object x, object y) {
      IData xData = x as IData;
      IData yData = y as IData;

      for (int i=0; i<sortByFields_.Length; i++) {
        // Later keys are consulted only to break ties on earlier ones; if every key ties, the
        // objects compare equal.
        int result = sortByFields_[i].Compare(xData, yData);
        if (result != 0) {
          if ((SequenceOrder) sequenceOrderList_[i] == SequenceOrder.Descend) {
            result = result * -1;
          }

          return result;
        }
      }
      return 0;
    }

    #endregion
  }

}
