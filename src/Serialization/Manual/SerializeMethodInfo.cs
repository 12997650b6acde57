/*
 * Persists a method reference as its declaring type, name, the string form of each parameter, and
 * any generic type arguments. Reading searches the declaring type for a method with the same name
 * and matching parameter strings, then constructs it with the stored generic arguments. Implicit
 * and explicit operators convert between MethodInfo and this serializer.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Monads;

namespace  Serialization.Manual {
	public class SerializeMethodInfo : SerializeMemberInfo
	{
		public string methodName;
		public string[] parametersInfo;
		public SerializeType parentType;
		public SerializeType[] genericArguments;
		
		protected SerializeMethodInfo (){}
		
		public static implicit operator  SerializeMethodInfo (MethodInfo a)
		{
			return Serialize.CreateMethodInfo (a);
		}

		
		public static explicit operator  MethodInfo (SerializeMethodInfo a)
		{
			return a.value;
		}
		
		public new MethodInfo value
		{
			get{
				return (MethodInfo)base.value;
			}
			
			set{
				base.value = value;
			}
		}

		protected override object Getter()
		{
			return parentType.With (v => v.value).With(v =>{
				return v.GetMethods(BindingFlags.Instance|BindingFlags.Static|BindingFlags.Public|BindingFlags.NonPublic).Where(x => x.Name == methodName).Where(x => {
					var pi = x.GetParameters();
					// A match needs the same parameter count and, position by position, an equal
					// string form; the first matching method is used.
					return pi.Length == parametersInfo.Length && !pi.Where((t, i) => GetParameterInfo(t) != parametersInfo[i]).Any();
				}).FirstOrDefault();
			}).With(x => genericArguments.Length > 0 ? x.MakeGenericMethod(genericArguments.Select(t => t.value).ToArray()) : x);
		}
		
		protected override void Setter(object value)
		{
			parentType.suicide();
			// Do skips a null array, so the first assignment, when no generic arguments exist yet,
			// does not fail.
			genericArguments.Do(x => x.suicide());
			var m = value as MethodInfo;
			if(m != null) {
				parentType = Serialize.CreateType(m.DeclaringType);
				genericArguments = (m.IsConstructedGenericMethod ? m.GetGenericArguments() : Type.EmptyTypes).Select(x => Serialize.CreateType(x)).ToArray();
				// For a constructed generic method the parameter strings come from the generic
				// definition, because GetMethods returns definitions. For example, Foo<int>(T x)
				// stores the strings of Foo<T> plus the argument int, and Getter finds Foo<T> and
				// calls MakeGenericMethod(int).
				parametersInfo = (m.IsConstructedGenericMethod ? m.GetGenericMethodDefinition() : m).GetParameters().Select(x=>GetParameterInfo(x)).ToArray();
				methodName = m.Name;
			}
			else{
				parentType = null;
				genericArguments = null;
				parametersInfo = null;
				methodName = null;
			}
		}
		
		private static string GetParameterInfo(ParameterInfo parameterInfo)
		{
			return parameterInfo.ToString ();
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy ();
			parentType.suicide ();
			genericArguments.Do(x => x.suicide());
		}
	}
}
