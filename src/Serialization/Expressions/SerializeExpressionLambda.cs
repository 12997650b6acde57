/*
 * Stores a lambda expression as one serializer for its body and one for each parameter. Reading
 * calls Expression.Lambda with the rebuilt body and parameters in their original order.
 */
using System.Linq.Expressions;
using System.Linq;
using UnityEngine;
using System.Monads;
using Serialization.Manual;

namespace Serialization.Expressions
{
	public class SerializeExpressionLambda : SerializeExpressionGeneric<LambdaExpression>
	{
		public SerializeExpression lambda;
		public SerializeExpressionParameter[] parameters;

		protected SerializeExpressionLambda (){}
		
		protected override object Getter()
		{
			return Expression.Lambda(lambda.value, parameters.Select(x=>x.value).ToArray());
		}
		
		protected override void Setter(LambdaExpression value)
		{
			lambda = value.Body;
			// Cast throws InvalidCastException if a created parameter serializer is not a
			// SerializeExpressionParameter.
			parameters = value.Parameters.Select(x=>Serialize.CreateExpression(x)).Cast<SerializeExpressionParameter>().ToArray();
		}
		
		public override void DestroySerializers()
		{
			lambda.suicide ();

			if (parameters != null) {
				for (int i = 0; i < parameters.Length; i++) {
					parameters[i].suicide();
				}
			}
		}
	}

}
