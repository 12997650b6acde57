/*
 * Persists a field reference as its declaring type plus the field name, and finds it again through
 * reflection when read.
 */
using UnityEngine;
using System.Reflection;
using System.Monads;

namespace Serialization.Manual
{
	public class SerializeFieldInfo : SerializeMemberInfo
	{
		public SerializeType parentType;
		public string fieldname;

		protected SerializeFieldInfo () {
		}

		public new FieldInfo value
		{
			get{ return (FieldInfo)base.value;}
			
			set{base.value = value;}
		}

		protected override object Getter()
		{
			// Because the stored parent is the declaring type, searching instance, static, public
			// and non-public members there finds private and static fields by name.
			return parentType.value.GetField (fieldname, BindingFlags.Instance|BindingFlags.Static|BindingFlags.Public|BindingFlags.NonPublic);
		}
		
		protected override void Setter(object value)
		{
			var v = value as FieldInfo;
			parentType.suicide ();
			if (v != null) {
				this.parentType = Serialize.CreateType(v.DeclaringType);
				this.fieldname = v.Name;
			} else {
				this.parentType = null;
				this.fieldname = null;
			}
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy ();
			parentType.suicide ();
		}
	}

}
