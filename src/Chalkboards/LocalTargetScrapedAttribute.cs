using System;
using SeltaVel.Localisation.Widgets;

namespace SeltaVel.Common.ChalkBoards
{    
    /// <summary>
    /// Attribute for exposed property targetters. Sets a name for the targetter
    /// (which will be displayed within drop-down boxes for user assignment of targetter)
    /// as well as an optional description of the targetter's function. A method should
    /// also be assigned to this attribute, which will be invoked with one argument,
    /// the evaluated result of the equation to which this variable is attached. The
    /// attribute also takes an index of the targetter, which should indicate its
    /// position in the drop down list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class LocalTargetScrapedAttribute : Attribute
    {
        /// <summary>
        /// The name of the property which may be altered by this method. This name must be
        /// unique per class.
        /// </summary>
        private readonly LocalString _name;
        
        /// <summary>
        /// The description of the property's use.
        /// </summary>
        private readonly LocalString _description;

        /// <summary>
        /// The index of the targetter, which determines its appearance in the drop-down
        /// list for user choice.
        /// </summary> 
        public uint Index { get; }

        /// <summary>
        /// The name of the property, without localisation.
        /// </summary> 
        public string Name => _name.ToString();
        
        /// <summary>
        /// The description, without localisation.
        /// </summary> 
        public string Description => _description.ToString();
        
        /// <summary>
        /// Constructor for the scraped attribute.
        /// </summary>
        public LocalTargetScrapedAttribute(uint index, string tagAndKey, string name, string description = "")
        {
            // Index decides the drop-down position and is the key in the target pack, so two
            // targets in one class with the same index overwrite each other.
            Index = index;
            _name = new LocalString(tagAndKey, name);
            // The description uses the key with "_tip" appended, separate from the name key.
            _description = new LocalString(tagAndKey + "_tip", description);
        }
    }
}
