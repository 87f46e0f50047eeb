/*
 * Evaluates a user-written expression over up to five inputs and writes the result to the outputs.
 * Whenever Expression changes, the text is wrapped as setOutput(expression) and parsed to reverse
 * Polish notation. When the parser reports it needs recompiling, Run compiles the parse into an
 * Action, then invokes that Action once per ready run. The nested MyLibrary class supplies the
 * names an expression can use: a to e read inputs 0 to 4, output reads back an output, and the
 * setOutput overloads route values to outputs. A parse failure falls back to setOutput(0), and a
 * compile failure falls back to an action that writes 0.
 */
using System;
using System.Reflection;
using UnityEngine;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Widgets;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Texts;
using SeltaVel.Ui.Examples;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Circuits.ComponentTypes{
	[LocalBoardComponentScraped("###Breadboards_Components_Evaluator.Attribute_MathsEvaluator","Maths Evaluator", "Evaluates a custom mathematical equation " +
		"(using variables to represent up to five inputs) and writes the result to the outputs.")]
	public class Evaluator : Component	{
		public static ILocFile
			_locFile =
				Loc
					.GetFile("Breadboards_Components_Evaluator");

		public override Guid ComponentTypeId => new("7cf3b706-757e-428a-bb45-454a17ed710a");

		public override string Description => _locFile.Get("String_Description", "Evaluates a mathematical expression of your choice using up to 5 inputs. It assigns the result to all outputs");

		public override string GetString(){
			return Expression.Us;
		}

		public override string DescribeInput(int i)		{
			switch (i)
			{
				case 0:
					return _locFile.Get("Return_VariableNameA", "variable name 'a'");
				case 1:
					return _locFile.Get("Return_VariableNameB", "variable name 'b'");
				case 2:
					return _locFile.Get("Return_VariableNameC", "variable name 'c'");
				case 3:
					return _locFile.Get("Return_VariableNameD", "variable name 'd'");
				case 4:
					return _locFile.Get("Return_VariableNameE", "variable name 'e'");
				default:
					return "";
			}
		}

		public override string DescribeOutput(int i)		{
			return _locFile.Get("Return_ValueEvaluated", "The value evaluated from the expression outputs here");
		}

		public override string DescribeOutputLink(int index)		{
			return _locFile.Get("Return_EvaluatedResult", "Evaluated result");
		}

		[VariableModifier(SaveModifier.SavingBreadBoardsMustMatch)]
		[VariableAttribute(0, "The expression to be evaluated")]
		public VarString Expression { get; set; } = new VarString("a * b");

		TokenizerAlt _tokenizer;
		Context _context;
		ParserAlt _parser;
		MethodInfo _connectToOuputMethodInfo;
		Action _updateOutput;
		

		public Evaluator()		{
			// Order matters: the context must hold the math functions and MyLibrary before the
			// tokenizer is built from it, and the parser is built from the tokenizer.
			_context = new Context();
			_context.AddContext(new SomeMathFunctions());
			_context.AddContext(new MyLibrary(this));
			_tokenizer = new TokenizerAlt(_context);
			_parser = new ParserAlt(_tokenizer);
			_connectToOuputMethodInfo = GetType().GetMethod("ConnectToOutput");
			// Registered after the parser exists, because ExpressionChanged feeds both the
			// tokenizer and the parser.
			Expression.SetChangeAction(ExpressionChanged, true);
			Width.AlterDefault(200);
			CreateOutput();
			CreateInput();
		}

		/// <summary>
		/// Gives expressions access to this component. Methods such as a, b and output become names
		/// usable in the expression text, and each GenericReturn attribute names the TypeOf method
		/// that reports the matching input's type.
		/// </summary>
		class MyLibrary		{
			public readonly Evaluator _component;

			public MyLibrary(Evaluator component)			{
				_component = component;
			}

			[GenericReturn("TypeOfA")]
			[LocalPropertyScraped("###Breadboards_Components_Evaluator.Attribute_FirstInputOf", "the value of the first input of the breadboard component")]
			public InputType a<InputType>()			{
				return _component.GetInputValue<InputType>(0);
			}

			public Type TypeOfA()			{
				return _component.GetInputType(0);
			}

			[GenericReturn("TypeOfB")]
			[LocalPropertyScraped("###Breadboards_Components_Evaluator.Attribute_SecondInputOf", "the value of the second input of the breadboard component")]
			public InputType b<InputType>()			{
				return _component.GetInputValue<InputType>(1);
			}

			public Type TypeOfB()			{
				return _component.GetInputType(1);
			}

			[GenericReturn("TypeOfC")]
			[LocalPropertyScraped("###Breadboards_Components_Evaluator.Attribute_ThirdInputOf", "the value of the third input of the breadboard component")]
			public InputType c<InputType>()			{
				return _component.GetInputValue<InputType>(2);
			}

			public Type TypeOfC()			{
				return _component.GetInputType(2);
			}

			[GenericReturn("TypeOfD")]
			[LocalPropertyScraped("###Breadboards_Components_Evaluator.Attribute_FourthInputOf", "the value of the fourth input of the breadboard component")]
			public InputType d<InputType>()			{
				return _component.GetInputValue<InputType>(3);
			}

			public Type TypeOfD()			{
				return _component.GetInputType(3);
			}

			[GenericReturn("TypeOfE")]
			[LocalPropertyScraped("###Breadboards_Components_Evaluator.Attribute_FifthInputOf", "the value of the fifth input of the breadboard component")]
			public InputType e<InputType>()			{
				return _component.GetInputValue<InputType>(4);
			}

			public Type TypeOfE()			{
				return _component.GetInputType(4);
			}

			[ExcludeFromDocumentation]
			[EmptyMethod(1)]
			public T0 setOutput<T0>(T0 value0)			{
				_component.AssignToOutput<T0>(0, value0);
				_component.AssignToOutputs<T0>(value0);
                return value0;
			}

			[ExcludeFromDocumentation]
			[EmptyMethod(2)]
			public T0 setOutput<T0, T1>(T0 value0, T1 value1)			{
				_component.AssignToOutput<T0>(0, value0);
				_component.AssignToOutput<T1>(1, value1);
				_component.AssignToOutputs<T0>(value0);
                return value0;
			}

			[ExcludeFromDocumentation]
			[EmptyMethod(3)]
			public T0 setOutput<T0, T1, T2>(T0 value0, T1 value1, T2 value2)			{
				_component.AssignToOutput<T0>(0, value0);
				_component.AssignToOutput<T1>(1, value1);
				_component.AssignToOutput<T2>(2, value2);
				_component.AssignToOutputs<T0>(value0);
                return value0;
			}

			[ExcludeFromDocumentation]
			[EmptyMethod(4)]
			public T0 setOutput<T0, T1, T2, T3>(T0 value0, T1 value1, T2 value2, T3 value3)			{
				_component.AssignToOutput<T0>(0, value0);
				_component.AssignToOutput<T1>(1, value1);
				_component.AssignToOutput<T2>(2, value2);
				_component.AssignToOutput<T3>(3, value3);
				_component.AssignToOutputs<T0>(value0);
                return value0;
			}

			[ExcludeFromDocumentation]
			[EmptyMethod(5)]
			public T0 setOutput<T0, T1, T2, T3, T4>(T0 value0, T1 value1, T2 value2, T3 value3, T4 value4)			{
				_component.AssignToOutput<T0>(0, value0);
				_component.AssignToOutput<T1>(1, value1);
				_component.AssignToOutput<T2>(2, value2);
				_component.AssignToOutput<T3>(3, value3);
				_component.AssignToOutput<T4>(4, value4);
				_component.AssignToOutputs<T0>(value0);
                return value0;
			}

			[LocalMethodScraped("###Breadboards_Components_Evaluator.Attribute_ValueOfOutput", 
				"The value of output i of this components at the previous frame. 0 if it wasn't a number",
				new string[] {"i"})]
			public float output(float i)			{
				// Expressions number outputs from 1, so output(1) reads AOutputs[0]. The float is
				// truncated: output(2.7) reads index 1, while output(0) or any number past the
				// last output returns 0.
				int index = (int)i-1;
				if (index >= 0 && index < _component.AOutputs.Count)
				{
					return _component.AOutputs.Us[index].GetValue<float>();
				} else return 0;
			}
		}

		void ExpressionChanged(string newExpression, string arg2, ChangeFunctionCallType arg3)		{
			try {
				// Wrapping the text means the parser always sees a call to setOutput, so the
				// result is routed through MyLibrary.
				_tokenizer.SetString($"setOutput({newExpression})");
				_parser.ParseToReversePolishNotation();
			}
			catch {
				// On any tokenize or parse exception, the parser is cleared and given
				// setOutput(0). The component then still has a valid parse and outputs 0 until the
				// expression is edited.
				_parser.Clear();
				_tokenizer.SetString("setOutput(0)");
				_parser.ParseToReversePolishNotation();
			}
		}
	
		public override bool Run()		{
			if (AllInputsReadyOrNotLatched)			{
				// Compiles only after a change; otherwise the cached _updateOutput runs again.
				if (_parser.NeedsRecompiling())			{
					try
					{
						_updateOutput = _parser.CompileToAction();
					}
					catch
					{
						// A compile failure becomes an action that writes 0 to the outputs. The
						// failing expression is not retried until the parser asks for recompiling
						// again.
						_updateOutput = () =>
						{
							AssignToOutputs<float>(0);
						};
					}
				}
				// Null-conditional, because _updateOutput stays null until a compile has been
				// attempted.
				_updateOutput?.Invoke();
				return true;
			}
			
			return false;		}

		/// <summary>
		/// Wraps a value-producing delegate in an Action that writes its result through
		/// AssignToOutputs.
		/// </summary>
		Action ConnectToOutput<T>(Func<T> del)		{
			return () => AssignToOutputs(del());
		}

        public override int MinOutputs =>
            1;

		public override int MaxOutputs =>
			5;

		public override int MinInputs =>
			1;

		public override int MaxInputs =>
			5;

		/// <summary>
		/// Opens a documentation window built from _context, so it lists the functions and
		/// operators registered in the constructor.
		/// </summary>
		public void ShowDocumentation()
        {
			new ContextDocumentationUi(_context).ActivateGui();
        }

        public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
		{
			segment.Resize(1, 10);
			segment.AddInterpretter(TextInput<Evaluator>.Quick(this, M.m<Evaluator>(I => I.Expression.Us), _locFile.Get("Input_Expression", "Expression:"), new ToolTip(_locFile.Get("Input_Expression_Tip", "Write the expression you want to evaluate here")), (I, s) => I.Expression.Us = s));
			segment.AddInterpretter(SubjectiveButton<Evaluator>.Quick(this, _locFile.Get("Button_ShowDocumentation", "Show documentation"), new ToolTip(_locFile.Get("Button_ShowDocumentation_Tip", "Shows all the functions and operators vailable in the maths evaluator")), I => I.ShowDocumentation()));
		}


		public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
		{
			base.PopulateStandardSegment(segment, displayer);
			CreateAddOutputButton(segment, displayer);
			CreateAddInputButton(segment, displayer);
			CreateWidthAdjuster(segment);
		}
	}
}
