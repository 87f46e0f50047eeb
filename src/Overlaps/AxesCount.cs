/*
 * Which of azimuth and elevation apply: AzimuthOnly (zero), TwoAxis or ElevationOnly.
 */
namespace SeltaVel.Common.Overlaps
{
    public enum AxesCount
    {
        AzimuthOnly, TwoAxis, ElevationOnly, 
    }
}
