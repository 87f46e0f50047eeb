/*
 * Draws a circuit board with Unity's immediate-mode GUI and turns mouse and key input into edits:
 * selecting, moving, connecting and deleting components, inputs and outputs. Board coordinates map
 * to screen coordinates through scale, offsetX and offsetY, and ApplyScaleAndOffset and
 * RemoveScaleAndOffset are inverse maps used for drawing and for reading mouse positions. The
 * selection setters keep at most one of a component, an output or an input selected. A right click
 * then combines that selection with the item clicked to pick the Board connect call. Each
 * DisplayBoard call draws everything, then handles panning, zooming, moving and deletion.
 */
using System;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using UnityEngine;
using SeltaVel.Ui;
using SeltaVel.Ui.Consoles.Styles.Built;
using SeltaVel.Ui.Elements;
using SeltaVel.Ui.Tips;
using SeltaVel.Common.Circuits;
using SeltaVel.Core.UiSounds;
using SeltaVel.PlayerProfiles;
using SeltaVel.Ui.Displayer;
using SeltaVel.Ui.Consoles.Styles;

namespace SeltaVel.Common.Circuits.Ui
{
    public class CircuitBoardDisplay
    {

        /// <summary>
        /// Setting a non-null component clears the other two selections; setting null leaves them
        /// alone.
        /// </summary>
        public Component SelectedComponent
        {
            get
            {
                return this._selectedComponent;
            }
            set
            {
                this._selectedComponent = value;
                if (value != null)
                {
                    this._selectedAOutput = null;
                    this._selectedBInput = null;
                }
            }
        }

        public AOutput SelectedAOutput
        {
            get
            {
                return this._selectedAOutput;
            }
            set
            {
                this._selectedAOutput = value;
                if (value != null)
                {
                    this._selectedBInput = null;
                    this._selectedComponent = null;
                }
            }
        }

        public BInput SelectedBInput
        {
            get
            {
                return this._selectedBInput;
            }
            set
            {
                this._selectedBInput = value;
                if (value != null)
                {
                    this._selectedAOutput = null;
                    this._selectedComponent = null;
                }
            }
        }

        /// <summary>
        /// Style lookup happens once here; the board itself is only referenced.
        /// </summary>
        public CircuitBoardDisplay(Board board)
        {
            this.OurBoard = board;
            this._circuitStyles = ConsoleStyles.Instance.Styles.Circuits;
        }

