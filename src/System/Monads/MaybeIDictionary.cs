/*
 * Null-tolerant dictionary helpers: each one treats a null dictionary like an empty one instead of
 * throwing.
 */
using System.Collections.Generic;

namespace System.Monads
{
    internal static class MaybeIDictionary
    {
        public static IDictionary<TKey, TValue> Do<TKey, TValue>(this IDictionary<TKey, TValue> source, Action<TKey, TValue> action)
        {
            if (source != null)
                foreach (var x in source)
					action(x.Key, x.Value);

            return source;
        }
        /// <summary>
        /// A missing key or a null dictionary yields default(TValue), so an int dictionary gives 0;
        /// use Return to choose a different fallback.
        /// </summary>
        public static TValue With<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key)
        {
            if (source != null)
			{
				TValue result;
				if (source.TryGetValue(key, out result)) return result;
			}

			return default(TValue);
        }
		public static TValue Return<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue defaultValue)
		{
			if (source != null)
			{
				TValue result;
				if (source.TryGetValue(key, out result)) return result;
			}
			
			return defaultValue;
		}
    }
}
