/*
 * Lazy, persisted holder for values that Unity cannot serialize directly. Subclasses turn a value
 * into serializable fields in Setter and rebuild it in Getter. The live object is cached in a
 * field that Unity does not serialize.
 */
using System;
using System.Monads;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

namespace Serialization.Manual {
	public abstract class SerializeBase : ScriptableObject {
		
		public bool isNull = true;

		[NonSerialized]
		private object _value;

		protected abstract object Getter();
		protected abstract void Setter(object value);
		
		public object value
		{
			get{
				return this.getValue<object>();
			}

			set
			{
				this.setValue<object>(value);
			}
		}


		protected T getValue<T>()
		{
			// After Unity reloads the asset, the cache is empty but isNull is still false, so
			// Getter rebuilds the value once and caches it.
			if (object.Equals(_value, default(T)) && !isNull) _value = Getter ();
			
			isNull = object.Equals (_value, default(T));
			
			if (isNull)
				return default(T);
			else
				return (T)_value;
		}

		protected void setValue<T>(T value)
		{
			_value = value;
			
			isNull = object.Equals (_value, default(T));
			
			// Setting null only marks isNull; Setter is not called, so the subclass fields are
			// left as they were.
			if (!isNull)
				Setter (value);
		}


		protected virtual void OnDestroy()
		{
			
		}
	}

}
