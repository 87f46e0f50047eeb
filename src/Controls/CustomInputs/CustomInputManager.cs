using SeltaVel.Core.Serialisation;
using SeltaVel.Core.Widgets.Base;

namespace SeltaVel.Common.Controls.CustomInputs
{
    /// <summary>
    /// This class holds no state and does no work.
    /// </summary>
    public class CustomInputManager
    {
        public CustomInputManager()
        {
        }
    }
}
