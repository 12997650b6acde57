/*
 * Stores a constructor as data: its declaring type, its name and the text of each parameter.
 * Getter searches the declaring type's public and non-public instance constructors and returns the
 * first whose name and parameter strings match in order, or null when none does. Setter fills the
 * fields from a ConstructorInfo and clears them for any other value. The two operators convert
 * through Serialize.CreateConstructorInfo and value.
 */
using System.Linq;
using System.Monads;
using System.Reflection;

namespace Serialization.Manual
{
    public class SerializeConstructorInfo : SerializeMemberInfo
    {
        public string methodName;
        public string[] parametersInfo;
        public SerializeType parentType;

        protected SerializeConstructorInfo() { }

        public static implicit operator SerializeConstructorInfo(ConstructorInfo a)
        {
            return Serialize.CreateConstructorInfo(a);
        }
        public static explicit operator ConstructorInfo(SerializeConstructorInfo a)
        {
            return a.value;
        }

        public new ConstructorInfo value
        {
            get
            {
                return getValue<ConstructorInfo>();
            }
            set
            {
                setValue(value);
            }
        }

        protected override object Getter()
        {
            // Only instance constructors are searched, so a static constructor cannot be found
            // again.
            return parentType
                .With(v => v.value)
                .With(v => v.GetConstructors(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name == methodName).Where(x => {
                    var parameters = x.GetParameters();
                    // Lengths are compared first so that indexing parametersInfo by i stays in
                    // range. A constructor taking an int and one taking a string differ in their
                    // first parameter string, so only one passes.
                    return parameters.Length == parametersInfo.Length && !parameters.Where((t, i) => GetParameterInfo(t) != parametersInfo[i]).Any();
                }).FirstOrDefault());
        }
        protected override void Setter(object value)
        {
            // The old type child is released before every assignment, including when the new value
            // is not a ConstructorInfo.
            parentType.suicide();
            var constructorInfo = value as ConstructorInfo;
            if (constructorInfo != null)
            {
                parentType = Serialize.CreateType(constructorInfo.DeclaringType);
                // Each parameter is kept as its ToString text, in declaration order, to be
                // compared again in Getter.
                parametersInfo = constructorInfo.GetParameters().Select(x => GetParameterInfo(x)).ToArray();
                methodName = constructorInfo.Name;
            }
            else
            {
                parentType = null;
                parametersInfo = null;
                methodName = null;
            }
        }

        private static string GetParameterInfo(ParameterInfo parameterInfo)
        {
            // Getter and Setter must both build parameter strings through this method, or stored
            // strings would never match the ones they are compared against.
            return parameterInfo.ToString();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            parentType.suicide();
        }
    }
}
