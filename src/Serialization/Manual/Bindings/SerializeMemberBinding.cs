/*
 * Stores LINQ member bindings as Unity assets. SerializeMemberBinding narrows the untyped value to
 * MemberBinding. SerializeMemberMemberBinding keeps the bound member and a nested array of binding
 * serializers, so bindings can nest to any depth. SerializeMemberAssignment keeps the member and
 * the assigned expression. Each setter destroys its current children before creating new ones, and
 * each OnDestroy destroys them as well.
 */
using System.Linq;
using UnityEngine;
using System.Linq.Expressions;
using Serialization.Manual;
using Serialization.Expressions;
using System.Monads;

namespace Serialization.Manual.Bindings {
	public abstract class SerializeMemberBinding : SerializeBase {
		
		public new MemberBinding value
		{
			get{ return this.getValue<MemberBinding>();}
			
			set{ this.setValue<MemberBinding>(value);}
		}
	}

	public class SerializeMemberMemberBinding : SerializeMemberBinding
	{
		public SerializeMemberInfo member;
		public SerializeMemberBinding[] args;

		protected SerializeMemberMemberBinding (){}

		public new MemberMemberBinding value
		{
			get{ return (MemberMemberBinding)base.value;}
			
			set{base.value = value;}
		}

		protected override object Getter()
		{
			// Each nested serializer rebuilds its own binding, and the results become the inner
			// bindings of the MemberBind node.
			return Expression.MemberBind(member.value, args.Select(x=>x.value));
		}

		protected override void Setter(object value)
		{
			// The old children are destroyed before the incoming value is checked, so they are
			// released whatever the new value is.
			member.suicide ();
			if (args != null) {
				for (int i = 0; i < args.Length; i++) {
					args[i].suicide();
				}
			}

			// New children are created only when the value really is a MemberMemberBinding; for
			// any other value the fields are not reassigned.
			var v = value as MemberMemberBinding;
			if (v != null) {
				this.member = Serialize.CreateMemberInfo(v.Member);
				this.args = v.Bindings.Select(x=>Serialize.CreateMemberBinding(x)).ToArray();
			}
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy ();
			member.suicide ();
			if (args != null) {
				for (int i = 0; i < args.Length; i++) {
					args[i].suicide();
				}
			}
		}
	}


	public class SerializeMemberAssignment : SerializeMemberBinding
	{
		public SerializeMemberInfo member;
		public SerializeExpression expression;

		protected SerializeMemberAssignment (){}
		
		public new MemberAssignment value
		{
			get{ return (MemberAssignment)base.value;}
			
			set{base.value = value;}
		}

		protected override object Getter()
		{
			return Expression.Bind (member.value, expression.value);
		}

		protected override void Setter(object value)
		{
			member.suicide ();
			expression.suicide ();
			// As above, the member and expression are replaced only when the value is a
			// MemberAssignment.
			var v = value as MemberAssignment;
			if (v != null) {
				this.member = Serialize.CreateMemberInfo(v.Member);
				this.expression = Serialize.CreateExpression(v.Expression);
			}
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy ();
			member.suicide ();
			expression.suicide ();
		}
	}
}
