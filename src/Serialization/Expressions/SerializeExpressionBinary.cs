/*
 * Stores a binary expression as three child serializers: an enum for the node type and one
 * expression serializer per operand. Assigning value releases the old children and builds new ones
 * from the expression's parts. Reading rebuilds the expression by passing the stored operator and
 * operand values to Expression.MakeBinary. OnDestroy releases all three children.
 */
using System.Linq.Expressions;
using System.Monads;
using Serialization.Manual;

namespace Serialization.Expressions
{
    public class SerializeExpressionBinary : SerializeExpression
    {
        public SerializeExpression left;
        public SerializeExpression right;
        public SerializeEnum operation;

        protected SerializeExpressionBinary() { }

        public new BinaryExpression value
        {
            get
            {
                return getValue<BinaryExpression>();
            }
            set
            {
                setValue(value);
            }
        }

        protected override object Getter()
        {
            // The stored enum is cast back to ExpressionType, so a stored Add gives
            // MakeBinary(ExpressionType.Add, left, right).
            return Expression.MakeBinary((ExpressionType)operation.value, left.value, right.value);
        }
        protected override void Setter(object value)
        {
            var binaryExpression = value as BinaryExpression;
            // Each child is released with suicide before its field is overwritten, so the previous
            // serializer is freed before the new one replaces it.
            operation.suicide();
            operation = Serialize.CreateEnum(binaryExpression.With(x => x.NodeType));
            left.suicide();
            left = Serialize.CreateExpression(binaryExpression.With(x => x.Left));
            right.suicide();
            right = Serialize.CreateExpression(binaryExpression.With(x => x.Right));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            left.suicide();
            right.suicide();
            operation.suicide();
        }
    }
}
