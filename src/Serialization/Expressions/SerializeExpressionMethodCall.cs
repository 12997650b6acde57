/*
 * Serializes a method call as the target object, an array of argument serializers and the method.
 * Each assignment first releases the existing children and then builds new ones from the call's
 * parts. Getter passes the stored values back to Expression.Call, keeping the arguments in order.
 * OnDestroy releases every child.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Monads;
using Serialization.Manual;

namespace Serialization.Expressions
{
    public class SerializeExpressionMethodCall : SerializeExpression
    {
        public SerializeExpression obj;
        public SerializeExpression[] args;
        public SerializeMethodInfo method;

        protected SerializeExpressionMethodCall() { }

        public new MethodCallExpression value
        {
            get
            {
                return getValue<MethodCallExpression>();
            }
            set
            {
                setValue(value);
            }
        }

        protected override object Getter()
        {
            // The argument values are read in array order, so a call with two arguments is rebuilt
            // from a two-element array in the same positions.
            return Expression.Call(obj.value, method.value, args.Select(x => x.value).ToArray());
        }
        protected override void Setter(object value)
        {
            var methodCallExpression = value.OfType<MethodCallExpression>();
            obj.suicide();
            // Static calls have a null Object, and Expression.Call accepts a null instance only
            // for a static method.
            obj = Serialize.CreateExpression(methodCallExpression
                .With(x => x.Object));
            // args has no value until the first assignment, so the null check avoids touching an
            // unset array.
            if (args != null)
                for (var i = 0; i < args.Length; i++)
                    args[i].suicide();
            // Arguments are converted in order into a new array, so each position still matches
            // the method's parameter when Getter rebuilds the call.
            args = methodCallExpression
                .With(x => x.Arguments
                    .With(z => z.Select(y => Serialize.CreateExpression(y)).ToArray()));
            method.suicide();
            method = Serialize.CreateMethodInfo(methodCallExpression
                .With(x => x.Method));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            obj.suicide();
            if (args != null)
                for (var i = 0; i < args.Length; i++)
                    args[i].suicide();
            method.suicide();
        }
    }
}
