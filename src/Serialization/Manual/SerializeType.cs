/*
 * Stores a Type as its assembly-qualified name and resolves it again with Type.GetType. The
 * implicit and explicit operators convert both ways through Serialize.CreateType and value.
 */
using System;
using System.Linq;
using System.Monads;

namespace Serialization.Manual
{
    public class SerializeType : SerializeBase
    {
        public string fullName;

        protected SerializeType() { }

        public static implicit operator SerializeType(Type a)
        {
            return Serialize.CreateType(a);
        }
        public static explicit operator Type(SerializeType a)
        {
            return a.value;
        }

        public new Type value
        {
            get
            {
                return getValue<Type>();
            }
            set
            {
                setValue(value);
            }
        }

        protected override object Getter()
        {
            // Type.GetType returns null when the name cannot be resolved, for example when the
            // named assembly cannot be loaded.
            return Type.GetType(fullName);
        }
        protected override void Setter(object value)
        {
            // A null value, or one that is not a Type, stores an empty name instead of null. The
            // assembly-qualified name includes the assembly identity, so it resolves only where
            // that assembly is available.
            fullName = value.OfType<Type>().With(x => x.AssemblyQualifiedName) ?? "";
        }
    }
}
