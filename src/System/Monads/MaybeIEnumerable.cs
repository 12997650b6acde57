/*
 * Null-tolerant sequence helpers. The Do overloads run an action on each item and return the
 * items. With lazily projects a sequence, and each helper returns null when the source is null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Monads
{
    internal static class MaybeIEnumerable
    {
        public static IEnumerable Do(this IEnumerable source, Action<object> action)
        {
	        if (source == null) return null;

	        // The source is copied into an array unless it already is one, so the action runs now,
	        // exactly once per item, and the returned array does not enumerate the source again.
	        var arr = (source as object[]) ?? source.Cast<object>().ToArray();
        	
            if (source != null)
                foreach (var item in arr)
				action(item);

			return arr;
		}

		public static IEnumerable<TSource> Do<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
		{
			if (source == null) return null;

			var arr = (source as TSource[]) ?? source.ToArray();
			
			if (source != null)
				foreach (var item in arr)
					action(item);
			
			return arr;
		}


		public static IEnumerable<TSource> Do<TSource>(this IEnumerable<TSource> source, Action<TSource, int> action)
		{
			if (source == null) return null;

			var arr = (source as TSource[]) ?? source.ToArray();
			
			if (source != null)
				foreach (var item in arr.Select((s, i) => new {Source = s, Index = i}))
					action(item.Source, item.Index);
			
			return arr;
		}

        public static IEnumerable<TResult> With<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> action)
        {
            // Select is deferred, so the action runs only when the result is enumerated, and again
            // on each new enumeration.
            return source != null ? source.Select(action) : null;
        }

    }
}
