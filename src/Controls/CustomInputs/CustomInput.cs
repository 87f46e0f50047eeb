/*
 * Holds a single string tag that can be read and set.
 */
namespace SeltaVel.Common.Controls.CustomInputs
{
	public class CustomInput
	{
		public string Tag
		{
			get;
			set;
		}
	}
}
