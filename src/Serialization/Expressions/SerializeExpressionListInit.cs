/*
 * Stores a list-initialization expression as a serialized constructor call plus one serialized
 * ElementInit per initializer. Setter converts these parts, Getter rebuilds the expression with
 * Expression.ListInit from their values, and DestroySerializers releases the children.
 */
using System.Linq;
using System.Linq.Expressions;
using Serialization.Manual;
using Serialization.Manual.Bindings;
using UnityObject = UnityEngine.Object;

namespace Serialization.Expressions
{
    public class SerializeExpressionListInit : SerializeExpressionGeneric<ListInitExpression>
    {
        public SerializeExpressionNew expression;
        public SerializeElementInit[] args;

        protected SerializeExpressionListInit() { }

        protected override object Getter() { return Expression.ListInit(expression.value, args.Select(x => x.value)); }

        protected override void Setter(ListInitExpression value)
        {
            // The as cast leaves expression null if the created serializer is not a
            // SerializeExpressionNew.
            expression = Serialize.CreateExpression(value.NewExpression) as SerializeExpressionNew;
            args = value.Initializers.Select(x => Serialize.CreateElementInit(x)).ToArray();
        }

        public override void DestroySerializers()
        {
            expression.suicide();
            if (args != null) for (int i = 0; i < args.Length; i++) args[i].suicide();
        }
    }
}
