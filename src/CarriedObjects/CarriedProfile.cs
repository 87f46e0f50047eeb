/*
 * Registers one profile, named "Carried Objects", in a "Misc." grouping; CarriedObjects.RunUpdate
 * starts and finishes it around each update while profiling is active.
 */
using SeltaVel.Profiling;
using SeltaVel.Profiling.ProfileTypes;
using SeltaVel.Core.Logger;

namespace SeltaVel.Common.CarriedObjects
{
    public class CarriedProfile : AbstractModule<CarriedProfile>
    {
        public IProfile CarriedObjectsUpdate { get; private set; }

        public override void OnAdd(IProfileCollection collection)
        {
            Grouping group = new Grouping(collection, "Misc.");

            CarriedObjectsUpdate = new BasicProfileInDefault(collection, group, "Carried Objects");
        }
    }
}
