/*
 * Declares a module that holds carried object references in a list under one folder transform. It
 * adds them from raw transforms or from wrappers and updates them with the current level of
 * detail, shrink state, special view and time step. It removes them by a RemovalType and is told
 * when the X, Y and Z limits change.
 */
using System.Collections.Generic;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Core.Timing;
using SeltaVel.Core.UniverseRepresentation;
using UnityEngine;

namespace SeltaVel.Common.CarriedObjects
{
	public interface ICarriedObjectModule
	{
		List<ICarriedObjectReference> Objects { get; }

		Transform Folder { get; }

		void AddObject(Transform T);

		/// <summary>
		/// The generic overload returns a value of the same type T as its argument, so callers keep
		/// their concrete reference type.
		/// </summary>
		T AddObject<T>(T wrapper) where T : ICarriedObjectReference;

		void RunUpdate(LevelOfDetail currentLod, bool isShrinked, SpecialBuildView specialView, ITimeStep dt);

		void Destroy(ICarriedObjectReference carriedObjectReference, RemovalType type);

		void LimitsChanged(Limits xLim, Limits yLim, Limits zLim);

		ILocalsToGlobals Transforms { get; }
	}
}
