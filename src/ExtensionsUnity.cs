/*
 * Destroys Unity objects immediately and reports whether one was there. The list variant first
 * removes the entry at the index, then destroys it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class ExtensionsUnity {

	public static bool suicide<T> (this List<T> list, int index) where T: UnityEngine.Object{
		var v = list[index];
		list.RemoveAt (index);
		return v.suicide ();
	}

	public static bool suicide(this UnityEngine.Object obj)
	{
		if (obj != null) {
			UnityEngine.Object.DestroyImmediate(obj);
			return true;
		}
		
		return false;
	}

	
}
