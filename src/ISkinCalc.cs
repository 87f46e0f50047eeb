/*
 * Declares a full module interface exposing six DragBlock lists, one per direction, and a
 * restricted interface whose only member reports a changed element by local position.
 */
using System.Collections.Generic;
using SeltaVel.Common.Drag;
using SeltaVel.Core.Types;
using SeltaVel.Modding;

public interface ISkinCalc : ISkinCalcRestricted, IFullModuleInterface
{
    List<DragBlock> back_l { get; }

    List<DragBlock> front_l { get; }

    List<DragBlock> left_l { get; }

    List<DragBlock> right_l { get; }

    List<DragBlock> up_l { get; }

    List<DragBlock> down_l { get; }
}

public interface ISkinCalcRestricted : IRestrictedModuleInterface
{
    void ElementChanged(Vector3i localPosition);
}
