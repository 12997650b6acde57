// A plain stand-in for the Unity engine's Object (the engine is a host that is not rebuilt):
// only the members that the library, its example and tests call.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private bool destroyed;

        // Marks the object destroyed, then sends it the OnDestroy message as the engine does.
        public static void DestroyImmediate(Object obj)
        {
            obj.destroyed = true;
            obj.GetType().GetMethod("OnDestroy", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(obj, null);
        }

        // The engine's copy: a new object of the same type holding only the stored fields
        // (public, not [NonSerialized], and not of type object, which the engine does not store).
        public static T Instantiate<T>(T original) where T : Object
        {
            var type = original.GetType();
            var copy = (T)Activator.CreateInstance(type, true);
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if ((field.Attributes & FieldAttributes.NotSerialized) == 0 && field.FieldType != typeof(object))
                    field.SetValue(copy, field.GetValue(original));
            return copy;
        }

        // A destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
