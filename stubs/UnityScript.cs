// Stand-in for the UnityScript runtime library that the decompiled scripts name: the growing
// Array, with only the members the scripts call.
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
