/*
 * Holds display options for a construct's merged chunk meshes: level-of-detail switches for the
 * main and second camera, a shrink toggle, a cycling special build view and per-axis cut-away
 * limits. Changing shrink or special view asks the construct to redraw its chunks.
 * UpdateMeshesOncePerFrame turns shrink or special view back off once the user is no longer
 * operating on this construct, returning true when it did. Subclasses supply material lookup.
 */
using SeltaVel.Common.ChunkControls;
using SeltaVel.Core.Id;
using SeltaVel.Core.Types;
using SeltaVel.Modding;
using SeltaVel.Profiling;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Common.Modules;
using UnityEngine;

namespace SeltaVel.Common.ChunkControls;

public abstract class MainConstructableMeshMergerCommon<TConstruct, TBlock, TPart> :
    AbstractMainConstructModule<TConstruct, TBlock, TPart>, IChunkControls, IChunkControlsRestricted,
    IRestrictedModuleInterface, Core.Unity.MeshMaking.IMaterialFinder, IMeshDisplayOptions
    where TConstruct : IChunkControlled
{
    public bool ActiveLod { get; set; } = true;

    public bool SecondCamActiveLod { get; set; } = true;

    protected MainConstructableMeshMergerCommon(TConstruct C) : base(C)
    {
        XViewLimits = new Limits(1);
        YViewLimits = new Limits(1);
        ZViewLimits = new Limits(1);
    }

    public void ToggleShrink()
    {
        ShrinkMeshes = !ShrinkMeshes;
        _construct.ChunksNeedRedrawn();
    }

    public void SetLodEnabled(bool b)
    {
        ActiveLod = b;
    }

    public void SetSecondCamLodEnabled(bool b)
    {
        SecondCamActiveLod = b;
    }

    //if TRUE, the nord and subnode meshes will be shrunk to make it clearer how they are assembled
    public bool ShrinkMeshes { get; set; }

    //The current raw special build view variable - O means off
    public SpecialBuildView SpecialView { get; protected set; }

    //Limits
    public Limits XViewLimits { get; private set; }
    public Limits YViewLimits { get; private set; }
    public Limits ZViewLimits { get; private set; }

    //Helpers
    public bool IsCutAway(Vector3i LP)
    {
        // A position is cut away if any one axis hides its coordinate.
        return XViewLimits.IsHidden(LP.x) || YViewLimits.IsHidden(LP.y) || ZViewLimits.IsHidden(LP.z);
    }

    protected override void CleanUp(CleanUpPhase phase)
    {
    }

    public virtual void ToggleSpecialView()
    {
        // Cycles None, Weight, Drag, NoStructural, Important, Surface, Mimic, then back to None;
        // any other value stays unchanged but still triggers a redraw.
        if (SpecialView == SpecialBuildView.None)
            SpecialView = SpecialBuildView.Weight;
        else if (SpecialView == SpecialBuildView.Weight)
            SpecialView = SpecialBuildView.Drag;
        else if (SpecialView == SpecialBuildView.Drag)
            SpecialView = SpecialBuildView.NoStructural;
        else if (SpecialView == SpecialBuildView.NoStructural)
            SpecialView = SpecialBuildView.Important;
        else if (SpecialView == SpecialBuildView.Important)
            SpecialView = SpecialBuildView.Surface;
        else if (SpecialView == SpecialBuildView.Surface)
            SpecialView = SpecialBuildView.Mimic;
        else if (SpecialView == SpecialBuildView.Mimic) SpecialView = SpecialBuildView.None;

        _construct.ChunksNeedRedrawn();
    }

    public void SetSpecialView(SpecialBuildView view)
    {
        SpecialView = view;
        _construct.ChunksNeedRedrawn();
    }

    public bool AreLimitsChanged()
    {
        // Short-circuits, so later axes are not queried once one reports a change.
        if (XViewLimits.HasChanged() || YViewLimits.HasChanged() || ZViewLimits.HasChanged()) return true;

        return false;
    }

    public virtual bool UpdateMeshesOncePerFrame()
    {
        // Shrink is checked first. If both options are on when the user leaves, this call clears
        // only shrink, and the special view is cleared on the next call.
        if (ShrinkMeshes)
            if (!UserInputInterface.IsOperatingOn(_construct))
            {
                ShrinkMeshes = false;
                return true;
            }

        if (SpecialView != SpecialBuildView.None)
            if (!UserInputInterface.IsOperatingOn(_construct))
            {
                SpecialView = SpecialBuildView.None;
                return true;
            }

        return false;
    }

    public SpecialBuildView GetSpecialView()
    {
        return SpecialView;
    }

    public abstract void GetInstancedMaterialIfNeeded(ComponentId matDef, ref Material material);
}
