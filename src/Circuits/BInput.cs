/*
 * An input reads the Box handed to it by the output it is latched to, so its getters see that
 * output's latest value. When no output is latched, every getter returns a default: zero, empty or
 * false. The generic getters need the exact stored type, while GetFloat, GetVector3 and
 * GetQuaternion convert between numeric, vector and rotation types. The latch callbacks add this
 * input to the output's input list and remove it again, and PopulateSegment builds the editor
 * panel.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Widgets;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Common.Circuits
{

    public class BInput : InOutBase
    {
        public static ILocFile _locFile = Localisation.Loc.GetFile("Breadboards_BInput");
        
        private Box _box;
        
        public GenericLatch<AOutput> OurOutput { get; private set; }
        /// <summary>
        /// Guid.Empty when nothing is linked.
        /// </summary>
        public Guid TheirGuid => OurOutput.IsLatched ? OurOutput.Them.OurGuid : Guid.Empty;

        public Guid TheirGuidTemp { get; internal set; }

        public bool ReadyToRun
        {
            get
            {
                if (!OurOutput.IsLatched) return false;
                return OurOutput.Them.OurComponent.Triggered;
            }
        }

        /// <summary>
        /// Same as ReadyToRun, except that an unlinked input counts as ready.
        /// </summary>
        public bool ReadyToRunOrNotLatched
        {
            get
            {
                if (!OurOutput.IsLatched) return true;

                return OurOutput.Them.OurComponent.Triggered;
            }
        }

        public string ToolTipCode => OurComponent.ToolTipId + "input" + Index;

        public void SetBox(Box box)
        {
            _box = box;
        }

        public T GetValue<T>()
        {
            if (!OurOutput.IsLatched) return default;
            return _box is Box<T> gateBox ? gateBox.Value : default;
        }

        /// <summary>
        /// Unlike GetValue, this separates a stored default from no value: both give 0 for an int,
        /// but only a real stored value returns true.
        /// </summary>
        public bool TryGetValue<T>(out T value)
        {
            if (OurOutput.IsLatched)
            {
                if (_box is Box<T> gateBox)
                {
                    value = gateBox.Value;
                    return true;
                }
            }
            value = default;
            return false;
        }

        public Type GetValueType()
        {
            // Null when no box has been handed in.
            return _box?.GetValueType();
        }

        /// <summary>
        /// A double is narrowed, an int is widened, and a Vector3 gives its length, so (3, 4, 0)
        /// reads as 5. Any other type, no box or no link gives 0.
        /// </summary>
        public float GetFloat()
        {
            if (OurOutput.IsLatched)
                switch (_box)
                {
                    case Box<float> gatePacketFloat:
                        return gatePacketFloat.Value;
                    case Box<double> gatePacketDoubleeger:
                        return (float) gatePacketDoubleeger.Value;
                    case Box<int> gatePacketInteger:
                        return gatePacketInteger.Value;
                    case Box<Vector3> gatePacketVector:
                        return gatePacketVector.Value.magnitude;
                }

            return 0;
        }

        public Vector3 GetVector3()
        {
            if (OurOutput.IsLatched)
                switch (_box)
                {
                    case Box<Vector3> gatePacketVector:
                        return gatePacketVector.Value;
                    case Box<Quaternion> gatePacketQuaternion:
                        // A rotation becomes the direction it turns the forward axis to, so the
                        // identity rotation gives (0, 0, 1).
                        return gatePacketQuaternion.Value * Vector3.forward;
                }

            return new Vector3();
        }

        public Quaternion GetQuaternion()
        {
            if (OurOutput.IsLatched)
                switch (_box)
                {
                    case Box<Quaternion> gatePacketQuaternion:
                        return gatePacketQuaternion.Value;
                    case Box<Vector3> gatePacketVector:
                        // A vector becomes the rotation that looks along it.
                        return Quaternion.LookRotation(gatePacketVector.Value);
                }

            // new Quaternion() has all four components zero, which is not the identity rotation.
            return new Quaternion();
        }

        public float GetCleanFloat()
        {
            var getFloat = GetFloat();
            // NaN becomes 0 and infinities become plus or minus 1e9; finite values pass through
            // unchanged.
            if (float.IsNaN(getFloat))
                return 0.0f;

            return float.IsPositiveInfinity(getFloat) ? 1.0E+09f :
                float.IsNegativeInfinity(getFloat) ? -1f * 1E+09f : getFloat;
        }

        public void CopyToOutput(AOutput output)
        {
            // Without a box nothing happens. Otherwise the output receives a value of the same
            // type, subject to its once-per-frame rule.
            _box?.CopyValueTo(output);
        }

        public string GetValueString()
        {
            // Empty when no box is held.
            if (_box != null) return _box.GetValueString();
            return "";
        }

        public BInput(Component ourComponent, int index) : base(ourComponent, index)
        {
            // Latching this input to an output adds it to that output's input list, and unlatching
            // removes it, so both directions of the link stay in step.
            OurOutput = new GenericLatch<AOutput>(t =>
            {
                t.OurInputs.LatchToThis(this);
            }, delegate (AOutput t){
                t.OurInputs.Unlatch(this);
            });
        }
        
        public virtual void PopulateSegment(CircuitInputEditorSegment segment, CircuitBoardDisplay displayer)
        {
            segment.Resize(3, 4);

            segment.AddInterpretter(SubjectiveDisplay<BInput>.Quick(this, M.m<BInput>(I => I.OurComponent.DescribeInput(I.Index)), _locFile.Get("Display_DescriptionOfThisInput", "The description of this input")));

            var button = segment.AddInterpretter(SubjectiveButton<BInput>.Quick(this, _locFile.Get("Button_RemoveLinkage", "Remove linkage"),
                new ToolTip(_locFile.Get("Button_RemoveLinkage_Tip", "Remove the link from the linked output to this input")), I =>
                {
                    // The output is kept before the link is removed, and flushed after.
                    var output = I.OurOutput.Them;
                    // The output has to be captured first because after Unlatch the latch no
                    // longer refers to it, while its component still needs flushing.
                    I.OurOutput.Unlatch();
                    output.OurComponent.AOutputs.ManualFlushChanges();
                    OurComponent.BInputs.ManualFlushChanges();
                }));
            // Shown only while linked.
            button.SetConditionalDisplayFunction(() => OurOutput.IsLatched);

            var button2 = segment.AddInterpretter(SubjectiveButton<BInput>.Quick(this, _locFile.Get("Button_DeleteThisInput", "Delete this input"),
                new ToolTip(_locFile.Get("Button_DeleteThisInput_Tip", "Remove the input entirely")), I =>
                {
                    I.OurComponent.RemoveInput(I);
                    displayer.SelectedBInput = null;
                }
            ));
            // Deletion is offered only while the component has more inputs than its minimum: with
            // MinInputs 2, three inputs show the button and two inputs hide it.
            button2.SetConditionalDisplayFunction(() => OurComponent.MinInputs < OurComponent.BInputs.Count);
        }
    }
}
