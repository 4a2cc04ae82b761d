/*
 * Accepts a value when at least one child criterion accepts it, and rejects it when there are no
 * children. Because || short-circuits, children after the first acceptance are not evaluated.
 */
namespace Quavito.Eva.Core
{
  public class OrCriterion: CompositeCriterion
  {
    public OrCriterion(Application application): base(application)
    {
    }

    public override bool Accept(object value)
    {
      bool accept = false;
      for (int i = 0; i < this.Criterions.Count; i++)
      {
        IValueCriterion valueCriterion = this.Criterions[i];
        accept = accept || valueCriterion.Accept(value);
      }
      return accept;
    }
  }
}
