/*
 * Stores a new-array-with-bounds node as its element type plus one child serializer per bound
 * expression, and rebuilds it through Expression.NewArrayBounds.
 */
using System;
using System.Linq.Expressions;
using Serialization.Manual;
using System.Linq;

namespace Serialization.Expressions {
	public class SerializeExpressionNewArrayBounds : SerializeExpressionGeneric<NewArrayExpression>
	{
		public SerializeType type;
		public SerializeExpression[] expressions;

		protected SerializeExpressionNewArrayBounds (){}
		
		protected override object Getter()
		{
			// Each child gives the length of one dimension, so two children rebuild a rank-2 array
			// such as new T[a, b].
			return Expression.NewArrayBounds(type.value, expressions.Select(x=>x.value));
		}
		
		protected override void Setter(NewArrayExpression value)
		{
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
