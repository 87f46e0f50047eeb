/*
 * A responding module that adds a VarResponseType for each of the fourteen Var<float> scales in
 * IRespondingModule.
 */
namespace SeltaVel.Common.Controls
{
	public interface IAdvRespondingModule : IRespondingModule, IModule
	{
		VarResponseType YawResponseType { get; set; }


		VarResponseType RollResponseType { get; set; }


		VarResponseType PitchResponseType { get; set; }


		VarResponseType ForwardResponseType { get; set; }


		VarResponseType RightResponseType { get; set; }


		VarResponseType UpResponseType { get; set; }


		/// <summary>
		/// The main, secondary and tertiary response types line up with the three values of the
		/// Drive enum.
		/// </summary>
		VarResponseType MainResponseType { get; set; }


		VarResponseType SecondaryResponseType { get; set; }


		VarResponseType TertiaryResponseType { get; set; }


		VarResponseType AResponseType { get; set; }


		VarResponseType BResponseType { get; set; }


		VarResponseType CResponseType { get; set; }


		VarResponseType DResponseType { get; set; }


		VarResponseType EResponseType { get; set; }
	}
}
