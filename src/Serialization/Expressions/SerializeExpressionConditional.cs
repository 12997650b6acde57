/*
 * Holds a conditional expression as three child serializers, one each for the test, the true
 * branch and the false branch. Setter splits a ConditionalExpression into them through
 * Serialize.CreateExpression, Getter rebuilds it with Expression.Condition from their values, and
 * DestroySerializers releases all three.
 */
using System.Linq.Expressions;
using Serialization.Manual;
using UnityObject = UnityEngine.Object;

namespace Serialization.Expressions
{
    public class SerializeExpressionConditional : SerializeExpressionGeneric<ConditionalExpression>
    {
        public SerializeExpression test;
        public SerializeExpression then;
        public SerializeExpression @else;

        protected SerializeExpressionConditional() { }

        protected override object Getter() { return Expression.Condition(test.value, then.value, @else.value); }

        protected override void Setter(ConditionalExpression value)
        {
            test = Serialize.CreateExpression(value.Test);
            then = Serialize.CreateExpression(value.IfTrue);
            @else = Serialize.CreateExpression(value.IfFalse);
        }

        public override void DestroySerializers()
        {
            test.suicide();
            then.suicide();
            @else.suicide();
        }
    }
}
