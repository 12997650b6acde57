/*
 * Persists an arbitrary value in one of two forms. Unity objects are kept as a direct asset
 * reference; anything else is binary-formatted and stored as a Base64 string. storageSimple
 * records which form is in use, and Getter reads from that form.
 */
using System;
using UnityEngine;
using System.Linq.Expressions;
using Serialization.Manual;
using System.Monads;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Serialization.Manual {
	public class SerializeValue : SerializeBase {
		public bool storageSimple;
		public string storage1;
		public UnityEngine.Object storage2;

		protected SerializeValue () {
		}

		protected override object Getter()
		{
			if (!storageSimple) return storage2;

			var bf = new BinaryFormatter ();
			var ms = new MemoryStream (Convert.FromBase64String(storage1));
			return bf.Deserialize (ms);
		}

		protected override void Setter(object value)
		{
			// Unity objects keep their reference so Unity can track the asset, instead of being
			// copied into bytes.
			if (value is UnityEngine.Object) {
				storage2 = value as UnityEngine.Object;
				storageSimple = false;
			} else {
				var ms = new MemoryStream();
				var bf = new BinaryFormatter();
				bf.Serialize(ms, value);
				storage1 = Convert.ToBase64String(ms.GetBuffer());
				storageSimple = true;
			}
		}
	}
}
