/*
 * Stands for an absent expression: reading always yields null, and setting stores nothing.
 */
using System.Linq.Expressions;
using Serialization.Manual;

namespace Serialization.Expressions {
	public class SerializeExpressionNull : SerializeExpression
	{

		protected SerializeExpressionNull (){}
		
		protected override object Getter()
		{
			return null;
		}
		
		protected override void Setter(object value)
		{

		}
	}

}