        public void DisplayBoard(float xShift, float yShift)
        {
            if (OurBoard.GridEnabled.Us)
            {
                DrawGrid(OurBoard.GridSize.Us);
            }
            foreach (Component component in OurBoard.Packages)
            {
                DrawComponent(component, xShift, yShift);
            }
            Event currentEvent = Event.current;
            if (currentEvent.type == EventType.MouseDown || currentEvent.type == EventType.MouseDrag)
            {
                Vector2 mousePosition = currentEvent.mousePosition;
                // A right button press or drag moves the selected component to the cursor's board
                // position, snapped to the nearest grid point when the grid is on; with grid 10,
                // (23, 37) becomes (20, 40).
                if (currentEvent.button == 1)
                {
                    if (SelectedComponent != null)
                    {
                        Vector2 unScaledAndOffsetedMousePosition = RemoveScaleAndOffset(mousePosition);

                        if (OurBoard.GridEnabled.Us)
                        {
                            unScaledAndOffsetedMousePosition /= OurBoard.GridSize.Us;
                            unScaledAndOffsetedMousePosition.x = Mathf.Round(unScaledAndOffsetedMousePosition.x);
                            unScaledAndOffsetedMousePosition.y = Mathf.Round(unScaledAndOffsetedMousePosition.y);
                            unScaledAndOffsetedMousePosition *= OurBoard.GridSize.Us;
                        }

                        SelectedComponent.X.Us = unScaledAndOffsetedMousePosition.x;
                        SelectedComponent.Y.Us = unScaledAndOffsetedMousePosition.y;
                    }
                }
                if (currentEvent.button == 0)
                {
                    // The left button pans the view. _dragging counts down repaint events and is
                    // reset to 5 on each mouse event. So a press after a pause only sets the hook
                    // point, and the view does not jump by the distance since the last drag.
                    if (this._dragging <= 0)
                    {
                        this._dragging = 5;
                        this._dragHookPosition = mousePosition;
                    }
                    else
                    {
                        this._dragging = 5;
                        Vector2 newHookPosition = mousePosition;
                        Vector2 dragDelta = newHookPosition - this._dragHookPosition;
                        this.offsetX += dragDelta.x * this.scale;
                        this.offsetY += dragDelta.y * this.scale;
                        this._dragHookPosition = newHookPosition;
                    }
                }
            }
            if (currentEvent.type == EventType.Repaint)
            {
                this._dragging--;
            }
            // Key-mapped scroll and the wheel delta are summed, and each unit multiplies scale by
            // 0.98, so an axis of 10 gives about 0.817 and positive values zoom out.
            float axis = ProfileManager.Instance.GetModule<FsKeyMap>().GetAxis(KeyInputs.MouseScrollUp, KeyInputs.MouseScrollDown);
            if (currentEvent.type == EventType.ScrollWheel)
            {
                axis += currentEvent.delta.y;
            }
            if (axis != 0f)
            {
                float newScale = this.scale * Mathf.Pow(0.98f, axis);
                // Zooms about the cursor: shifting the offset by the board-point difference times
                // the new scale keeps the board point under the mouse unchanged.
                Vector2 boardPointBefore = this.RemoveScaleAndOffset(currentEvent.mousePosition);
                this.scale = newScale;
                Vector2 boardPointAfter = this.RemoveScaleAndOffset(currentEvent.mousePosition);
                this.offsetX += (boardPointAfter.x - boardPointBefore.x) * this.scale;
                this.offsetY += (boardPointAfter.y - boardPointBefore.y) * this.scale;
            }
            // Delete removes whichever item is selected. Clearing each selection after use,
            // together with the setters, stops the same item being handled twice.
            if (GuiDisplayer.GetSingleton().EventWrapper.CheckKeyPress(KeyCode.Delete, KeyPressType.Single))
            {
                if (SelectedComponent != null)
                {
                    // The component is told to delete itself before the board drops it, and the
                    // selection is cleared so it is no longer referenced.
                    SelectedComponent.Delete();
                    this.OurBoard.RemovePackage(SelectedComponent);
                    SelectedComponent = null;
                    GUISoundManager.GetSingleton().PlayRemoveSound();
                }
                if (SelectedAOutput != null)
                {
                    SelectedAOutput.OurComponent.RemoveOutput(SelectedAOutput);
                    SelectedAOutput = null;
                    GUISoundManager.GetSingleton().PlayRemoveSound();
                }
                if (SelectedBInput != null)
                {
                    SelectedBInput.OurComponent.RemoveInput(SelectedBInput);
                    SelectedBInput = null;
                    GUISoundManager.GetSingleton().PlayRemoveSound();
                }
            }
        }

