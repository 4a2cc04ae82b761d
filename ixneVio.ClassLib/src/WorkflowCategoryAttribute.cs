/*
 * Attaches a caller-chosen category name to a class; the attribute can only be applied to classes.
 */
using System;

namespace ixneVio.ClassLib
{
    [AttributeUsage(AttributeTargets.Class)]
    public class WorkflowCategoryAttribute : Attribute 
    {
        public string Name;
        public WorkflowCategoryAttribute(string name)
        {
            // The name is stored as given, with no check, so null or empty names are kept.
            this.Name = name;
        }
    }
}
