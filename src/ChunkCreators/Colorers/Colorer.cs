using UnityEngine;

namespace SeltaVel.Common.ChunkCreators.Colorers
{
    /// <summary>
    /// Tint that fades from the given colour towards white and reports Done once the duration has
    /// passed.
    /// </summary>
    public class Colorer : IColorer
    {
        private readonly float _startTime;
        private readonly float _duration;
        private readonly Color _color;

        private float TimeSinceStart => Time.realtimeSinceStartup - _startTime;

        public Colorer(Color color, float timeBeforeEnd)
        {
            _startTime = Time.realtimeSinceStartup;
            _duration = timeBeforeEnd;
            _color = color;
        }

        public Color GetColor()
        {
            // The lerp factor is the share of the duration gone, so the fade reaches white as the
            // duration ends.
            return Color.Lerp(_color, Color.white, TimeSinceStart / _duration);
        }

        public bool Done => TimeSinceStart > _duration;
    }
}
