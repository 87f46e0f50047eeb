/*
 * Tests the circuit boards and the expression language. Some tests drive the example program
 * through Run.Example and match its printed text. Others build a board with Build, then for each
 * step advance the host clock with HostGame.Tick before calling Board.Run. The expression tests
 * put SomeMathFunctions and a Library into a Context, parse the text to reverse Polish notation
 * and compile it to a delegate.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Example.Commands;
using Example.Host;
using SeltaVel.Common.Circuits;
using UnityEngine;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class CircuitTests
	{
		[Fact]
		public void CircuitCommandWiresAndRunsABoardAndRefusesASelfLink()
		{
			// The last link, 2-2, joins a component to itself. The expected text shows only that
			// link refused, with a message, while the other links are made. Each tick line then
			// gives index, type, bracketed outputs and a label; the adder shows [5] from 2 + 3.
			string output = Run.Example("circuit", "--ticks", "2", "ConstantInput", "InputValue=2", "ConstantInput", "InputValue=3", "Adder", "Printer",
				"FormatString=sum {0}", "--", "0-2", "1-2", "2-3", "2-2");
			Assert.Contains("link 2-2 not made: Failure sound\ntick 1:\n  0 ConstantInput [2] 2\n  1 ConstantInput [3] 3\n  2 Adder [5] Σ\n  3 Printer [] sum 5\ntick 2:", output);
		}

		[Fact]
		public void ExpressionCommandEvaluatesReportsErrorsAndDocuments()
		{
			// With a = 2 and b = 3 the result 7 is 6 + 1, so Sin(90) gives 1: Sin takes degrees.
			Assert.Contains("a*b + Sin(90) = 7", Run.Example("expression", "a*b + Sin(90)", "2", "3"));
			Assert.Contains("(a = 0\nerror: Missing closing parenthesis", Run.Example("expression", "(a", "2"));
			// A NaN from Sqrt of a negative number passes through Sign and is printed as a result
			// rather than reported as an error.
			Assert.Contains("Sign(Sqrt(-1)) = NaN", Run.Example("expression", "Sign(Sqrt(-1))"));
			string docs = Run.Example("expression", "--docs");
			Assert.Contains("operators:\n", docs);
			Assert.Contains("<color=lime>number</color> <b>Sin</b>(<color=cyan>number</color> <color=orange>x</color>)\n    returns the sine of x", docs);
			Assert.Contains("object properties:\n  <color=lime>number</color> (<color=cyan>vector</color> <color=orange>v</color>)<b>.x </b>", docs);
		}

		[Fact]
		public void SavedBoardLoadsAndRunsToTheSameOutputs()
		{
			string file = Path.GetTempFileName();
			try
			{
				// The board mixes a RandomInput with feedback through a Pid, an Evaluator and an
				// Accumulator, so a reload that restored it wrongly would most likely print
				// different numbers.
				string saved = Run.Example("circuit", "--ticks", "3", "--save", file, "RandomInput", "RandomLimits=0,10", "ConstantInput", "InputValue=3", "Pid",
					"StandardFormPid.kP=2", "StandardFormPid.kI=1", "Evaluator", "Expression=a*b+1", "Accumulator", "--", "1-2", "0-2", "2-3", "1-3", "1-4");
				string loaded = Run.Example("circuit", "--ticks", "3", "--load", file);
				Assert.Contains("loaded 5 components", loaded);
				Assert.Contains("  3 Evaluator [", loaded);
				// Only the text from "tick 1:" on is compared, because the lines before it differ
				// between saving and loading (for example "loaded 5 components").
				Assert.Equal(saved.Substring(saved.IndexOf("tick 1:")), loaded.Substring(loaded.IndexOf("tick 1:")));
			}
			finally
			{
				File.Delete(file);
			}
		}

		private static Board Build(string board)
		{
			// Seeds before every build, so boards with random parts give the same numbers in each
			// test.
			CircuitCommands.Seed(1);
			return CircuitCommands.Build(board.Split(' ').ToList());
		}

		/// <summary>
		/// Output 0 of the board's last component after each tick.
		/// </summary>
		private static string Outputs(string board, int ticks)
		{
			var b = Build(board);
			var last = b.Packages.Last();
			return string.Join(" ", Enumerable.Range(0, ticks).Select(_ =>
			{
				HostGame.Tick(0.1f);
				b.Run();
				// Invariant culture with "0.###" keeps the decimal point a dot in any culture and
				// drops trailing zeros, so 4.40 prints as "4.4".
				return last.AOutputs[0].GetValue<float>().ToString("0.###", CultureInfo.InvariantCulture);
			}));
		}

		// The parts whose outputs feed an Evaluator must give it floats.
		[Theory]
		[InlineData("ConstantInput InputValue=2 ConstantInput InputValue=3 Adder -- 0-2 1-2", 1, "5")]
		[InlineData("Evaluator Expression=Vector(3,4,0) ConstantInput InputValue=2 Adder -- 0-2 1-2", 1, "7")]
		[InlineData("ConstantInput InputValue=2 ConstantInput InputValue=3 Multiply Multiplier=0.5 -- 0-2 1-2", 1, "3")]
		[InlineData("ConstantInput InputValue=7 Clamp MinMax=-1,4 -- 0-1", 1, "4")]
		[InlineData("ConstantInput InputValue=1 Accumulator ThresholdLimits=2.5,2.5 Differencer Evaluator Expression=a*2+1 -- 0-1 1-2 2-3", 4, "1 3 3 -3")]
		[InlineData("ConstantInput InputValue=1 Accumulator ThresholdLimits=1.5,1.5 Evaluator Expression=a*10+b -- 0-1 1-2 1-2", 3, "10 21 10")]
		[InlineData("ConstantInput InputValue=1 FuzzyThreshold ThresholdLimits=0.5,0.5 Evaluator Expression=a+1 -- 0-1 1-2", 1, "2")]
		[InlineData("ConstantInput InputValue=1 FuzzyThreshold ThresholdLimits=0.5,0.5 Above=false Evaluator Expression=a+1 -- 0-1 1-2", 1, "1")]
		[InlineData("ConstantInput InputValue=2 OneShot ResetTimeLimits=0.25,0.25 Evaluator Expression=a+1 -- 0-1 1-2", 4, "3 1 1 3")]
		[InlineData("ConstantInput InputValue=1 ConstantInput InputValue=3 Pid StandardFormPid.kP=2 StandardFormPid.kI=1 -- 0-2 1-2", 2, "4.4 4.8")]
		[InlineData("ConstantInput InputValue=3 ConstantInput InputValue=0.7 Switch FailValue=-1 -- 0-2 1-2", 1, "3")]
		[InlineData("ConstantInput InputValue=3 ConstantInput InputValue=0.5 Switch FailValue=-1 -- 0-2 1-2", 1, "-1")]
		[InlineData("RandomInput RandomLimits=4,4 Printer Clamp -- 0-1 1-2", 1, "4")]
		public void EachComponentRuns(string board, int ticks, string expected)
		{
			// Some expected values traced from the data: Multiply gives 2 * 3 * 0.5 = 3 and Clamp
			// cuts 7 to the top of -1..4. Each tick is 0.1 s, so the OneShot with a 0.25 s reset
			// passes 2 on tick 1 (2 + 1 = 3), then 0 on ticks 2 and 3 (0 + 1 = 1), and fires again
			// on tick 4. The Switch passes 3 when its second input is 0.7 but gives the FailValue
			// -1 when it is 0.5.
			Assert.Equal(expected, Outputs(board, ticks));
		}

		[Fact]
		public void APassRunsFeedersFirstOnceAndSkipsALoop()
		{
			// Adders 3 and 4 feed each other in a loop, so the pass skips them, and package 3 is
			// left untriggered.
			var b = Build("Adder ConstantInput InputValue=2 ConstantInput InputValue=3 Adder Adder -- 1-0 2-0 3-4 4-3");
			HostGame.Tick(0.1f);
			b.Run();
			Assert.Equal(5f, b.Packages[0].AOutputs[0].GetValue<float>());
			Assert.False(b.Packages[3].Triggered);
			((SeltaVel.Common.Circuits.ComponentTypes.Inputs.ConstantInput) b.Packages[1]).InputValue.Us = 10;
			// There is no clock tick before this second Run, and adder 0 still reads 5 although
			// its constant input is now 10.
			b.Run();
			Assert.Equal(5f, b.Packages[0].AOutputs[0].GetValue<float>());
			// The accumulator feeds the first adder both directly and through the last one, and still runs once.
			b = Build("Adder ConstantInput InputValue=1 Accumulator ThresholdLimits=100,100 Adder -- 2-0 3-0 1-2 2-3");
			HostGame.Tick(0.1f);
			b.Run();
			HostGame.Tick(0.1f);
			b.Run();
			// The accumulator adds 1 per pass, so 2 after two passes means it ran once per pass,
			// even though two paths lead from it to adder 0.
			Assert.Equal(2f, b.Packages[2].AOutputs[0].GetValue<float>());
		}

		[Fact]
		public void LinksTakeFreeNodesUpToTheCapAndAreUndoneWithTheirComponent()
		{
			// Link 1-2 is not made, because the accumulator keeps a single input and c0 already
			// holds it. Link 0-3 gives c0 a second output node instead of sharing its first.
			var b = Build("ConstantInput ConstantInput Accumulator Printer -- 0-2 1-2 0-3");
			var (c0, c1, acc, printer) = (b.Packages[0], b.Packages[1], b.Packages[2], b.Packages[3]);
			Assert.Single(acc.BInputs);
			Assert.Same(c0, acc.BInputs[0].OurOutput.Them.OurComponent);
			Assert.Equal(2, c0.AOutputs.Count);
			Assert.Same(c0.AOutputs[1], printer.BInputs[0].OurOutput.Them);
			// Removing c0 must unlatch the nodes on both sides of each of its links.
			b.RemovePackage(c0);
			Assert.False(acc.BInputs[0].OurOutput.IsLatched);
			Assert.False(c0.AOutputs[1].OurInputs.IsLatched);
		}

		public class Library
		{
			public int Calls;

			[Constant]
			[LocalPropertyScraped("k", "one, counted")]
			public float one()
			{
				Calls++;
				return 1;
			}

			/// <summary>
			/// This maps ".x" on a quaternion to its w, so in the tests FromEuler(0,0,0).x gives 1,
			/// not 0.
			/// </summary>
			[ObjectProperty("k", ".x", "the w of q", "q")]
			public float W(Quaternion q) => q.w;
		}

		private static object Evaluate(string expression, Library library = null)
		{
			var context = new Context();
			context.AddContext(new SomeMathFunctions());
			context.AddContext(library ?? new Library());
			var parser = new ParserAlt(new TokenizerAlt(expression, context));
			parser.ParseToReversePolishNotation();
			return parser.CompileToFunc(out Type _).DynamicInvoke();
		}

		[Theory]
		[InlineData("1+2*3", 7f)]
		[InlineData("(1+2)*3", 9f)]
		[InlineData("-2^2", -4f)]
		[InlineData("2^3^2", 512f)]
		[InlineData("1-2-3", -4f)]
		[InlineData("7%4+1", 4f)]
		[InlineData("2>1?10:20", 10f)]
		[InlineData("2<1?10:1>0?30:40", 30f)]
		[InlineData("Max(1,5,2)+If(0,1,2)", 7f)]
		[InlineData("(Vector(1,0,0)xVector(0,1,0)).z", 1f)]
		[InlineData("Vector(1,2,3).x+FromEuler(0,0,0).x", 2f)]
		public void OperatorsKeepTheirPrecedence(string expression, float expected)
		{
			// Traced cases: -2^2 = -4 because ^ binds tighter than unary minus; 2^3^2 = 2^9 = 512,
			// so ^ groups right; 1-2-3 = -4, so minus groups left; and If(0,1,2) takes its third
			// argument, so Max(1,5,2)+If(0,1,2) = 5 + 2 = 7.
			Assert.Equal(expected, (float) Evaluate(expression), 4);
		}

		[Fact]
		public void ConstantCallsAreFoldedWhenCompiled()
		{
			var library = new Library();
			var context = new Context();
			context.AddContext(library);
			context.AddContext(new SomeMathFunctions());
			var parser = new ParserAlt(new TokenizerAlt("one+one*2", context));
			parser.ParseToReversePolishNotation();
			var func = parser.CompileToFunc(out Type _);
			// Both calls to one are counted during compiling, and none when the delegate is
			// invoked, so constant calls are evaluated once each, when the expression is compiled.
			Assert.Equal(2, library.Calls);
			Assert.Equal(3f, func.DynamicInvoke());
			Assert.Equal(2, library.Calls);
		}

		[Theory]
		[InlineData("(1", "Missing closing parenthesis")]
		[InlineData("1)", "Missing opening parenthesis")]
		[InlineData("Sin 30", "Missing opening parenthesis after function")]
		[InlineData("1:2", "Missing first half of ternary operator")]
		[InlineData("1 $", "Unrecognised character $, 36")]
		public void BadExpressionsAreRefused(string expression, string error)
		{
			// The unrecognised-character message gives the character and its character code ('$'
			// is 36).
			Assert.Equal(error, Assert.Throws<ArgumentException>(() => Evaluate(expression)).Message);
		}
	}
}
