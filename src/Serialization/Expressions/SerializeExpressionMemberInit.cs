/*
 * Stores a member-initialization expression as a serialized constructor call plus one serializer
 * per member binding. Setter converts these parts, Getter passes their values to
 * Expression.MemberInit, and DestroySerializers releases the constructor serializer and every
 * binding serializer.
 */
using System.Linq;
using System.Linq.Expressions;
using Serialization.Manual;
using Serialization.Manual.Bindings;
using UnityObject = UnityEngine.Object;

namespace Serialization.Expressions
{
    public class SerializeExpressionMemberInit : SerializeExpressionGeneric<MemberInitExpression>
    {
        public SerializeExpressionNew expression;
        public SerializeMemberBinding[] bindings;

        protected SerializeExpressionMemberInit() { }

        protected override object Getter() { return Expression.MemberInit(expression.value, bindings.Select(x => x.value)); }

        protected override void Setter(MemberInitExpression value)
        {
            // Yields null rather than throwing when the created serializer is not a
            // SerializeExpressionNew, because as never throws.
            expression = Serialize.CreateExpression(value.NewExpression) as SerializeExpressionNew;
            bindings = value.Bindings.Select(x => Serialize.CreateMemberBinding(x)).ToArray();
        }

        public override void DestroySerializers()
        {
            expression.suicide();
            if (bindings != null) for (int i = 0; i < bindings.Length; i++) bindings[i].suicide();
        }
    }
}
