/*
 * Narrows the untyped value to MemberInfo for the field and method serializers.
 */
using UnityEngine;
using System.Reflection;
using System.Monads;

namespace Serialization.Manual {
	public abstract class SerializeMemberInfo : SerializeBase
	{
		public new MemberInfo value
		{
			get{ return this.getValue<MemberInfo>();}
			
			set{ this.setValue<MemberInfo>(value);}
		}
	}
}
