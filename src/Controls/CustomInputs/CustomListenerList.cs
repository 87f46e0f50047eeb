/*
 * Stores the custom input listeners as fixed-size byte entries and rebuilds them on load,
 * connecting each new listener to the change callback.
 */
using SeltaVel.Core.Serialisation.Bytes;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using System.Linq;

namespace SeltaVel.Common.Controls.CustomInputs
{
    public class CustomListenerList : VarList<CustomInputListener>
    {
        public IChange ChangeCallback;

        public override uint EntriesAndBytesPerEntry(out uint keyBytes)
        {
            // Each entry holds the response type in byte 0, the scale as a float in bytes 1 to 4,
            // and then the tag padded to CharacterCount characters.
            keyBytes = 5 + CustomInputListener.CharacterCount;

            return (uint) Us.Count;
        }

        public override void EntryToByte(uint keyIndex, ref byte[] byteArray)
        {
            
            var type =Us.ElementAt((int)keyIndex).ResponseType;
            ByteConversion.ConvertIn(byteArray, 0, 1, (uint)type);
            
            ByteConversion.ConvertInFloat(byteArray, 1, Us.ElementAt((int)keyIndex).Scale);

            uint bitindex = 5;
            ByteConversion.ConvertInString(byteArray, ref bitindex, Us.ElementAt((int)keyIndex).GetPaddedTag());
        }

        public override void ByteToEntry(byte[] bytes)
        {
            var type = (ResponseType)(int)ByteConversion.ConvertOut(bytes, 0, 1);
            var scale = ByteConversion.ConvertOutFloat(bytes, 1);

            uint bitindex = 5;
            var tagUntrimed = ByteConversion.ConvertOutString(bytes, ref bitindex, CustomInputListener.CharacterCount);
            // The trailing spaces come from the padding; a tag that really ended in spaces loses
            // them.
            var tag = tagUntrimed.TrimEnd(' ');

            var listener = new CustomInputListener(tag, scale, type, ChangeCallback);

            Us.Add(listener);

        }

        public override void AfterLoading()
        {
            // Tells the owner that loading has finished, with localOnly set to true;
            // ChangeCallback must already be set at this point.
            ChangeCallback.Changed(true);
        }
    }
}
