/*
 * Stores an object-creation expression as its constructor, one serializer per argument and, when
 * the expression has them, the members the arguments map to. Getter chooses the Expression.New
 * overload by whether any members are stored, and DestroySerializers releases every child.
 */
using System.Linq;
using System.Linq.Expressions;
using Serialization.Manual;

namespace Serialization.Expressions
{
    public class SerializeExpressionNew : SerializeExpressionGeneric<NewExpression>
    {
        public SerializeConstructorInfo constructorInfo;
        public SerializeExpression[] args;
        public SerializeMemberInfo[] members;

        protected SerializeExpressionNew() { }

        protected override object Getter()
        {
            // Expression.New requires a given member list to have one entry per argument, so a
            // null or empty list uses the overload without members.
            if (members == null || members.Length == 0)
                return Expression.New(
                    constructorInfo.value,
                    args.Select(x => x.value)
                );
            return Expression.New(
                constructorInfo.value,
                args.Select(x => x.value),
                members.Select(x => x.value)
            );
        }
        protected override void Setter(NewExpression value)
        {
            // The ConstructorInfo becomes a SerializeConstructorInfo through its implicit
            // conversion, which calls Serialize.CreateConstructorInfo.
            constructorInfo = value.Constructor;
            args = value.Arguments.Select(x => Serialize.CreateExpression(x)).ToArray();
            // When the expression reports no members the field stays null, which later leads
            // Getter to the overload without members.
            members = value.Members == null ? null : value.Members.Select(x => Serialize.CreateMemberInfo(x)).ToArray();
        }

        public override void DestroySerializers()
        {
            constructorInfo.suicide();
            if (args != null)
                for (var i = 0; i < args.Length; i++)
                    args[i].suicide();
            // members is checked separately because it is legitimately null for expressions
            // without members.
            if (members != null)
                for (var i = 0; i < members.Length; i++)
                    members[i].suicide();
        }
    }
}
