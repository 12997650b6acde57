/*
 * Serializes a constant expression as its value and its declared type. It is rebuilt with
 * Expression.Constant(value, type), so a null value still carries its type, and DestroySerializers
 * releases both children.
 */
using System.Linq.Expressions;
using Serialization.Manual;

namespace Serialization.Expressions
{
    public class SerializeExpressionConstant : SerializeExpressionGeneric<ConstantExpression>
    {
        public SerializeValue obj;
        public SerializeType type;

        protected SerializeExpressionConstant() { }

        protected override object Getter()
        {
            return Expression.Constant(obj.value, type.value);
        }
        protected override void Setter(ConstantExpression value)
        {
            obj = Serialize.CreateValue(value.Value);
            // The Type is turned into a SerializeType by that class's implicit conversion, which
            // calls Serialize.CreateType.
            type = value.Type;
        }

        public override void DestroySerializers()
        {
            obj.suicide();
            type.suicide();
        }
    }
}
