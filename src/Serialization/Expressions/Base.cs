/*
 * Base types that store LINQ expression trees as Unity ScriptableObject assets.
 * SerializeExpression narrows the untyped value to Expression and lets any Expression convert
 * implicitly into a serializer. The generic layer casts to one concrete node type and owns the
 * child serializers it creates. SerializeExpressionNewArrayInit keeps an element type and one
 * child per initializer, and rebuilds the node from them when read.
 */
using System;
using System.Linq.Expressions;
using UnityEngine;
using System.Linq;
using System.Monads;
using Serialization.Manual;

namespace Serialization.Expressions {
	public abstract class SerializeExpression : SerializeBase {
		
		public static implicit operator SerializeExpression(Expression a)
		{
			return Serialize.CreateExpression(a);
		}

		public new Expression value
		{
			get{ return this.getValue<Expression>();}

			set{ this.setValue<Expression>(value);}
		}
	}

	public abstract class SerializeExpressionGeneric<T> : SerializeExpression where T: Expression
	{
		public new T value
		{
			get
			{
				return (T)base.value;
			}

			set
			{
				base.value = value;
			}
		}
		
		protected override void Setter(object value)
		{
			// The old children are destroyed before the typed Setter overwrites their references,
			// so each reassignment does not leave the previous serializer objects behind.
			this.DestroySerializers ();
			this.Setter((T)value);
		}
		protected abstract void Setter(T value);

		public abstract void DestroySerializers();

		protected override void OnDestroy()
		{
			base.OnDestroy ();

			this.DestroySerializers ();
		}
	}

	public class SerializeExpressionNewArrayInit : SerializeExpressionGeneric<NewArrayExpression>
	{
		public SerializeType type;
		public SerializeExpression[] expressions;
		
		protected SerializeExpressionNewArrayInit (){}
		
		protected override object Getter()
		{
			return Expression.NewArrayInit(type.value, expressions.Select(x=>x.value));
		}
		
		protected override void Setter(NewArrayExpression value)
		{
			// The stored type is the element type, not the array type, because NewArrayInit takes
			// the element type.
			type = value.Type.GetElementType();
			expressions = value.Expressions.Select(x=>Serialize.CreateExpression(x)).ToArray();
		}
		
		public override void DestroySerializers()
		{
			type.suicide ();
			
			if (expressions != null) {
				for (int i = 0; i < expressions.Length; i++) {
					expressions[i].suicide();
				}
			}
		}
	}
	

}
