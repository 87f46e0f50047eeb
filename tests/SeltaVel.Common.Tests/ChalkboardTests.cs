/*
 * Tests the chalkboard's equation evaluator: a board whose entries A and B hold equations as text
 * in Us, worked out by Evaluate. The tests read EvaluatedResult, and Describe for the error text.
 * A targetter attached to a block passes a result on, for instance to Block height, which moves
 * the block. The chalkboard example command and its editor screen are checked through their
 * printed text, including the listed constants and functions with their markup.
 */
using Example.Host;
using SeltaVel.Common.ChalkBoards;
using SeltaVel.Ui.Displayer;
using UnityEngine;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class ChalkboardTests
	{
		[Fact]
		public void ChalkboardCommandEvaluatesListsTheContextAndTargets()
		{
			// Max(3,4)*2 gives 8 for A. A + Sin(90) then reads 8 and adds 1, since Sin takes
			// degrees, so target 1, Print, receives 9.
			string output = Run.Example("chalkboard", "Max(3,4)*2", "A + Sin(90)", "--target", "1");
			Assert.Contains("target Print called with 9\n", output);
			Assert.Contains("A = \"Max(3,4)*2\": result 8, =<b>8</b>\n", output);
			Assert.Contains("Targetted = \"A + Sin(90)\": result 9, =<b>9</b>\nB's target: 1 Print (Prints the result)\n", output);
			Assert.Contains("  <b>pi</b> = <color=cyan>3.1</color> (The constant pi)\n", output);
			Assert.Contains("  <b>Max</b> (<color=cyan>Double</color> <color=orange>a</color>, <color=cyan>Double</color> <color=orange>b</color>) - Returns the maximum of two values\n", output);
		}

		[Fact]
		public void AnEquationTypedIntoTheEditorEvaluatesAndReachesTheTargetListedInIndexOrder()
		{
			string output = Run.Example("ui", "chalkboard", "1", "A + 1", "--target", "2", "--set", "A", "Max(2,5)");
			GuiDisplayer.GetSingleton().CloseAllUis();
			Assert.Contains("#2 [choice] Block height (No link / Print / Block height)\n", output);
			Assert.Contains("--set A \"Max(2,5)\"\n=== Chalkboard Editor ===", output);
			// A becomes Max(2,5) = 5 and the unnamed equation A + 1 gives 6, which the Block
			// height target turns into a block y of 6.
			Assert.Contains("#1 [text] A = \"Max(2,5)\"\n=<b>5</b>\n#2 [choice] Block height (No link / Print / Block height)\n#3 [text]  = \"A + 1\"\n=<b>6</b>", output);
			Assert.Contains("target Block height called with 6: block at (0.00, 6.00, 0.00)", output);
		}

		[Theory]
		[InlineData("Foo(1)", "Unknown function 'Foo'")]
		[InlineData("Max(1)", "'Max' takes 2 arguments")]
		[InlineData("Sin(1, 2)", "'Sin' takes 1 argument")]
		[InlineData("C + 1", "Unknown variable 'C'")]
		[InlineData("A +", "Unexpected end of equation")]
		[InlineData("(1 + 2", "Unexpected end of equation")]
		[InlineData("1 2", "Unexpected '2'")]
		[InlineData("Max(1,)", "Unexpected ')'")]
		[InlineData(" ", "Nothing to equate")]
		public void ABadEquationGivesItsErrorAndEvaluatesToZero(string equation, string error)
		{
			var board = new ChalkBoard();
			board.B.Us = equation;
			board.Evaluate();
			Assert.Equal(error, board.B.Describe());
			Assert.Equal(0, board.B.EvaluatedResult);
		}

		/// <summary>
		/// Worked values: 2 + 3*4 - 6/2 = 11, and 1 - 2 - 3 = -4 from left to right. -(2+1) *
		/// -Max(1,2) = -3 * -2 = 6. Sin(90) + Acos(0) = 1 + 90 and Atan2(1, 0) / 3 = 90 / 3, so
		/// angles are in degrees. Round(2.5) * Ceil(-1.5) = 2 * -1 = -2, so halves round to even.
		/// If(-2, 5, 7) picks 5, so -2 counts as true.
		/// </summary>
		[Theory]
		[InlineData("If(-2, 5, 7)", 5)]
		[InlineData("Sin(90) + Acos(0)", 91)]
		[InlineData("Round(2.5) * Ceil(-1.5)", -2)]
		[InlineData("2 + 3 * 4 - 6 / 2", 11)]
		[InlineData("1 - 2 - 3", -4)]
		[InlineData("-(2 + 1) * -Max(1, 2)", 6)]
		[InlineData("Atan2(1, 0) / 3", 30)]
		public void EquationsFollowPrecedenceAndCallTheContext(string equation, double result)
		{
			var board = new ChalkBoard();
			board.A.Us = equation;
			board.Evaluate();
			// The 9 is the number of decimal places compared, which leaves room for rounding in
			// the trigonometric results.
			Assert.Equal(result, board.A.EvaluatedResult, 9);
		}

		[Fact]
		public void EquationsEvaluateInOrderAndReadNamesAnewEachTime()
		{
			var board = new ChalkBoard();
			board.A.Us = "B + 1";
			board.B.Us = "A + t";
			// A is evaluated first and reads B as 0, so A = 1 and B = 1 + t, where t is the game
			// time read before any tick.
			board.Evaluate();
			double t = SeltaVel.Core.Timing.GameTimer.Instance.GameTime;
			Assert.Equal((1, 1 + t), (board.A.EvaluatedResult, board.B.EvaluatedResult));
			// Two seconds later A reads the old B, giving 1 + t + 1 = 2 + t. B then reads the new
			// A and the new time t + 2, giving 2 + t + t + 2 = 4 + 2t.
			HostGame.Tick(2);
			board.Evaluate();
			Assert.Equal(2 + t, board.A.EvaluatedResult, 6);
			Assert.Equal(4 + 2 * t, board.B.EvaluatedResult, 6);
		}

		[Fact]
		public void NoLinkTakesTheResultWithoutCallingATargetAndAMissingIndexIsUntargetted()
		{
			var board = new ChalkBoard();
			var block = new HostBlock(Vector3.zero);
			var targetter = new HostTargetter();
			targetter.Attach(block, board.B);
			board.B.Us = "4";
			targetter.Us = 2;
			// Setting 2 and then 0 ends on No link, so the result 4 is not passed on and the block
			// stays at y 0.
			targetter.Us = 0;
			board.Evaluate();
			Assert.Equal(("No link", 0f), (targetter.GetName(), block.LocalPosition.y));
			// 7 names no target, which the targetter reports as Untargetted, and the block still
			// does not move.
			targetter.Us = 7;
			board.Evaluate();
			Assert.Equal(("Untargetted", 0f), (targetter.GetName(), block.LocalPosition.y));
		}
	}
}
