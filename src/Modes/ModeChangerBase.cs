/*
 * Runs a game-mode change in a fixed order. It closes all UIs, marks the scene change, optionally
 * waits one frame, then runs the sequence's prior, awake and start steps with game events between
 * them. It then collects garbage and ends the scene change. Only one change runs at a time:
 * CurrentChangeSequence is set on entry and cleared near the end, and requests made while it is
 * set are ignored. Outside unit tests the steps run as a coroutine; in tests they all finish
 * inside the call. An exception in one step is logged and the next step still runs.
 */
using System;
using System.Collections;
using SeltaVel.Core;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Timing;
using SeltaVel.Effects.MusicManagers;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Profiling;
using SeltaVel.Ui.Displayer;
using SeltaVel.Ui.Special.Darkening;

namespace SeltaVel.Common.Modes
{
	public class ModeChangerBase
	{
		public static ILocFile _locFile = Loc.GetFile("Common_Modes_ModeChangerBase");

		public void InitiateChangeSequence(ModeChangeSequence newSequence)
		{
			InitiateChangeSequence(newSequence, new BasicOptions());
		}

		public void InitiateChangeSequence(ModeChangeSequence newSequence, BasicOptions options)
		{
			if (!IsChanging)
			{
				BootProfiler.Add("_Change");
				CurrentChangeSequence = newSequence;
				if (!Constants.Get.IsUnitTesting)
				{
					CoroutineLaunch.StartThisCoroutine(_Change(options));
				}
				else
				{
					// The only yield returns null, so draining MoveNext here runs every step
					// within this call.
					IEnumerator enumerator = _Change(options);
					while (enumerator.MoveNext())
					{
					}
				}
				BootProfiler.StopLast();
			}
		}

		private IEnumerator _Change(BasicOptions options)
		{
			BootProfiler.Add("close all UIs");
			GuiDisplayer.GetSingleton().CloseAllUis();
			BootProfiler.Next("set scene change");
			PauseDarkeningGui.Instance.SetSceneChange();
			// Yielding null in the coroutine delays the rest by one frame after the UIs close.
			if (!options.ImmediateChange)
				yield return null;
			BootProfiler.Next("Do prior");
			try
			{
				DoPrior();
			}
			catch (Exception ex)
			{
				AdvLogger.LogException("Unhandled exception in DoPrior() when trying to change game mode.", ex);
			}

			BootProfiler.Next("__AfterPriorBeforeAwake");
			new GameEvents().__AfterPriorBeforeAwake();
			BootProfiler.Next("do awake");
			try
			{
				DoAwake();
			}
			catch (Exception ex)
			{
				AdvLogger.LogException("Unhandled exception in DoAwake() when trying to change game mode.", ex);
			}

			BootProfiler.Next("do start");
			try
			{
				DoStart();
			}
			catch (Exception ex)
			{
				AdvLogger.LogException("Unhandled exception in DoStart() when trying to change game mode.", ex);
			}

			// Cleared before garbage collection and EndSceneChange, so IsChanging is already false
			// for those last steps.
			CurrentChangeSequence = null;
			BootProfiler.Next("CallGc");
			Aux.CallGc();
			BootProfiler.Next("end scene change");
			PauseDarkeningGui.Instance.EndSceneChange();
			BootProfiler.StopLast();
		}

		public ModeChangeSequence CurrentChangeSequence { get; private set; }

		public bool IsChanging => CurrentChangeSequence != null;

		/// <summary>
		/// These run with CurrentChangeSequence set; an override that skips the base call also
		/// skips the sequence's own step.
		/// </summary>
		protected virtual void DoPrior()
		{
			AdvMusicPlayer.GetSingleton().AllowMusic();
			new GameEvents().__SceneChange();
			CurrentChangeSequence.PriorToChange();
		}

		protected virtual void DoAwake()
		{
			CurrentChangeSequence.AwakeFromChange();
			new GameEvents().__Awake();
		}

		protected virtual void DoStart()
		{
			BootProfiler.Add("Start from change");
			CurrentChangeSequence.StartFromChange();
			BootProfiler.Next("GameEvents().Start");
			new GameEvents().__Start();
			BootProfiler.StopLast();
		}
	}
}