        /// <summary>
        /// Covers a fixed 2560×1440 area and caps the lines at 200 per direction by doubling the
        /// spacing while roughly halving the counts. Grid 10 at scale 0.1 gives spacing 1 and 2562
        /// columns, which becomes 1282, 642, 322, then 162 columns at spacing 16.
        /// </summary>
        private void DrawGrid(float gridSize)
        {
            float wellUsedWidth = 2560f;
            float wellUsedHeight = 1440f;
            float spacingSize = gridSize * scale;

            int ourWidth = (int)(wellUsedWidth / spacingSize) + 2;
            int ourHeight = (int)(wellUsedHeight / spacingSize) + 2;

            while (ourWidth > 200)
            {
                ourWidth = ourWidth / 2 + 1;
                ourHeight = ourHeight / 2 + 1;
                spacingSize *= 2;
            }
            while (ourHeight > 200)
            {
                ourWidth = ourWidth / 2 + 1;
                ourHeight = ourHeight / 2 + 1;
                spacingSize *= 2;
            }

            // The screen origin is converted to board units, divided into grid cells of
            // spacingSize / scale and floored, then mapped back. The first line therefore falls on
            // a grid multiple at or above and left of the top-left corner.
            Vector2 currLocation = RemoveScaleAndOffset(Vector2.zero) / spacingSize * scale;
            currLocation.x = Mathf.Floor(currLocation.x);
            currLocation.y = Mathf.Floor(currLocation.y);
            currLocation = ApplyScaleAndOffset(spacingSize / scale * currLocation);

            float xCurr = currLocation.x;
            for (int i = 0; i < ourWidth; i++)
            {
                // The faint white tint is assigned again before every line drawn.
                _circuitStyles.Line.BackgroundTintOnceOff = new Color(1f, 1f, 1f, 0.1f);
                VerticalLine(xCurr, currLocation.y, currLocation.y + wellUsedHeight + spacingSize, _circuitStyles.Line);
                xCurr += spacingSize;
            }
            float yCurr = currLocation.y;
            for (int j = 0; j < ourHeight; j++)
            {
                _circuitStyles.Line.BackgroundTintOnceOff = new Color(1f, 1f, 1f, 0.1f);
                this.HorizontalLine(yCurr, currLocation.x, currLocation.x + wellUsedWidth + spacingSize, _circuitStyles.Line);
                yCurr += spacingSize;
            }
        }

        /// <summary>
        /// The Rect overload scales width and height as well as position.
        /// </summary>
        private Rect ApplyScaleAndOffset(Rect rect)
        {
            return new Rect(rect.xMin * scale + offsetX, rect.yMin * scale + offsetY, rect.width * scale, rect.height * scale);
        }

        private Vector2 ApplyScaleAndOffset(Vector2 vector)
        {
            return new Vector2(vector.x * scale + offsetX, vector.y * scale + offsetY);
        }

        private Vector2 RemoveScaleAndOffset(Vector2 vector)
        {
            return new Vector2((vector.x - offsetX) / scale, (vector.y - offsetY) / scale);
        }

        /// <summary>
        /// Left click selects this component. A right click connects the current selection to it
        /// through the Board call for that kind of selection, and with nothing selected it does
        /// nothing.
        /// </summary>
        private void DrawComponent(Component component, float xShift, float yShift)
        {
            Rect rect = ApplyScaleAndOffset(component.Rect(xShift, yShift));
            _circuitStyles.Component.Texture = component.GetTexture();
            if (SelectedComponent == component)
            {
                _circuitStyles.Component.BackgroundTintOnceOff = Color.green;
            }
            InputType inputKey = _circuitStyles.Component.RectButton(rect, component.GetString(), component.ToolTipId, new ToolTip(component.Description + "\n\nClick to select component " +
                "so that it can be moved (move by pressing the right mouse button).", 200f));

            if (inputKey == InputType.Left)
            {
                SelectedComponent = component;
            }
            else if (inputKey == InputType.Right)
            {
                if (SelectedComponent != null)
                {
                    OurBoard.Connect(SelectedComponent, component);
                }
                else if (SelectedBInput != null)
                {
                    OurBoard.ConnectComponentToInput(SelectedBInput, component);
                }
                else if (SelectedAOutput != null)
                {
                    OurBoard.ConnectComponentToOutput(SelectedAOutput, component);
                }
            }

            // Inputs sit on the left edge and outputs on the right, placed by index among their
            // count. Wires are drawn only from the input side, for inputs whose output link is
            // latched, so each wire is drawn once.
            int inputCount = component.BInputs.Count;
            for (int i = 0; i < inputCount; i++)
            {
                BInput input = component.BInputs[i];
                Rect inputRect = ApplyScaleAndOffset(component.GetAssociatedRectLeftHandSide(i, inputCount, input.Width, input.Height, xShift, yShift));
                DrawInput(component.DescribeInput(i), input, inputRect);
                if (input.OurOutput.IsLatched)
                {
                    DrawLinkage(input, xShift, yShift);
                }
            }

            int outputCount = component.AOutputs.Count;
            for (int i = 0; i < outputCount; i++)
            {
                AOutput output = component.AOutputs[i];
                Rect outputRect = ApplyScaleAndOffset(component.GetAssociatedRectRightHandSide(i, outputCount, output.Width, output.Height, xShift, yShift));
                DrawOutput(component.DescribeOutput(i), output, outputRect);
            }
        }

