/*
 * Serializes a type test as the tested expression and the type operand, and rebuilds it with
 * Expression.TypeIs.
 */
using System.Linq.Expressions;
using Serialization.Manual;

namespace Serialization.Expressions
{
    public class SerializeExpressionTypeIs : SerializeExpressionGeneric<TypeBinaryExpression>
    {
        public SerializeType type;
        public SerializeExpression expression;

        protected SerializeExpressionTypeIs() { }

        protected override object Getter()
        {
            return Expression.TypeIs(expression.value, type.value);
        }
        protected override void Setter(TypeBinaryExpression value)
        {
            // Both assignments rely on implicit conversions: the Type becomes a SerializeType
            // through Serialize.CreateType.
            this.type = value.TypeOperand;
            this.expression = value.Expression;
        }

        public override void DestroySerializers()
        {
            type.suicide();
            expression.suicide();
        }
    }
}
