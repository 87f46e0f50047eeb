/*
 * Defines an empty class with no state or behaviour beyond a parameterless constructor.
 */
using SeltaVel.Core.Serialisation;

namespace SeltaVel.Common.Controls.CustomInputs
{
    public class CustomInputManager
    {
        public CustomInputManager()
        {
        }
    }
}
