using System.Collections.Generic;

namespace VelmeTro.Framework.ExtensionMethods
{
    /// <summary>
    /// Reverse look-ups on dictionaries (the camera list maps an input index to "name - serial").
    /// </summary>
    public static class DictionaryExtensionMethods
    {
        /// <summary>
        /// The key of the first entry whose value equals the given one, or default(TKey) if none does.
        /// </summary>
        public static TKey FindKeyByValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TValue value)
        {
            EqualityComparer<TValue> comparer = EqualityComparer<TValue>.Default;
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                if (comparer.Equals(pair.Value, value))
                {
                    return pair.Key;
                }
            }
            return default(TKey);
        }
    }
}
