/*
 * Extends IBasicRenderable with a NeedsRendering flag, local position and rotation, a
 * bool-returning material definition lookup, and colours for nine view modes, each filtered by a
 * DontDisplayIf mask.
 */
using SeltaVel.Modding.Types;
using UnityEngine;

namespace SeltaVel.Constructs.Blocks.Parts
{
    public interface IRenderableInChunk : IBasicRenderable
    {
        bool NeedsRendering { get; }

        /// <summary>
        /// Every colour getter takes the same mask; for example Dead|RenderingElsewhere = 3 covers
        /// both conditions, while AlwaysDisplay = 0 sets no condition.
        /// </summary>
        Color GetColor(DontDisplayIf dontDisplayIf);
        Color GetColorBasedOnWeight(DontDisplayIf dontDisplayIf);
        Color GetColorBasedOnDrag(DontDisplayIf dontDisplayIf);
        Color GetColorBasedOnStructural(DontDisplayIf dontDisplayIf);
        Color GetColorBasedOnRoom(DontDisplayIf dontDisplayIf);
        Color GetColorBasedOnSurface(DontDisplayIf dontDisplayIf);
        Color GetColorBasedOnImportance(DontDisplayIf dontDisplayIf);
        Color GetColorBasedOnMimic(DontDisplayIf dontDisplayIf);
        Color GetColorBasedOnCost(DontDisplayIf dontDisplayIf);

        Vector3 LocalPosition { get; }

        Quaternion LocalRotation { get; }

        bool GetMaterialDefinition(out MaterialDefinition materialDefinition);
    }
}
