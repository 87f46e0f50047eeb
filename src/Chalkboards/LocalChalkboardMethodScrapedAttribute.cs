using System;
using System.Collections.Generic;
using SeltaVel.Core.Help;
using SeltaVel.Localisation.Widgets;

namespace SeltaVel.Common.ChalkBoards
{
    /// <summary>
    /// Attribute for exposed method to be taken as available to the chalkboard context.
    /// Also sets the description of the method, and its inputs (as an optional parameter),
    /// as well as allowing for localisation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class LocalChalkboardMethodScrapedAttribute : Attribute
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
        /// Gets the localised input string at a given index.
        /// </summary>
        /// <param name="ii">The index of the input to get the localised string for.</param>
        /// <returns>The localised string.</returns>
        public string GetInputString(int ii) => _data[ii].ToString();

        /// <summary>
        /// Gets the number of inputs this method takes.
        /// </summary>
        /// <returns>The number of inputs this method takes as an integer.</returns>
        public int GetLength() => _data.Count;

        /// <summary>
        /// The descriptions of each input to this method.
        /// </summary>
        private readonly List<LocalString> _data = new List<LocalString>();

        /// <summary>
        /// Constructor for the attribute - accepts a localisation tag and key (tag being
        /// the file name and key being the name), a description of the method, and an
        /// optional list of descriptions of each input it takes (as plain strings - these
        /// do not need to be localised strings as it has no standard format, and requires
        /// an index locale).
        /// </summary>
        /// <param name="tagAndKey">The tag (file name) and key (name) of the method.</param>
        /// <param name="description">The description of the method.</param>
        /// <param name="inputDescriptions">Descriptions of the inputss this method takes.</param>
        public LocalChalkboardMethodScrapedAttribute(string tagAndKey, string description, params string[] inputDescriptions)
        {
            // Each input gets a key made from the method key plus "_input" and its index, so
            // reordering descriptions changes which localised text each input uses.
            _description = new LocalString(tagAndKey, description);
            // With no input descriptions the count is 0, which only matches methods taking no
            // parameters.
            for (var ii = 0; ii < inputDescriptions.Length; ii++) 
                _data.Add(new LocalString(tagAndKey + "_input" + ii, inputDescriptions[ii]));
        }
    }
}
