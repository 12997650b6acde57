/*
 * Stores an enum value as its enum type plus its position among the type's declared values. Setter
 * finds that position with Enum.GetValues, and Getter maps it back to a name with Enum.GetNames
 * and parses that name with Enum.Parse.
 */
using Serialization.Expressions;
using System;
using System.Linq;
using System.Monads;

namespace Serialization.Manual
{
    public class SerializeEnum : SerializeBase
    {
        public SerializeType type;
        public int index;

        protected SerializeEnum() { }

        public new Enum value
        {
            get
            {
                return getValue<Enum>();
            }
            set
            {
                setValue(value);
            }
        }

        protected override object Getter()
        {
            // GetNames and GetValues order members the same way, by underlying value. For an enum
            // Red, Green, Blue, index 1 gives "Green", which parses back to Green.
            return Enum.Parse(type.value, Enum.GetNames(type.value)[index]);
        }
        protected override void Setter(object value)
        {
            var enumValue = value as Enum;
            type.suicide();
            type = Serialize.CreateType(enumValue.With(x => x.GetType()));
            // FindIndex returns the first declared member equal to the value, so aliases with the
            // same value share an index; a value matching no declared member gives -1.
            index = Enum.GetValues(enumValue.With(x => x.GetType()))
                .Cast<Enum>()
                .ToList()
                .FindIndex(x => x.Equals(value));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            type.suicide();
        }
    }
}
