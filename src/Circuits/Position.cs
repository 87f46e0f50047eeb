using SeltaVel.Core.Serialisation.Bytes;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Displayer;
using SeltaVel.Ui.Displayer.Types;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Common.Circuits
{
	/// <summary>
	///     This classes obtains a bunch of things we need for the component
	/// </summary>
	public abstract class Position : PrototypeSystem
	{
		public static ILocFile _locFile;

		[LocalVariableScraped(8000, "###Breadboards_Position.Attribute_X", "X", "")]
		public Var<float> X { get; set; } = new Var<float>(50f);

		[LocalVariableScraped(8001, "###Breadboards_Position.Attribute_Y", "Y", "")]
		public Var<float> Y { get; set; } = new Var<float>(50f);

		[LocalVariableScraped(8002, "###Breadboards_Position.Attribute_Width", "Width", "")]
		public Var<float> Width { get; set; } = new Var<float>(25f);

		[LocalVariableScraped(8003, "###Breadboards_Position.Attribute_Height", "Height", "")]
		public Var<float> Height { get; set; } = new Var<float>(25f);


		protected Position() : base(0)
		{
		}

		static Position()
		{
			_locFile = Loc.GetFile("Breadboards_Position");
		}

		public float InBy
		{
			// X and Y are the centre of the component, so this is the left edge. For example,
			// X=50, Width=25 gives 37.5.
			get { return X - (Width / 2); }
		}

		public float DownBy
		{
			get { return Y - (Height / 2); }
		}

		public string ToolTipId
		{
			// Used as a tooltip key, so two components at the same position share the same key.
			get { return string.Format("{0},{1}", X, Y); }
		}


		public Rect Rect(float xShift, float yShift)
		{
			return new Rect(InBy + xShift, DownBy + yShift, Width, Height);
		}


		/// <summary>
		///     Returns a Rect that lays off on the RHS of this MyRect. The list, for given width, is ii/count and the ii entry is a
		///     possible size of 'width'
		///     ii starts at 0. High values are spaced out near the bottom of this, low values near the top of this
		/// </summary>
		public Rect GetAssociatedRectRightHandSide(int ii, int count, int width, int height, float xShift, float yShift)
		{
			var b = Rect(xShift, yShift);

			var newY = GetMeasure(ii, count, height, (int)(float)Height);

			var newRect = new Rect(b.x + b.width, b.y + newY, width, height);
			return newRect;
		}


		/// <summary>
		///     Returns a Rect that lays off on the LHS of this MyRect. The list, for given width, is ii/count and the ii entry is a
		///     possible size of 'width'
		///     ii starts at 0. High values are spaced out near the bottom of this, low values near the top of this
		/// </summary>
		public Rect GetAssociatedRectLeftHandSide(int ii, int count, int width, int height, float xShift, float yShift)
		{
			var b = Rect(xShift, yShift);

			var newY = GetMeasure(ii, count, height, (int)(float)Height);

			var newRect = new Rect(b.x - width, b.y + newY, width, height);
			return newRect;
		}


		/// <summary>
		/// Returns the offset of node ii along the large rect. The first node sits flush with the
		/// start and the last flush with the end. Nodes in between are centred on evenly spaced
		/// points. With count 1, ii 0 takes the first branch and gives 0.
		/// </summary>
		protected static float GetMeasure(int ii, int count, int dimensionOfNewRect, int dimensionOfLargeRect)
		{
			var returnVal = 0f;

			if (ii == 0)
			{
				returnVal = 0;
			}
			else if (ii == count - 1)
			{
				returnVal = dimensionOfLargeRect - dimensionOfNewRect;
			}

			else
			{
				// With count 3 the general formula gives the same value for ii=1: for large 25 and
				// new 6, 25/2 − 3 = 9.5 either way.
				if (count == 3)
				{
					// Special 3 case
					returnVal = (dimensionOfLargeRect / 2f) - (dimensionOfNewRect / 2f);
				}
				else
				{
					// For example, ii=1, count=4, large=24, new=6 gives 24/3 − 3 = 5.
					returnVal = (ii * dimensionOfLargeRect / (float) (count - 1)) - (dimensionOfNewRect / 2f);
				}
			}

			return returnVal;
		}

		public void CreateWidthAdjuster(IScreenSegment segment)
		{
			// Width is clamped to 5 to 200. The remaining numeric arguments go to Quick unchanged.
			segment.AddInterpretter(SubjectiveFloatClampedWithBarFromMiddle<Position>.Quick(this, 5, 200, 10, 25,
				M.m<Position>(I => I.Width),
				_locFile.Get("Bar_IconWidthPixels", "Icon width {0} pixels", true), (I, f) => I.Width.Us = f,
				new ToolTip(_locFile.Get("Bar_IconWidthPixels_Tip", "Adjust the width of the component on screen", true),
					200)));
		}

		public void CreateHeightAdjuster(IScreenSegment segment)
		{
			// Height is clamped to 5 to 100, half the width cap.
			segment.AddInterpretter(SubjectiveFloatClampedWithBarFromMiddle<Position>.Quick(this, 5, 100, 10, 25,
				M.m<Position>(I => I.Height),
				_locFile.Get("Bar_IconHeightPixels", "Icon height {0} pixels", true), (I, f) => I.Height.Us = f,
				new ToolTip(_locFile.Get("Bar_IconHeightPixels_Tip", "Adjust the height of the component on screen", true),
					200)));
		}
	}
}
