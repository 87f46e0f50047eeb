/*
 * Adds a profiling entry named Run under a Change Events grouping; ChangeEventsBase times its
 * listener updates with it.
 */
using SeltaVel.Profiling;
using SeltaVel.Profiling.ProfileTypes;

namespace SeltaVel.Common.ChangeEvents;

public class ChangeEventsProfile : AbstractModule<ChangeEventsProfile>
{
    public IProfile Run { get; private set; }

    public override void OnAdd(IProfileCollection collection)
    {
        Grouping grouping = new(collection, "Change Events");
        Run = new BasicProfileInDefault(collection, grouping, "Run");
    }
}
