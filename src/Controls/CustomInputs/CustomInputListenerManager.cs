/*
 * Holds a construct's custom input listeners in two forms: a serialised list that is stored, and a
 * dictionary from tag to listener that is rebuilt from the list after every change. RunToKey looks
 * a tag up in the dictionary, and the list reports changes and finished loading back through
 * IChange.
 */
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Serialisation.Bytes;
using SeltaVel.Core.Widgets;


namespace SeltaVel.Common.Controls.CustomInputs
{
    public class CustomInputListenerManager : ICustomInputListenerManager, IChange
    {
        [Variable(1523, "Listener Dictionary", "")]
        public CustomListenerList List { get; set; } = new CustomListenerList();

        /// <summary>
        /// Holds only listeners with a non-null, non-empty tag; when several share a tag, the
        /// earliest one in the list wins.
        /// </summary>
        public Dictionary<string, CustomInputListener> ListenerDictionary { get; set; } =
            new Dictionary<string, CustomInputListener>();

        public CustomInputListenerManager()
        {
            // Lets the list call back into Changed, which keeps the dictionary in step with the
            // list.
            List.ChangeCallback = this;
        }

        public void Reset()
        {
            List.Clear();
            RemakeDictionary();
        }


        /// <summary>
        /// Counts distinct usable tags, which can be fewer than the entries in Listeners.
        /// </summary>
        public int ListenerCount => ListenerDictionary.Count;
        public List<CustomInputListener> Listeners => List.Us;


        public bool RunToKey(string key, out ResponseType type, out float responseLevel)
        {
            if (ListenerDictionary.TryGetValue(key, out var listener))
            {
                type = listener.ResponseType;
                responseLevel = listener.Scale;
                return true;
            }
            
            type = ResponseType.Instant;
            responseLevel = 0;
            return false;
        }

        public void Remove(CustomInputListener listener)
        {
            List.Remove(listener);
            RemakeDictionary();
        }

        public CustomInputListener CreateNew()
        {
            // Allows at most six listeners; a request for a seventh returns null.
            if (List.Us.Count >= 6) return null;

            // The default tag is numbered from the list size, so after a removal it can repeat a
            // tag. Removing the first of two listeners and creating one gives a second "tag# 2",
            // and the dictionary keeps only the earlier one.
            var listener = new CustomInputListener(this)
            {
                TagToListenTo = $"tag# {List.Us.Count + 1}",
                ResponseType = ResponseType.Instant,
                Scale = 0
            };
            List.Add(listener);
            RemakeDictionary();

            return listener;
        }

        void IChange.Changed(bool localOnly)
        {
            RemakeDictionary();
            // Only non-local changes are flushed from the list, so a change raised by loading,
            // which passes true, only rebuilds the dictionary.
            if (!localOnly)
            {
                List.ManualFlushChanges();
            }
        }

        private void RemakeDictionary()
        {
            ListenerDictionary.Clear();
            foreach (var listener in List.Us.Where(t => t != null && !string.IsNullOrEmpty(t.TagToListenTo)))
            {
                if (!ListenerDictionary.ContainsKey(listener.TagToListenTo))
                {
                    ListenerDictionary.Add(listener.TagToListenTo, listener);
                }
            }
        }
    }
}
