/*
 * Tests the circuit board screen and the maths documentation screen, through the ui example
 * command and through a FullCircuitUi opened directly. Boards are described as space-separated
 * words: settings, then component names each followed by their own settings, then -- and links
 * such as 0-1. Press finds a control by its text, and a second argument of true makes it a
 * right-click. ToText renders the screen as text, and the tests check what the editors show and
 * whether an input's OurOutput is latched.
 */
using System.Linq;
using Example.Commands;
using SeltaVel.Common.Circuits;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Ui.Displayer;
using SeltaVel.Ui.Tips;
using UnityEngine;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class CircuitUiTests
	{
		[Fact]
		public void CircuitScreenDrawsTheBoardAndEditsSelectsAndAddsComponents()
		{
			string output = Run.Example("ui", "circuit", "--select", "0", "GridEnabled=false", "ConstantInput", "InputValue=2", "X=20", "Printer", "X=120", "--", "0-1",
				"--set", "Constant value", "7", "--press", "Sum");
			Assert.Contains("=== Circuit board ===\nGUILayout.BeginArea", output);
			// Socket buttons are named from position and socket, such as 20,50output0 for the
			// constant's first output at x 20; the link label's tooltip adds link to that name.
			Assert.Contains("#1 [button] 2\n#2 [button] 20,50output0\n#3 [button] \"2\"\n#4 [button] 120,50input0\nGUI.Label (x:66.50, y:32.50, width:7.00, height:16.00) \"2\" tooltip \"20,50output0link\"", output);
			Assert.Contains("=== Editor ===\n-- Constant Editor --\n#5 [slider] Constant value is 2 = 2 (-10000 .. 10000)\n-- Constant Common Editor --\n#6 [button] Delete component", output);
			Assert.Contains("--set Constant value \"7\"\n=== Circuit board ===\nGUILayout.BeginArea", output);
			Assert.Contains("#1 [button] 7\n", output);
			Assert.Contains("-- Sum Editor --", output);
			// --press Sum adds an Adder as component 2, and one tick carries the new constant 7
			// through to the printer.
			Assert.Contains("after a tick:\n  0 ConstantInput [7] 7\n  1 Printer [] \"7\"\n  2 Adder [0] Σ", output);
		}

		[Fact]
		public void DocsScreenListsTheEvaluatorsFourTables()
		{
			string output = Run.Example("ui", "docs");
			Assert.Contains("=== Maths evaluator documentation ===\n-- Constants/Inputs --\n<color=lime>number</color> <b>Pi </b>\nthe constant pi", output);
			Assert.Contains("<b>a </b>\nthe value of the first input of the breadboard component", output);
			Assert.Contains("-- Functions --\n<color=lime>number</color> <b>Sin</b>", output);
			Assert.Contains("-- Properties --\n<color=lime>number</color> (<color=cyan>vector</color> <color=orange>v</color>)<b>.x </b>", output);
			Assert.Contains("-- Operators --\n", output);
			Assert.DoesNotContain("setOutput", output);
		}

		/// <summary>
		/// Closes any UI left open by an earlier test first, since the displayer is a singleton;
		/// the board text is split on single spaces.
		/// </summary>
		private static (Board, FullCircuitUi) Open(string board)
		{
			GuiDisplayer.GetSingleton().CloseAllUis();
			var b = CircuitCommands.Build(board.Split(' ').ToList());
			var ui = new FullCircuitUi(b);
			ui.ActivateGui();
			return (b, ui);
		}

		[Fact]
		public void ALinksLabelTipDescribesTheOutputFeedingIt()
		{
			var (_, ui) = Open("GridEnabled=false ConstantInput X=20 Printer X=120 -- 0-1");
			try
			{
				// GUI.tooltip is static, so setting it here stands for hovering over the link
				// label. The finally block resets it and closes the UI so later tests start clean.
				GUI.tooltip = "20,50output0link";
				ui.ToText();
				Assert.Equal("A constant", TipDisplayer.Instance.Current);
			}
			finally
			{
				GUI.tooltip = "";
				GuiDisplayer.GetSingleton().CloseAllUis();
			}
		}

		[Fact]
		public void EditorsFollowTheSelectionAndShowOnlyWhatApplies()
		{
			var (b, ui) = Open("GridEnabled=false ConstantInput X=20 Printer X=120 -- 0-1");
			// Selecting the printer's input opens its editor, which offers Remove linkage only
			// while the input is linked.
			Assert.True(ui.Press("120,50input0"));
			Assert.Contains("-- Input editor --\nThe input to be displayed\n#5 [button] Remove linkage\n#6 [button] Delete this input\n", ui.ToText());
			Assert.True(ui.Press("Remove linkage"));
			Assert.False(b.Packages[1].BInputs[0].OurOutput.IsLatched);
			Assert.Contains("-- Input editor --\nThe input to be displayed\n#5 [button] Delete this input\n", ui.ToText());
			// The printer's button is labelled with its text in quotes, here empty.
			Assert.True(ui.Press("\"\""));
			Assert.Contains("-- Printer Editor --\n#5 [slider] Icon width", ui.ToText());
			// 1 is the constant's button, labelled with its value.
			Assert.True(ui.Press("1"));
			string text = ui.ToText();
			Assert.Contains("-- Constant Editor --\n#5 [slider] Constant value is 1", text);
			Assert.DoesNotContain("Icon width", text);
			Assert.Contains("-- Select an input to edit it --", text);
			// With the constant selected, right-clicking the printer links it again.
			Assert.True(ui.Press("\"\"", true));
			Assert.True(b.Packages[1].BInputs[0].OurOutput.IsLatched);
			GuiDisplayer.GetSingleton().CloseAllUis();
		}

		[Fact]
		public void RightClickingAnInputWithAFullComponentSelectedMakesNoLink()
		{
			var (b, ui) = Open("GridEnabled=false RandomInput X=20 Printer X=120 Adder X=220 -- 0-1");
			// #1 selects the first button, the RandomInput; right-clicking the adder's input at
			// 220,50 must then leave that input unlinked.
			ui.Press("#1");
			Assert.True(ui.Press("220,50input0", true));
			Assert.False(b.Packages[2].BInputs[0].OurOutput.IsLatched);
			GuiDisplayer.GetSingleton().CloseAllUis();
		}
	}
}
