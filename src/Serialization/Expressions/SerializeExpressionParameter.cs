/*
 * Keeps a parameter expression as its serialized type and its name, and recreates it with
 * Expression.Parameter from those two values.
 */
using System.Linq.Expressions;
using Serialization.Manual;
using UnityObject = UnityEngine.Object;

namespace Serialization.Expressions
{
    public class SerializeExpressionParameter : SerializeExpressionGeneric<ParameterExpression>
    {
        public SerializeType type;
        public string title;

        protected SerializeExpressionParameter() { }

        protected override object Getter() { return Expression.Parameter(type.value, title); }

        protected override void Setter(ParameterExpression value)
        {
            // Assigning a Type to a SerializeType field relies on an implicit conversion that
            // SerializeType defines.
            type = value.Type;
            title = value.Name;
        }

        public override void DestroySerializers() { type.suicide(); }
    }
}
