/*
 * Class attribute that gives a circuit component a localised name and description, both looked up
 * from one key.
 */
using System;
using SeltaVel.Localisation.Widgets;

namespace SeltaVel.Common.Circuits
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class LocalBoardComponentScraped : Attribute
    {
        private readonly LocalString _name;
        private readonly LocalString _description;

        public virtual string Name => _name.ToString();

        public virtual string Description => _description.ToString();

        public LocalBoardComponentScraped(string tagAndKey, string name, string description)
        {
            _name = new LocalString(tagAndKey, name);
            // The description key adds "_tip", so the key "Adder" gives "Adder_tip".
            _description = new LocalString(tagAndKey + "_tip", description);
        }
    }
}
