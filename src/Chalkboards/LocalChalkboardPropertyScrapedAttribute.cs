using System;
using SeltaVel.Core.Help;
using SeltaVel.Localisation.Widgets;

namespace SeltaVel.Common.ChalkBoards
{
    /// <summary>
    /// Attribute for exposed properties to be taken as available to the chalkboard context.
    /// Sets the description of the property, as well as allowing for localisation, as
    ///  well as a decimal place argument as an optional argument.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class LocalChalkboardPropertyScrapedAttribute : Attribute
    {
        
        /// <summary>
        /// The description of the attribute as a local string.
        /// </summary>
        private readonly LocalString _description;
        
        /// <summary>
        /// The description of the attribute as a string.
        /// </summary>
        public string Description => _description.ToString();
        
        /// <summary>
        /// The number of decimal places to display this property to (not how many it
        /// is computed to).
        /// </summary>
        public int DecimalPlaces { get; } = 0;

        /// <summary>
        /// Constructor for the attribute - accepts a localisation tag and key (tag
        /// being the file name and key being the name), a description of the property,
        /// and an integer representing the number of decimal places to display the
        /// property to.
        /// </summary>
        /// <param name="tagAndKey">The tag (file name) and key (name) of the property.</param>
        /// <param name="description">The description of the property.</param>
        /// <param name="decimalPlaces">The number of decimal places to display the field to.</param>
        public LocalChalkboardPropertyScrapedAttribute(string tagAndKey, string description, int decimalPlaces = 1)
        {
            // The description key is the tag and key itself; the property takes no further
            // suffixes.
            _description = new LocalString(tagAndKey, description);
            // The display default is 1 decimal place when the argument is left out; computation
            // keeps full precision.
            DecimalPlaces = decimalPlaces;
        }
    }
}
