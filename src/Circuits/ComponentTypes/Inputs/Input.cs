/*
 * Base for source components: input counts are sealed at zero so no subclass can accept inputs,
 * and DescribeInput answers from this base type's own localisation file.
 */
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;

namespace SeltaVel.Common.Circuits.ComponentTypes.Inputs
{
	public abstract class Input : Component
    {
		public static ILocFile _locFile = Loc.GetFile("Breadboards_Components_Inputs_Input");
		
		public sealed override int MaxInputs
		{
			get
			{
				return 0;
			}
		}

		public sealed override int MinInputs
		{
			get
			{
				return 0;
			}
		}
		
		public override string DescribeInput(int i)
		{
			return _locFile.Get("Return_HasNoInputs", "Has no inputs", true);
		}
	}
}
