/*
 * Commit validator that recomputes a schedule event's next time when the event itself or one of
 * its times is committed.
 */
using Quavito.Eva;
using Quavito.Eva.Core;

namespace ixneVio.Data
{
    public class ScheduleValidator : ClassValidator
    {
        public override void Validate(object instance)
        {
            ScheduleTime st_inst = instance as ScheduleTime;
            // A ScheduleTime with no event falls to the else branch, where the cast to
            // ScheduleEvent yields null and nothing is updated.
            if (st_inst != null && st_inst.ScheduleEvent != null)
            {
                st_inst.ScheduleEvent.UpdateNextTime();                
            }
            else
            {
                ScheduleEvent se_inst = instance as ScheduleEvent;
                if (se_inst != null)
                {
                    se_inst.UpdateNextTime();
                }
            }
        }

        public ScheduleValidator(CreationContext context)
            : base(context)
        {
        }
    }
}
