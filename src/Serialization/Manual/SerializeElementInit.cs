/*
 * Stores an ElementInit, the add-method call for one element of a list initializer, as a
 * serialized method plus one serialized expression per argument. Getter rebuilds it with
 * Expression.ElementInit; Setter releases the existing children before creating new ones;
 * OnDestroy releases them after the base cleanup.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Monads;
using Serialization.Expressions;
using UnityEngine;
using UnityObject = UnityEngine.Object;

namespace Serialization.Manual
{
    public class SerializeElementInit : SerializeBase
    {
        public SerializeMethodInfo method;
        public SerializeExpression[] expressions;

        protected SerializeElementInit() { }

        public ElementInit value { get { return getValue<ElementInit>(); } set { setValue(value); } }

        protected override object Getter() { return Expression.ElementInit(method.value, expressions.Select(x => x.value)); }

        protected override void Setter(object value)
        {
            var v = value as ElementInit;

            method.suicide();
            if (expressions != null) for (int i = 0; i < expressions.Length; i++) expressions[i].suicide();

            // With maps v to its AddMethod, the method that Getter later passes back to
            // Expression.ElementInit.
            method = Serialize.CreateMethodInfo(v.With(x => x.AddMethod));
            expressions = v.With(z => z.Arguments.Select(x => Serialize.CreateExpression(x)).ToArray());
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            method.suicide();
            if (expressions != null) for (int i = 0; i < expressions.Length; i++) expressions[i].suicide();
        }
    }
}
