/*
 * Description-only attribute for properties: one LocalString built from the key and text,
 * converted with ToString whenever Description is read; it exposes no input texts.
 */
using System;
using SeltaVel.Localisation.Widgets;

namespace SeltaVel.Common.Circuits
{
    public class LocalPropertyScrapedAttribute : Attribute, IAttributeWithDescription
    {
        private readonly LocalString _description;

        public string Description => _description.ToString();

        public LocalPropertyScrapedAttribute(string tagAndKey, string description)
        {
            _description = new LocalString(tagAndKey, description);
        }
    }
}
