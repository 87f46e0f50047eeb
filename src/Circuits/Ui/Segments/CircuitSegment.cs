/*
 * Draws a board through its CircuitBoardDisplay inside a scrollable area, and exposes that display
 * so the editor segments share its selection.
 */
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Segments;
using UnityEngine;
namespace SeltaVel.Common.Circuits.Ui.Segments
{
	public class CircuitSegment:ScreenSegmentAbstract
	{
		public CircuitSegment(ConsoleUiScreen ourScreen,Board board):base(ourScreen)
		{
			this._ourBoard=board;
			this.OurDisplay=new CircuitBoardDisplay(this._ourBoard);
		}
		protected override void UiEntry(ScreenSegmentDisplayOptions options)
		{
			// Height is the smaller of the master height less 60 and 0.6 of its width, so an 800
			// by 600 master gives a 790 by 480 area. An area takes no room in the layout flow, so
			// GUILayout.Space below reserves that height plus 20.
			Rect rect=new Rect(5f,5f,options.MasterRect.width-10f,Mathf.Min(options.MasterRect.height-60f,options.MasterRect.width*0.6f));
			GUILayout.BeginArea(rect,options._s.Circuits.Board.Style);
			this._scroll=GUILayout.BeginScrollView(this._scroll,new GUILayoutOption[0]);
			this.OurDisplay.DisplayBoard(0f,0f);
			GUILayout.EndScrollView();
			GUILayout.EndArea();
			GUILayout.Space(rect.height+20f);
		}
		private readonly Board _ourBoard;
		private Vector2 _scroll=new Vector2(0f,0f);
		public readonly CircuitBoardDisplay OurDisplay;
	}
}
