/*
 * Adapts a generic enumerator over string-to-JsonData pairs to the non-generic
 * IDictionaryEnumerator interface. Non-generic callers therefore see the entries in the wrapped
 * enumerator's order.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
    internal class OrderedDictionaryEnumerator : IDictionaryEnumerator, IEnumerator
    {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

        public object Current {
            get { return Entry; }
        }
        
        public DictionaryEntry Entry {
            get {
                // Current, Key and Value all read the wrapped enumerator's current pair, and Entry
                // builds a new DictionaryEntry on each read.
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                return new DictionaryEntry (curr.Key, curr.Value);
            }
        }

        public object Key {
            get { return list_enumerator.Current.Key; }
        }
        
        public object Value {
            get { return list_enumerator.Current.Value; }
        }
        public OrderedDictionaryEnumerator(
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)         
        {
            list_enumerator = enumerator;
        }

        public bool MoveNext() {
            return list_enumerator.MoveNext ();
        }

        /// <summary>
        /// Reset is passed straight through to the wrapped enumerator.
        /// </summary>
        public void Reset() {
            list_enumerator.Reset ();
        }
    }
}
