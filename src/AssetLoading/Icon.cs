/*
 * Enumerates two icon identifiers that other code can select by name.
 */
namespace AssetLoading
{
    public enum Icon
    {
        LightningBoltPower,
        Engine
    }
}
