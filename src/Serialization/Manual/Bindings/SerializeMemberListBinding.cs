/*
 * Stores the list binding of a member initializer as a serialized member plus one serialized
 * ElementInit per list element. The value property goes through getValue and setValue; Getter
 * rebuilds the binding with Expression.ListBind, Setter replaces the children, and OnDestroy
 * releases them after the base cleanup.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Monads;
using Serialization.Expressions;
using UnityEngine;
using UnityObject = UnityEngine.Object;

namespace Serialization.Manual.Bindings
{
    public class SerializeMemberListBinding : SerializeMemberBinding
    {
        public SerializeMemberInfo member;
        public SerializeElementInit[] args;

        protected SerializeMemberListBinding() { }

        public MemberListBinding value { get { return getValue<MemberListBinding>(); } set { setValue(value); } }

        protected override object Getter() { return Expression.ListBind(member.value, args.Select(x => x.value)); }

        protected override void Setter(object value)
        {
            // Releases the serializers of any earlier value before new ones are built, so
            // reassigning value does not keep the old children alive.
            member.suicide();
            if (args != null) for (int i = 0; i < args.Length; i++) args[i].suicide();

            var v = value as MemberListBinding;
            if (v != null)
            {
                member = Serialize.CreateMemberInfo(v.Member);
                args = v.Initializers.Select(x => Serialize.CreateElementInit(x)).ToArray();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            member.suicide();
            if (args != null) for (int i = 0; i < args.Length; i++) args[i].suicide();
        }

    }
}
