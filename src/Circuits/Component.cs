using System;
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Common.Circuits
{
	/// <summary>
	///     This is defines the part of a circuit board that displays a single component as well as holding
	///     the inherent logic of the circuit
	/// </summary>
	public abstract class Component : Position
	{
		public static ILocFile _locFile;

		public abstract string DescribeInput(int i);

		public abstract string DescribeOutput(int i);

		public abstract Guid ComponentTypeId { get; }

		public abstract string Description { get; }

		public abstract string DescribeOutputLink(int index);

		/// <summary>
		///     What do the inputs do?
		/// </summary>
		[LocalVariableScraped(900, "###Breadboards_Component.Attribute_Inputs", "Inputs", "")]
		public LinkListB BInputs { get; set; } = new LinkListB();

		/// <summary>
		///     What do the outputs do
		/// </summary>
		[LocalVariableScraped(901, "###Breadboards_Component.Attribute_Outputs", "Outputs", "")]
		public LinkListA AOutputs { get; set; } = new LinkListA();


		/// <summary>
		///     Some components don't compute until all the inputs are ready
		/// </summary>
		public bool Triggered { get; set; }

		public bool BeingTriggered { get; set; }


		static Component()
		{
			_locFile = Loc.GetFile("Breadboards_Component");
		}


		/// <summary>
		/// Clears every link this component takes part in: each output drops all the inputs latched
		/// to it, and each input drops the output feeding it. The node lists themselves are left as
		/// they are.
		/// </summary>
		public void Delete()
		{
			// We must unlink all our outputs
			foreach (AOutput output in AOutputs.Us)
			{
				output.OurInputs.UnlatchAll();
			}

			foreach (BInput input in BInputs.Us)
			{
				input.OurOutput.Unlatch();
			}
		}

		public virtual int MaxOutputs
		{
			get { return 3; }
		}

		public virtual int MinOutputs
		{
			get { return 0; }
		}

		public virtual int MaxInputs
		{
			get { return 1; }
		}

		public virtual int MinInputs
		{
			get { return 0; }
		}

		public Component()
		{
			BInputs.Component = this;
			AOutputs.Component = this;
		}

		/// <summary>
		///     If there's only one thing to be returned then returns that just that, null if it doesn't exist
		/// </summary>
		public BInput OnlyBInput
		{
			// The "only" in the name is not enforced; with two or more inputs this still returns
			// the first one.
			get { return (BInputs.Count >= 1) ? BInputs[0] : null; }
		}

		/// <summary>
		///     Returns the second input, null if it doesn't exist
		/// </summary>
		public BInput SecondBInput
		{
			get { return (BInputs.Count >= 2) ? BInputs[1] : null; }
		}

		/// <summary>
		///     If there's only one thing to be returned then returns that just that, null if it doesn't exist
		/// </summary>
		public AOutput OnlyAOutput
		{
			get { return (AOutputs.Count >= 1) ? AOutputs[0] : null; }
		}

		public T GetInputValue<T>(int index)
		{
			// An index past the end yields default(T) rather than throwing, so a missing input
			// reads as 0, false or null.
			if (BInputs.Count > index) return BInputs[index].GetValue<T>();
			return default(T);
		}

		public Type GetInputType(int index)
		{
			if (BInputs.Count > index) return BInputs[index].GetValueType();
			return null;
		}

		public float GetInputFloat(int index)
		{
			if (BInputs.Count > index) return BInputs[index].GetFloat();
			return 0;
		}

		/// <summary>
		/// Same lookup as GetInputFloat, but the false return tells a missing input apart from one
		/// that really reads 0.
		/// </summary>
		public bool TryGetInputFloat(int index, out float val)
		{
			if (BInputs.Count > index)
			{
				val = BInputs[index].GetFloat();
				return true;
			}

			val = 0;
			return false;
		}

		protected bool AtLeastTwoInputs
		{
			get { return BInputs.Count >= 2; }
		}

		protected bool AllInputsReady
		{
			// True on a component with no inputs, since All over an empty sequence succeeds.
			get { return BInputs.Us.All(t => t.ReadyToRun); }
		}

		public virtual bool AllInputsReadyOrNotLatched
		{
			get { return BInputs.Us.All(t => t.ReadyToRunOrNotLatched); }
		}

		/// <summary>
		///     Finds an unlatched input, adding a new one if needed. Does nothing if we've already reached our cap
		/// </summary>
		public BInput FindInputToLatchTo()
		{
			// Reuses the first input with no output latched before growing the list. Returns null
			// when all inputs are taken and MaxInputs is reached.
			var bInput = BInputs.Us.FirstOrDefault(t => !t.OurOutput.IsLatched);

			if (bInput == null)
			{
				if (BInputs.Count < MaxInputs)
				{
					// The new input's Index equals its list position, because Count is read before
					// the Add.
					bInput = new BInput(this, BInputs.Count);
					BInputs.Add(bInput);
				}
			}

			return bInput;
		}

		/// <summary>
		///     Grabs a free output, and latches it to an input of the given component
		/// </summary>
		/// <param name="connectThisToOurOutput"></param>
		public void LatchToOutput(Component connectThisToOurOutput)
		{
			// Only one link is made per call: the first free output is preferred, and a new output
			// is appended only while under MaxOutputs. When neither is possible, nothing is
			// latched.
			var firstOrDefault = AOutputs.Us.FirstOrDefault(t => !t.OurInputs.IsLatched);

			if (firstOrDefault != null)
			{
				// FindInputToLatchTo on the other component can return null when that component is
				// full, and that null is passed on to LatchToThis.
				firstOrDefault.OurInputs.LatchToThis(connectThisToOurOutput.FindInputToLatchTo());
			}

			else if (MaxOutputs > AOutputs.Count)
			{
				AOutputs.Add(new AOutput(this, AOutputs.Count));
				AOutputs.Us.Last().OurInputs.LatchToThis(connectThisToOurOutput.FindInputToLatchTo());
			}

			// Both sides are flushed, and this runs even when no link was made.
			AOutputs.ManualFlushChanges();
			connectThisToOurOutput.BInputs.ManualFlushChanges();
		}


		/// <summary>
		///     Finds an output to latch to. Does not create one if we've reached our cap
		/// </summary>
		public AOutput FindOutputToLatchTo()
		{
			var aOutput = AOutputs.Us.FirstOrDefault(t => !t.OurInputs.IsLatched);

			if (aOutput == null)
			{
				if (AOutputs.Count < MaxOutputs)
				{
					aOutput = new AOutput(this, AOutputs.Count);
					AOutputs.Add(aOutput);
				}
			}

			return aOutput;
		}


		public virtual bool Run()
		{
			return false;
		}


		protected void AssignToOutputs<T>(T value)
		{
			AOutputs.Us.ForEach(t => t.SetValue(value));
		}

		protected void AssignToOutputs(BInput input)
		{
			AOutputs.Us.ForEach(t => input.CopyToOutput(t));
		}

		protected void AssignToOutput<T>(int index, T value)
		{
			if (index < AOutputs.Count) AOutputs.Us[index].SetValue(value);
		}

		protected void AssignToOutput(int index, BInput input)
		{
			if (index < AOutputs.Count) input.CopyToOutput(AOutputs.Us[index]);
		}


		/// <summary>
		///     If your component features a texture (say for an image or output monitor) the board display
		///     will look this up. Return null if you wish to draw your own representation of the component
		/// </summary>
		public virtual Texture2D GetTexture()
		{
			return null;
		}

		/// <summary>
		///     Returns a string to display for the component. Empty by default
		/// </summary>
		public virtual string GetString()
		{
			return "";
		}

		/// <summary>
		///     Sometimes you just want to create an input without bothering to bind it to a parameter
		/// </summary>
		/// <param name="sync"></param>
		/// <returns></returns>
		public BInput CreateInput(bool sync = false)
		{
			// The index is taken from Count before the add, so it matches the new input's position
			// in the list.
			var bInput = new BInput(this, BInputs.Count);

			// With sync the item goes through the list's own Add. Otherwise it is put straight
			// into the backing list, and that path is the one this method takes by default.
			if (sync)
			{
				BInputs.Add(bInput);
			}
			else
			{
				BInputs.Us.Add(bInput);
			}


			return bInput;
		}

		/// <summary>
		///     Sometimes you just want to create an output without bothering to bind it to a parameter
		/// </summary>
		/// <param name="sync"></param>
		/// <returns></returns>
		public AOutput CreateOutput(bool sync = false)
		{
			var aOutput = new AOutput(this, AOutputs.Count);

			if (sync)
			{
				AOutputs.Add(aOutput);
			}
			else
			{
				AOutputs.Us.Add(aOutput);
			}


			return aOutput;
		}


		/// <summary>
		///     Populates the edit panel with anything you need. By default, it only sizes the segment.
		/// </summary>
		/// <param name="segment">A small screen to display content on</param>
		/// <param name="displayer">The board display itself</param>
		public virtual void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
		{
			segment.Resize(4, 4);
		}


		/// <summary>
		///     Populates the edit panel with anything you need. By default, it gives you the ability to delete it
		/// </summary>
		/// <param name="segment">A small screen to display content on</param>
		/// <param name="displayer">The board display itself</param>
		public virtual void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment,
			CircuitBoardDisplay displayer)
		{
			segment.Resize(2, 2);

			CreateDeleteButton(segment, displayer);
		}


		/// <summary>
		///     This button is so common that we've added it as a bog standard method.
		/// </summary>
		/// <param name="segment"></param>
		/// <param name="displayer"></param>
		protected void CreateDeleteButton(IScreenSegment segment, CircuitBoardDisplay displayer)
		{
			segment.AddInterpretter(new SubjectiveButton<Component>(this,
				M.m<Component>(I => _locFile.Get("Button_DeleteComponent", "Delete component", true)),
				M.m<Component>(new ToolTip(
					_locFile.Get("Button_DeleteComponent_Tip",
						"Delete this component (you can also press 'del' on the keyboard to do this)", true), 200f)),
				null,
				delegate(Component I)
				{
					displayer.OurBoard.RemovePackage(this);
					displayer.SelectedComponent = null;
				})
			{
				TextColor = M.m<Component>(I => Color.red)
			});
		}


		/// <summary>
		///     This button is so common that we've added it as a bog standard method.
		/// </summary>
		/// <param name="segment"></param>
		/// <param name="displayer"></param>
		public void CreateAddInputButton(IScreenSegment segment, CircuitBoardDisplay displayer)
		{
			segment.AddInterpretter(new SubjectiveButton<Component>(this,
				M.m<Component>(I =>
					_locFile.Format("Button_AddInput", "Add {0} input",
						Core.Help.Strings.FirstSecondThirdEtc(I.BInputs.Count + 1))),
				M.m<Component>(new ToolTip(
					_locFile.Get("Button_AddInput_Tip", "Add (and select) an input node", true), 200f)),
				null,
				delegate(Component I)
				{
					// MaxInputs is checked again on click because the button stays clickable when
					// greyed out, and a click then only plays the failure sound.
					if (I.BInputs.Count < I.MaxInputs)
					{
						displayer.SelectedBInput = CreateInput(true);
					}
					else Core.UiSounds.GUISoundManager.GetSingleton().PlayFailure();
				})
			{
				// Grey means the cap has been reached; the colour is re-evaluated from the current
				// count each time it is read.
				TextColor = M.m<Component>(I => I.BInputs.Count < I.MaxInputs ? Color.white : Color.gray)
			});
		}


		/// <summary>
		///     This button is so common that we've added it as a bog standard method.
		/// </summary>
		/// <param name="segment"></param>
		/// <param name="displayer"></param>
		public void CreateAddOutputButton(IScreenSegment segment, CircuitBoardDisplay displayer)
		{
			segment.AddInterpretter(new SubjectiveButton<Component>(this,
				M.m<Component>(I =>
					_locFile.Format("Button_AddOutput", "Add {0} output",
						Core.Help.Strings.FirstSecondThirdEtc(I.AOutputs.Count + 1))),
				M.m<Component>(new ToolTip(
					_locFile.Get("Button_AddOutput_Tip", "Add (and select) an output node", true), 200f)),
				null,
				delegate(Component I)
				{
					if (I.AOutputs.Count < I.MaxOutputs)
					{
						displayer.SelectedAOutput = CreateOutput(true);
					}
					else Core.UiSounds.GUISoundManager.GetSingleton().PlayFailure();
				})
			{
				TextColor = M.m<Component>(I => I.AOutputs.Count < I.MaxOutputs ? Color.white : Color.gray)
			});
		}

		/// <summary>
		///     Gets the exact position of the output
		/// </summary>
		/// <param name="theOutput"></param>
		/// <returns></returns>
		public Vector2 OutputXy(AOutput theOutput)
		{
			var ii = theOutput.Index;
			// The x is half the component width right of X plus one node width, and the y is the
			// node's centre. For example, X=50, Width=25, node width 10 gives x = 72.5.
			return new Vector2(X + (Width / 2f) + theOutput.Width,
				DownBy + GetMeasure(ii, AOutputs.Count, theOutput.Height, (int)(float)Height) + (theOutput.Height / 2f));
		}

		/// <summary>
		///     Gets the exact position of the input
		/// </summary>
		/// <param name="theInput"></param>
		/// <returns></returns>
		public Vector2 InputXy(BInput theInput)
		{
			var ii = theInput.Index;
			// This sits one node width left of the component's left edge, which is InBy.
			return new Vector2(InBy - theInput.Width,
				DownBy + GetMeasure(ii, BInputs.Count, theInput.Height, (int)(float)Height) + (theInput.Height / 2f));
		}

		/// <summary>
		///     Removes an output and recalculates the secondary index of all those that follow
		/// </summary>
		/// <param name="output"></param>
		public void RemoveOutput(AOutput output)
		{
			// Nothing happens at or below MinOutputs; the output is not removed and its links are
			// kept.
			if (MinOutputs < AOutputs.Count)
			{
				output.OurInputs.UnlatchAll();
				AOutputs.Remove(output);

				// The outputs after the removed slot shift down by one, so each Index is
				// decremented to keep Index equal to list position. Layout and serialised order
				// both rely on this.
				for (var ii = output.Index; ii < AOutputs.Count; ii++)
				{
					AOutputs[ii].Index--;
				}
			}
		}

		/// <summary>
		///     Removes an input and recalculates the secondary index of all those that follow
		/// </summary>
		/// <param name="bInput"></param>
		public void RemoveInput(BInput bInput)
		{
			if (MinInputs < BInputs.Count)
			{
				bInput.OurOutput.Unlatch();
				BInputs.Remove(bInput);

				// Keeps Index equal to list position after the removal, as RemoveOutput does.
				for (var ii = bInput.Index; ii < BInputs.Count; ii++)
				{
					BInputs[ii].Index--;
				}
			}
		}
	}

	public abstract class InOutBase
	{
		public Component OurComponent;
		public Guid OurGuid { get; set; }

		public int Width = 10;
		public int Height = 6;

		/// <summary>
		/// This is expected to equal the item's position in its owning list; the add and remove
		/// methods in Component keep it in step.
		/// </summary>
		public int Index = 0;

		protected InOutBase(Component ourComponent, int index)
		{
			OurComponent = ourComponent;
			Index = index;
			OurGuid = Guid.NewGuid();
		}
	}
}
