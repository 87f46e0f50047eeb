/*
 * One circle of a map overlay, with colour, team and tooltip. Setting P or R projects it through
 * the camera and caches its screen centre and screen radius for mouse hit tests. CutOuts holds
 * (start, end) angle ranges in degrees where the outline is hidden; CircleOverlayer fills them.
 * IsPresent tests an angle and remembers the cutout that hid it, for GetLastUsable and
 * GetNextUsable.
 */
using System;
using System.Collections.Generic;
using SeltaVel.Core.Constants;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Core.Drawing
{
	public class Circ : IUiInstructionForShape
	{
		public static ILocFile _locFile;

		static Circ()
		{
			_locFile = Loc.GetFile("Common_CircleOverlayer");
		}

		private Vector3 _p = Vector3.zero;

		public List<Vector2> CutOuts = new List<Vector2>();

		public bool Encased;

		public int Team = -1;

		public TipType TipType = TipType.None;

		public Vector3 P
		{
			get => _p;
			set
			{
				bool onScreen;
				// R's setter reads _p and _centralPosition, so P must be set before R.
				_centralPosition = Get.CamData.CameraTransformer.GameToScreen(value, out onScreen, true);
				if (!onScreen)
				{
					// An off-screen centre is moved far outside the screen.
					_centralPosition = new Vector2(-100000f, -100000f);
				}

				_p = value;
			}
		}

		public float R
		{
			get => _r;
			set
			{
				bool onScreen;
				// The screen radius is the screen distance from the centre to the point R along
				// world x. It is 0 when that point is off-screen.
				_mapRadius =
					(Get.CamData.CameraTransformer.GameToScreen(_p + new Vector3(value, 0f, 0f), out onScreen, true) -
					 _centralPosition).magnitude;
				if (!onScreen)
				{
					_mapRadius = 0f;
				}

				_r = value;
			}
		}

		private float _r;

		private Vector2 _centralPosition;

		private float _mapRadius;

		public Color Color;

		private Vector2 _lastCutOut;

		public bool IsPresent(float n)
		{
			// A range hides n strictly between its ends, or wraps when start > end. For example,
			// cutout (350,20) hides 5 and 355 but not 100. Angles at either end count as present.
			foreach (var cutOut in CutOuts)
			{
				if (cutOut.x < n && cutOut.y > n)
				{
					_lastCutOut = cutOut;
					return false;
				}

				if (n < cutOut.y && cutOut.x > cutOut.y)
				{
					_lastCutOut = cutOut;
					return false;
				}

				if (n <= cutOut.x || !(cutOut.y < cutOut.x))
				{
					continue;
				}

				_lastCutOut = cutOut;
				return false;
			}

			return true;
		}

		/// <summary>
		/// n is ignored. This returns the end of the cutout that last hid an angle, and
		/// GetNextUsable returns its start.
		/// </summary>
		public float GetLastUsable(float n)
		{
			return _lastCutOut.y;
		}

		public float GetNextUsable(float n)
		{
			return _lastCutOut.x;
		}

		public bool CompareMousePosition(Vector2 currentMousePosition)
		{
			var magnitude = (currentMousePosition - _centralPosition).magnitude;
			// A hit means the mouse is within 5 screen units of the outline, not anywhere inside
			// the disc.
			return Mathf.Abs(magnitude - _mapRadius) < 5f;
		}

		public void DisplayTip()
		{
			if (TipType == TipType.None)
			{
				return;
			}

			// Unknown tip types throw.
			switch (TipType)
			{
				case TipType.Blockade:
					TipDisplayer.Instance.ForceTip(
						new ToolTip(
							_locFile.Get("Tip_BlockadeLine",
								"Blockade line- any fleet crossing this line becomes blockaded. A blockaded fleet will be unable to move and will eventually be attacked. <<If you are blockaded you cannot end a battle without losing the entire fleet>>."),
							200f),
						"blockade");
					break;
				case TipType.AvailablePositions:
					TipDisplayer.Instance.ForceTip(new ToolTip(_locFile.Get("Tip_YouCanReposition",
								"You can reposition your units anywhere inside these lines"),
							200f),
						"repositionLines");
					break;
				case TipType.UnavailablePositions:
					TipDisplayer.Instance.ForceTip(new ToolTip(_locFile.Get("Tip_CannotRepositionUnits",
								"You cannot reposition units any closer to the enemy than these lines"),
							200f),
						"nonrepos");
					break;
				case TipType.SupplyGroup:
					TipDisplayer.Instance.ForceTip(
						new ToolTip(
							_locFile.Get("Tip_ShareAllFourResourceTypes",
								"Supply group marking. Vehicles within this boundary will share all resources with each other depending on their <<Supply Type>> (Creator, Cargo, User)."),
							200f),
						"supplyglines");
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
