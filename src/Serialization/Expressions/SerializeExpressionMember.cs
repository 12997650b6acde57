/*
 * Stores a member access as the expression that owns the member and the member's MemberInfo.
 * Assigning value releases both children and creates new ones from the expression's parts. Reading
 * rebuilds the access with Expression.MakeMemberAccess. OnDestroy frees both children.
 */
using System.Linq.Expressions;
using System.Monads;
using Serialization.Manual;

namespace Serialization.Expressions
{
    public class SerializeExpressionMember : SerializeExpression
    {
        public SerializeExpression expression;
        public SerializeMemberInfo memberInfo;

        protected SerializeExpressionMember() { }

        public new MemberExpression value
        {
            get
            {
                return getValue<MemberExpression>();
            }
            set
            {
                setValue(value);
            }
        }

        protected override object Getter()
        {
            return Expression.MakeMemberAccess(expression.value, memberInfo.value);
        }
        protected override void Setter(object value)
        {
            // The value is narrowed to MemberExpression before its parts are read.
            var memberExpression = value.OfType<MemberExpression>();
            expression.suicide();
            // For a static member x.Expression is null, and MakeMemberAccess accepts a null
            // instance for static members.
            expression = Serialize.CreateExpression(memberExpression.With(x => x.Expression));
            memberInfo.suicide();
            memberInfo = Serialize.CreateMemberInfo(memberExpression.With(x => x.Member));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            expression.suicide();
            memberInfo.suicide();
        }
    }
}
