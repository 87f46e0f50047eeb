/*
 * Method attribute that turns one key into a description and one text per input, each wrapped in a
 * LocalString; Description and GetInputString convert them with ToString on every read.
 */
using System.Collections.Generic;
using SeltaVel.Localisation.Widgets;

namespace SeltaVel.Common.Circuits
{
    public class LocalMethodScrapedAttribute : MethodAttribute
    {
        private readonly LocalString _description;
        private readonly List<LocalString> _data = new List<LocalString>();

        public override string Description => _description.ToString();

        public override string GetInputString(int ii)
        {
            // Uses the List indexer, so ii outside 0..GetInputCount()-1 throws
            // ArgumentOutOfRangeException.
            return _data[ii].ToString();
        }

        public override int GetInputCount()
        {
            return _data.Count;
        }

        public LocalMethodScrapedAttribute(string tagAndKey, string description, params string[] inputDescriptions)
        {
            _description = new LocalString(tagAndKey, description);

            for (var a = 0;
                a < inputDescriptions.Length;
                a++)
            {
                // Input keys append _input and the zero-based index: key Foo with inputs "x", "y"
                // gives Foo_input0 and Foo_input1.
                _data.Add(new LocalString(tagAndKey + "_input" + a, inputDescriptions[a]));
            }
        }
    }
}
