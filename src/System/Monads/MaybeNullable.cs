/*
 * Maybe-style helpers for nullable value types. Each helper checks HasValue before calling the
 * delegate, so an empty nullable skips the delegate. With, Return and Recover choose a fallback
 * result instead. If and IfNot filter a value into an empty nullable. The delegates receive the
 * Nullable itself, not the unwrapped value.
 */
namespace System.Monads
{
    internal static class MaybeNullable
    {
        #region Do

        public static Nullable<TSource> Do<TSource>(this Nullable<TSource> source, Action<Nullable<TSource>> action) where TSource : struct
        {
            // The nullable is returned unchanged, so calls can be chained.
            if (source.HasValue) action(source);
            return source;
        }

        #endregion

        #region With, Return

        public static TResult With<TSource, TResult>(this Nullable<TSource> source, Func<Nullable<TSource>, TResult> action) where TSource : struct
        {
            // When empty, the delegate is skipped and default(TResult) is returned, for example 0
            // for int.
            return source.HasValue ? action(source) : default(TResult);
        }

        public static TResult Return<TSource, TResult>(this Nullable<TSource> source, Func<Nullable<TSource>, TResult> action, TResult defaultValue) where TSource : struct
        {
            return source.HasValue ? action(source) : defaultValue;
        }

        #endregion

        #region If, IfNot

        public static Nullable<TSource> If<TSource>(this Nullable<TSource> source, Func<Nullable<TSource>, bool> condition) where TSource : struct
        {
            // For example, 5 with x > 3 stays 5, while 5 with x > 10, or an empty input, becomes
            // an empty nullable.
            return source.HasValue && condition(source) ? source : new Nullable<TSource>();
        }

        public static Nullable<TSource> IfNot<TSource>(this Nullable<TSource> source, Func<Nullable<TSource>, bool> condition) where TSource : struct
        {
            return source.HasValue && !condition(source) ? source : new Nullable<TSource>();
        }

        #endregion

        public static TInput Recover<TInput>(this Nullable<TInput> source, Func<TInput> recoverFunc) where TInput : struct
        {
            // recoverFunc is called only when there is no value, so any costly fallback is
            // computed lazily.
            return source.HasValue ? source.Value : recoverFunc();
        }
        public static bool IsNull<TSource>(this Nullable<TSource> source) where TSource : struct
        {
            return !source.HasValue;
        }
        public static bool IsNotNull<TSource>(this Nullable<TSource> source) where TSource : struct
        {
            return source.HasValue;
        }
    }
}
