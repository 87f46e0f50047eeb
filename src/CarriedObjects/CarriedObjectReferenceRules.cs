/*
 * Enumerates the rule sets a carried object reference can hold in its Ruleset property.
 */
namespace SeltaVel.Common.CarriedObjects
{
	public enum CarriedObjectReferenceRules
	{
		SelfManaged,
		DestroyWhenBlockRemovedDeactivateWhenBlockDead,
		DestroyWhenBlockRemoved,
		NotInCarrierChecking
	}
}
