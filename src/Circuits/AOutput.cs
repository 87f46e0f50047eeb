/*
 * An output keeps its current value in a Box, a typed holder whose reference is shared with every
 * input latched to it, so inputs read what the output last wrote without a copy step. SetValue
 * updates that box in place when the type is unchanged. When the type changes it makes a new
 * Box<T> and hands it to each latched input. The OurInputs latch callbacks keep both ends of a
 * link in step, give a newly latched input the current box, and clear it on removal.
 */
using System.Linq;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Widgets;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Circuits
{
    /// <summary>
    /// Non-generic base, so outputs and inputs can hold and copy a value without knowing its type.
    /// </summary>
    public abstract class Box
    {
        public abstract void CopyValueTo(AOutput output);

        public abstract System.Type GetValueType();

        public abstract string GetValueString();
    }
    public class Box<T> : Box
    {
        public T Value;

        public Box(T initialValue = default) 
        {
            Value = initialValue;
        }

        /// <summary>
        /// Calling SetValue with T makes the target output hold a Box of the same T.
        /// </summary>
        public override void CopyValueTo(AOutput output)
        {
            output.SetValue(Value);
        }

        public override System.Type GetValueType()
        {
            return typeof(T);
        }

        public override string GetValueString()
        {
            // Only floats are special-cased: they are rounded through Rounding.R2 before printing,
            // and other types use their own ToString.
            switch (this)
            {
                case Box<float> v:
                    return
                        Core.Help.Rounding.R2(v.Value)
                            .ToString();

                default:
                    return Value.ToString();
            }
        }
    }
    public class AOutput : InOutBase
    {
        public static ILocFile _locFile = Localisation.Loc.GetFile("Breadboards_AOutput");
        
        private Box _box;
        /// <summary>
        /// Frame of the last accepted SetValue; used by both the once-per-frame rule and
        /// CurrentlyActive.
        /// </summary>
        private ulong _frameSet;
        
        public GenericLatchWithMany<BInput> OurInputs { get; private set; }

        public AOutput(Component ourComponent, int index) : base(ourComponent, index)
        {
            OurInputs = new GenericLatchWithMany<BInput>(t =>
            {
                t.OurOutput.LatchToThis(this);
                t.SetBox(_box);
            }, t =>
            {
                t.OurOutput.Unlatch(this);
                t.SetBox(null);
            });
        }

        /// <summary>
        /// True in the frame of the last write and the next one: set at frame 100, it reads true at
        /// 100 and 101, and false from 102. Before any write _frameSet is 0, so it also reads true
        /// in frames 0 and 1.
        /// </summary>
        public bool CurrentlyActive => GameTimer.Instance.FrameCounter - _frameSet <= 1;

        public string ToolTipCode => OurComponent.ToolTipId + "output" + Index;

        public void SetValue<T>(T value)
        {
            // Only the first write in a frame takes effect; later writes in that frame are
            // dropped.
            if (GameTimer.Instance.FrameCounter == _frameSet) return;
            _frameSet = GameTimer.Instance.FrameCounter;
            // With the same type the box is mutated in place, so inputs already holding it see the
            // new value.
            if (_box is Box<T> gateBox)
            {
                gateBox.Value = value;
                return;
            }
            _box = new Box<T>(value);
            foreach (var input in OurInputs.Them)
                input.SetBox(_box);
        }
        
        public T GetValue<T>()
        {
            if (_box == null) return default;
            // Needs an exact type match with no conversion: a box holding an int, read as
            // GetValue<float>, yields 0.
            return _box.GetValueType() == typeof(T) ? ((Box<T>) _box).Value : default;
        }

        public void ConnectTo(BInput inputToConnectTo)
        {
            // Links both sides, then flushes this component's outputs and the target component's
            // inputs so the link is applied.
            OurInputs.LatchToThis(inputToConnectTo);
            inputToConnectTo.OurOutput.LatchToThis(this);
            OurComponent.AOutputs.ManualFlushChanges();
            inputToConnectTo.OurComponent.BInputs.ManualFlushChanges();
        }
        
        public virtual void PopulateSegment(CircuitOutputEditorSegment segment, CircuitBoardDisplay displayer)
        {
            segment.Resize(2, 2);

            segment.AddInterpretter(SubjectiveDisplay<AOutput>.Quick(this, M.m<AOutput>(I => I.OurComponent.DescribeOutput(I.Index)), _locFile.Get("Display_DescriptionOfThisOutput", "The description of this output")));

            var button = segment.AddInterpretter(SubjectiveButton<AOutput>.Quick(this, _locFile.Get("Button_RemoveLinkage", "Remove linkage"),
                new ToolTip(_locFile.Get("Button_RemoveLinkage_Tip", "Remove the link from this output to the linked inputs")), I =>
                {
                    // The inputs are listed before the links are removed, and flushed after.
                    var inputs = I.OurInputs.Them.ToList();

                    // The copy is needed because after UnlatchAll the latch no longer lists these
                    // inputs, yet each one's component still has to be flushed.
                    I.OurInputs.UnlatchAll(); //Remove our links
                    foreach (var input in inputs) //Update our Input's links
                    {
                        input.OurComponent.BInputs.ManualFlushChanges();
                    }
                    OurComponent.AOutputs.ManualFlushChanges(); //Apply the change 
                }));
            button.SetConditionalDisplayFunction(() => OurInputs.IsLatched);

            var button2 = segment.AddInterpretter(SubjectiveButton<AOutput>.Quick(this, _locFile.Get("Button_DeleteThisOutput", "Delete this output"),
                new ToolTip(_locFile.Get("Button_DeleteThisOutput_Tip", "Remove the output entirely")), I =>
                {
                    I.OurComponent.RemoveOutput(I);
                    // Clears the selection so the display does not keep pointing at the removed
                    // output.
                    displayer.SelectedAOutput = null;
                }
            ));
            // With MinOutputs 1, two outputs show this button and one output hides it.
            button2.SetConditionalDisplayFunction(() => OurComponent.MinOutputs < OurComponent.AOutputs.Count);
        }
    }
}
