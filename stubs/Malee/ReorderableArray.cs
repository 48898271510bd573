// Stand-in for Malee's ReorderableArray<T>: a serialized list the game subclasses for its inspector lists.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Malee
{
	[Serializable]
	public abstract class ReorderableArray<T> : IEnumerable<T>
	{
		[SerializeField]
		protected List<T> array = new List<T>();

		public T this[int index]
		{
			get { return array[index]; }
		}

		public int Count
		{
			get { return array.Count; }
		}

		public int Length
		{
			get { return array.Count; }
		}

		// Lets a host (a scene builder) fill the list with a collection initializer.
		public void Add(T item)
		{
			array.Add(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return array.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
