/*
 * Serializes an invocation as the invoked expression plus one child serializer per argument, and
 * rebuilds it with Expression.Invoke using the arguments in their stored order.
 */
using System.Linq;
using System.Linq.Expressions;

namespace Serialization.Expressions
{
    public class SerializeExpressionInvocation : SerializeExpressionGeneric<InvocationExpression>
    {
        public SerializeExpression expression;
        public SerializeExpression[] expressions;

        protected SerializeExpressionInvocation() { }

        protected override object Getter()
        {
            return Expression.Invoke(expression.value, expressions.Select(x => x.value));
        }

        protected override void Setter(InvocationExpression value)
        {
            expression = value.Expression;
            // The arguments are copied in order into a new array, so each position matches the
            // delegate's parameters; a call with no arguments gives an empty array.
            expressions = value.Arguments.Select(x => Serialize.CreateExpression(x)).ToArray();
        }

        public override void DestroySerializers()
        {
            expression.suicide();
            // The array is checked for null because it has no value until Setter has run.
            if (expressions != null)
                for (var i = 0; i < expressions.Length; i++)
                    expressions[i].suicide();
        }
    }
}