        /// <summary>
        /// A right click with nothing selected, or with only an input selected, plays the failure
        /// sound.
        /// </summary>
        private void DrawInput(string description, BInput input, Rect rectToDraw)
        {
            if (SelectedBInput == input)
            {
                _circuitStyles.InOut.BackgroundTintOnceOff = Color.green;
            }
            InputType key = _circuitStyles.InOut.RectButton(rectToDraw, "", input.ToolTipCode, new ToolTip(description + 
                "\n\nLeft click to select this input. Right click to form a connection to it if you have an output selected.", 200f));
            if (key == InputType.Left)
            {
                SelectedBInput = input;
            }
            else if (key == InputType.Right)
            {
                if (SelectedComponent != null)
                {
                    OurBoard.ConnectComponentToInput(input, SelectedComponent);
                }
                else if (SelectedAOutput != null)
                {
                    OurBoard.ConnectInputToOutput(SelectedAOutput, input);
                }
                else
                {
                    GUISoundManager.GetSingleton().PlayFailure();
                }
            }
        }

        /// <summary>
        /// A right click with nothing selected, or with only an output selected, plays the failure
        /// sound.
        /// </summary>
        private void DrawOutput(string description, AOutput output, Rect rectToDraw)
        {
            if (SelectedAOutput == output)
            {
                _circuitStyles.InOut.BackgroundTintOnceOff = Color.green;
            }
            InputType key = _circuitStyles.InOut.RectButton(rectToDraw, "", output.ToolTipCode, new ToolTip(description +
                "\n\nLeft click to select this output. Right click to link selected components to it.", 200f));
            if (key == InputType.Left)
            {
                SelectedAOutput = output;
            }
            else if (key == InputType.Right)
            {
                if (SelectedComponent != null)
                {
                    OurBoard.ConnectComponentToOutput(output, SelectedComponent);
                }
                else if (SelectedBInput != null)
                {
                    OurBoard.ConnectInputToOutput(output, SelectedBInput);
                }
                else
                {
                    GUISoundManager.GetSingleton().PlayFailure();
                }
            }
        }

