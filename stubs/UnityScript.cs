// Stand-in for the UnityScript and Boo runtime libraries that the decompiled scripts name: the
// growing Array and RuntimeServices.Coerce, with only the members the scripts call.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	/// <summary>A growing list; setting the item one past the end appends it.</summary>
	public class Array : IEnumerable
	{
		ArrayList items = new ArrayList();

		public Array()
		{
		}

		public Array(System.Array from)
		{
			items.AddRange(from);
		}

		public static implicit operator Array(System.Array from)
		{
			return from == null ? null : new Array(from);
		}

		public int length
		{
			get { return items.Count; }
		}

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				if (index == items.Count)
				{
					items.Add(value);
				}
				else
				{
					items[index] = value;
				}
			}
		}

		public void Add(object value)
		{
			items.Add(value);
		}

		public System.Array ToBuiltin(Type type)
		{
			return items.ToArray(type);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The value itself when it already is of that type, else converted.</summary>
		public static object Coerce(object value, Type toType)
		{
			return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}
