/*
 * Stores a unary expression as three child serializers: node kind, operand and result type.
 * Setting replaces each child in turn, destroying the old one first, and reading rebuilds the node
 * with Expression.MakeUnary.
 */
using System;
using System.Monads;
using System.Linq.Expressions;
using Serialization.Manual;

namespace Serialization.Expressions {
	public class SerializeExpressionUnary : SerializeExpression
	{
		
		public SerializeType type;
		public SerializeExpression operand;
		public SerializeEnum operation;

		protected SerializeExpressionUnary (){}

		public new UnaryExpression value
		{
			get{ return (UnaryExpression)base.value;}

			set{base.value = value;}
		}

		protected override object Getter()
		{
			// The stored enum is cast back to ExpressionType, and the stored type lets nodes such
			// as Convert recover their target type.
			return Expression.MakeUnary((ExpressionType)operation.value, operand.value, type.value);
		}

		protected override void Setter(object value)
		{
			var unaryExpression = value.OfType<UnaryExpression> ();

			operation.suicide();
			operation = Serialize.CreateEnum(unaryExpression.With(x=>x.NodeType));
			operand.suicide ();
			operand = Serialize.CreateExpression(unaryExpression.With (x => x.Operand));
			type.suicide ();
			type = Serialize.CreateType(unaryExpression.With (x => x.Type));
			
		}

		protected override void OnDestroy()
		{
			type.suicide ();
			operand.suicide ();
			operation.suicide();
		}
	}

}
