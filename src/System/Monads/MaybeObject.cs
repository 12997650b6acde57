/*
 * With calls the function only for a non-null source, else returns default(TResult); OfType casts
 * with as, giving null on mismatch.
 */
namespace System.Monads
{
    internal static class MaybeObject
    {
        public static TResult With<TSource, TResult>(this TSource source, Func<TSource, TResult> action) where TSource : class
        {
            return source != null ? action(source) : default(TResult);
        }

        public static TResult OfType<TResult>(this object source) where TResult : class
        {
            return source as TResult;
        }
    }
}
