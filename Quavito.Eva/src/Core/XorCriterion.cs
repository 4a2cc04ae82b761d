/*
 * Accepts a value when an odd number of child criteria accept it, by chaining results through
 * inequality. Every child is evaluated, and with no children the value is rejected.
 */
namespace Quavito.Eva.Core
{
  public class XorCriterion: CompositeCriterion
  {
    public XorCriterion(Application application): base(application)
    {
    }

    public override bool Accept(object value)
    {
      bool accept = false;
      for (int i = 0; i < this.Criterions.Count; i++)
      {
        IValueCriterion valueCriterion = this.Criterions[i];
        // The first result seeds the chain. For example, child results true, true, true give true,
        // then false, then true.
        if (i != 0)
        {
          accept = accept != valueCriterion.Accept(value);
        }
        else
        {
          accept = valueCriterion.Accept(value);
        }
      }
      return accept;
    }
  }
}
