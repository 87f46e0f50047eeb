/*
 * Gives a fixed colour until a supplied check reports it is done; Done runs that check on each
 * read.
 */
using System;
using UnityEngine;

namespace SeltaVel.Common.ChunkCreators.Colorers
{
    public class ColorerLambda : IColorer
    {
        private readonly Func<bool> _fnDone;
        private readonly Color _color;

        public bool Done => _fnDone.Invoke();

        public ColorerLambda(Color color, Func<bool> isDone)
        {
            _color = color;
            _fnDone = isDone;
        }

        public Color GetColor()
        {
            return _color;
        }
    }
}