        /// <summary>
        /// GUI.color turns red when the source output is inactive, and the value label sits at the
        /// wire's midpoint.
        /// </summary>
        private void DrawLinkage(BInput theInput, float xShift, float yShift)
        {
            GUI.color = theInput.OurOutput.Them.CurrentlyActive ? Color.white : Color.red;

            Vector2 inputPoint = ApplyScaleAndOffset(theInput.OurComponent.InputXy(theInput));
            Vector2 outputPoint = ApplyScaleAndOffset(theInput.OurOutput.Them.OurComponent.OutputXy(theInput.OurOutput.Them));
            float line1X = outputPoint.x + xShift;
            float line2X = inputPoint.x + xShift;
            float line1Y = outputPoint.y + yShift;
            float line2Y = inputPoint.y + yShift;

            float midX = (line1X + line2X) / 2f;
            float midY = (line1Y + line2Y) / 2f;
            string valueString = theInput.GetValueString();
            GUIContent content = new GUIContent(valueString, theInput.OurOutput.Them.ToolTipCode + "link");
            Vector2 size = _circuitStyles.Value.Style.CalcSize(content);
            GUI.Label(new Rect(midX - size.x / 2f, midY - size.y / 2f, size.x, size.y), content, _circuitStyles.Value.Style);

            Color color;
            // The wire is green when its input end or input component is selected and cyan when
            // its output end or source component is selected.
            if (SelectedComponent == theInput.OurComponent || SelectedBInput == theInput)
            {
                color = Color.green;
            }
            else if (SelectedComponent == theInput.OurOutput.Them.OurComponent || SelectedAOutput == theInput.OurOutput.Them)
            {
                color = Color.cyan;
            }
            else
            {
                color = Color.white;
            }

            // When the output is left of the input, the route runs horizontal, vertical at midX,
            // horizontal. Otherwise it runs vertical, horizontal at midY, vertical.
            if (line1X <= line2X)
            {
                _circuitStyles.Line.BackgroundTintOnceOff = color;
                this.HorizontalLine(line1Y, line1X, midX);
                _circuitStyles.Line.BackgroundTintOnceOff = color;
                this.HorizontalLine(line2Y, midX, line2X);
                _circuitStyles.Line.BackgroundTintOnceOff = color;
                this.VerticalLine(midX, line1Y, line2Y);
            }
            else
            {
                _circuitStyles.Line.BackgroundTintOnceOff = color;
                this.VerticalLine(line1X, line1Y, midY);
                _circuitStyles.Line.BackgroundTintOnceOff = color;
                this.VerticalLine(line2X, midY, line2Y);
                _circuitStyles.Line.BackgroundTintOnceOff = color;
                this.HorizontalLine(midY, line1X, line2X);
            }

            // The label's tooltip string is tied to this output, so hovering the label shows the
            // output's link description.
            if (GUI.tooltip == theInput.OurOutput.Them.ToolTipCode + "link")
            {
                TipDisplayer.Instance.SetTip(theInput.OurOutput.Them.OurComponent.DescribeOutputLink(theInput.OurOutput.Them.Index));
            }
            // Restores GUI.color so later GUI drawing is not tinted red.
            GUI.color = Color.white;
        }

        /// <summary>
        /// Draws a 2-pixel-thick rectangle centred on y; the endpoints are ordered first so
        /// reversed ranges draw correctly.
        /// </summary>
        private void HorizontalLine(float y, float xFrom_, float xTo_, StylePlus style = null)
        {
            if (style == null) style = _circuitStyles.Line;
            float xFrom = Mathf.Min(xFrom_, xTo_);
            float xTo = Mathf.Max(xFrom_, xTo_);
            style.Rect(new Rect(xFrom, y - 1f, xTo - xFrom, 2f), "", "");
        }

        /// <summary>
        /// Draws a 2-pixel-wide rectangle centred on x; the endpoints are ordered first so reversed
        /// ranges draw correctly.
        /// </summary>
        private void VerticalLine(float x, float yFrom_, float yTo_, StylePlus style = null)
        {
            if (style == null) style = _circuitStyles.Line;
            float yFrom = Mathf.Min(yFrom_, yTo_);
            float yTo = Mathf.Max(yFrom_, yTo_);
            style.Rect(new Rect(x - 1f, yFrom, 2f, yTo - yFrom), "", "");
        }

        /// <summary>
        /// The new component gets a default position of (20, 20) and is selected, so it can be
        /// moved straight away.
        /// </summary>
        public void AddANewComponent(Component newComponent)
        {
            newComponent.X.AlterDefault(20f);
            newComponent.Y.AlterDefault(20f);
            OurBoard.NewPackage(newComponent);
            SelectedComponent = newComponent;
        }

        public readonly Board OurBoard;
        private readonly M_Circuits _circuitStyles;

        private Component _selectedComponent;
        public AOutput _selectedAOutput;
        public BInput _selectedBInput;

        /// <summary>
        /// At scale 1, board units equal screen pixels; scale must stay nonzero because
        /// RemoveScaleAndOffset divides by it.
        /// </summary>
        public float scale = 1f;
        public float offsetX = 0f;
        public float offsetY = 0f;
        private int _dragging = 0;
        /// <summary>
        /// The last mouse position seen during a left-button drag; each pan step moves the offset
        /// by the change from it.
        /// </summary>
        private Vector2 _dragHookPosition = new Vector2(0f, 0f);
    }
}
