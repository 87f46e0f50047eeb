/*
 * Builds the "Named Inputs" section of the responding-module screen: a header, then a table with
 * one row of controls per custom input listener of the advanced module, then a button that adds a
 * listener. Each row edits its listener directly through closures: the listened-to tag, a signed
 * response scale, an instant/incremental toggle and a delete button. Rows are created once, from
 * the listener count at build time. Adding or deleting a listener therefore changes the collection
 * first and then asks the governing UI to rebuild the screen.
 */
using System;
using SeltaVel.Common.Controls.CustomInputs;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons.Custom;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Texts;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Displayer.Types;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Controls.Uis
{
    public partial class RespondingModuleTab : SuperScreen<IRespondingModule>
    {
        private void ShowCustomAxes()
        {
            // With no advanced module, nothing is built at all, not even the header.
            if (this.adv == null)
                return;
            // The header and the table both re-check _flags.ShowCustomAxis through display
            // conditions, so changing the flag hides or shows the whole section without a rebuild.
            this.CreateHeader(RespondingModuleTab._locFile.Get("Header_NamedInputs", "Named Inputs", true), new ToolTip(RespondingModuleTab._locFile.Get("Header_NamedInputs_Tip", "The response of the component to (no more than) six named inputs", true), 200f), InsertPosition.FirstEntry).SetConditionalDisplay((Func<bool>)(() => this._flags.ShowCustomAxis)).SpaceAbove = this.HeaderSpacing;
            ScreenSegmentTable screenSegmentTable = this.CreateTableSegment(4, 7, (string)null);
            screenSegmentTable.SqueezeTable = false;
            ((ScreenSegmentAbstract)screenSegmentTable).SetConditionalDisplay((Func<bool>)(() => this._flags.ShowCustomAxis));
            // Each pass adds one row. The scale bar runs from -1 to 1, and its label shows the
            // sign as a word and the size as a magnitude; for example, Scale -0.3 reads "Negative:
            // 0.3". The toggle XORs the Instant flag whatever value it is handed, and its ticked
            // state is read back with HasFlag. Its description uses the requested value: true
            // means switching from incremental to instant. The toggle is shown only while
            // _flags.ShowAdvSettings is true.
            for (int index = 0; index < this.adv.CustomInputListener.ListenerCount; ++index)
            {
                // The variable is declared inside the loop, so each row's closures capture their
                // own listener and each delete button removes the listener of its own row.
                CustomInputListener listener = this.adv.CustomInputListener.Listeners[index];
                ((TextInput<CustomInputListener>)((ScreenSegmentAbstract)screenSegmentTable).AddInterpretter<TextInput<CustomInputListener>>(new TextInput<CustomInputListener>(listener, M.m<CustomInputListener>((Func<CustomInputListener, string>)(I => I.TagToListenTo)), M.m<CustomInputListener>((Func<CustomInputListener, string>)(I => RespondingModuleTab._locFile.Get("Input_ListeningTo", "Listening to:", true))), M.m<CustomInputListener>(new ToolTip(RespondingModuleTab._locFile.Get("Input_ListeningTo_Tip", "Type the tag you want the listener to listen to", true), 200f)), (Action<CustomInputListener, string>)((I, s) =>
               {
                    // The tag is assigned only when the typed text differs from the current tag,
                    // so re-confirming the same text writes nothing.
                    if (!(I.TagToListenTo != s))
                        return;
                    I.TagToListenTo = s;
               }), (Func<CustomInputListener, string, string>)null, (Func<string, string>)(S => S), (Func<CustomInputListener, string, string>)((I, s) => (string)null)))).WrapText = new bool?(false);
            ((ScreenSegmentAbstract)screenSegmentTable).AddInterpretter<SubjectiveFloatClampedWithBarFromMiddle<CustomInputListener>>(new SubjectiveFloatClampedWithBarFromMiddle<CustomInputListener>(M.m<CustomInputListener>(-1f), M.m<CustomInputListener>(1f), M.m<CustomInputListener>((Func<CustomInputListener, float>)(I => I.Scale)), M.m<CustomInputListener>(0.05f), M.m<CustomInputListener>(0.0f), listener, M.m<CustomInputListener>((Func<CustomInputListener, string>)(I => (double)I.Scale >= 0.0 ? RespondingModuleTab._locFile.Format("Bar_Response_Positive", "Positive: {0}", (object)I.Scale) : RespondingModuleTab._locFile.Format("Bar_Response_Negative", "Negative: {0}", (object)-I.Scale))), (Action<CustomInputListener, float>)((I, f) => I.Scale = f), (Func<CustomInputListener, float, string>)((I, f) => RespondingModuleTab._locFile.Format("Bar_Response_Negative_Desc", "Set the response from {0} to {1}", (object)I.Scale, (object)f)), M.m<CustomInputListener>(new ToolTip(RespondingModuleTab._locFile.Get("Bar_Response_Negative_Tip", "Sets the response of the component to this custom command of the vehicle.", true), 200f))));
            ((SubjectiveToggle<CustomInputListener>)((ScreenSegmentAbstract)screenSegmentTable).AddInterpretter<SubjectiveToggle<CustomInputListener>>(new SubjectiveToggle<CustomInputListener>(listener, M.m<CustomInputListener>(RespondingModuleTab._locFile.Get("Toggle_Instantaneous", "Instantaneous", true)), M.m<CustomInputListener>(new ToolTip(RespondingModuleTab._locFile.Get("Toggle_Instantaneous_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), (Action<CustomInputListener, bool>)((I, b) => I.ResponseType ^= ResponseType.Instant), (Func<CustomInputListener, bool, string>)((I, b) => b ? RespondingModuleTab._locFile.Get("Toggle_Instantaneous_IncrementToInstant", "Swap response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_Instantaneous_InstantToIncrement", "Swap E response from instant to incremental", true)), (Func<CustomInputListener, bool>)(I => I.ResponseType.HasFlag((Enum)ResponseType.Instant))))).SetConditionalDisplayFunction((Func<bool>)(() => this._flags.ShowAdvSettings));
            ((SubjectiveButtonSpecialDelete<CustomInputListener>)((ScreenSegmentAbstract)screenSegmentTable).AddInterpretter<SubjectiveButtonSpecialDelete<CustomInputListener>>(new SubjectiveButtonSpecialDelete<CustomInputListener>(listener, M.m<CustomInputListener>(new ToolTip(RespondingModuleTab._locFile.Get("Button_DeleteThisCustomResponse_Tip", "Delete this custom response", true), 200f)), (IVS<string, CustomInputListener>)null, (Action<CustomInputListener>)(I =>
           {
                // This only removes the listener from the module's collection. The row's controls
                // stay on screen until the rebuild on the next line.
                this.adv.CustomInputListener.Remove(listener);
                // The rebuild regenerates the table from the new listener count. Without it, the
                // deleted row would stay visible and keep editing a listener the module no longer
                // holds.
                this.Window._governingUi.TriggerRebuild();
           }), new string[0]))).PrescribedWidth = (ISizing)new PixelSizing(25f);
            }
            ((ScreenSegmentAbstract)screenSegmentTable).AddInterpretter<SubjectiveButtonSpecialDown<AdvRespondingModule>>(new SubjectiveButtonSpecialDown<AdvRespondingModule>(this.adv, M.m<AdvRespondingModule>(new ToolTip(RespondingModuleTab._locFile.Get("Button_CreateANewListener_Tip", "Create a new listener", true), 200f)), (IVS<string, AdvRespondingModule>)null, (Action<AdvRespondingModule>)(I =>
           {
                // CreateNew works on the same collection the loop reads, so the new listener gets
                // its row only after the rebuild that follows.
                I.CustomInputListener.CreateNew();
                this.Window._governingUi.TriggerRebuild();
           }), new string[0])
            {
                // The add button is a fixed 30 by 30 pixels, while each row's delete button is
                // fixed only in width, at 25 pixels.
                PrescribedHeight = (ISizing)new PixelSizing(30f, Dimension.Height),
                PrescribedWidth = (ISizing)new PixelSizing(30f)
            }, 6, 0);
        }
    }
}
