// Plain stand-in for URandom: a shuffle bag drawn with UnityEngine.Random without putting back, refilled when empty.
using System.Collections.Generic;

namespace URandom
{
	public class UnityRandom
	{
		public ShuffleBagCollection<float> ShuffleBag(Dictionary<float, int> weights)
		{
			ShuffleBagCollection<float> bag = new ShuffleBagCollection<float>();
			foreach (KeyValuePair<float, int> pair in weights)
				bag.Add(pair.Key, pair.Value);
			return bag;
		}
	}

	public class ShuffleBagCollection<T>
	{
		readonly List<T> items = new List<T>();
		readonly List<T> left = new List<T>();

		internal void Add(T item, int count)
		{
			for (int i = 0; i < count; i++)
				items.Add(item);
		}

		public T Next()
		{
			if (left.Count == 0)
				left.AddRange(items);
			int i = UnityEngine.Random.Range(0, left.Count);
			T item = left[i];
			left.RemoveAt(i);
			return item;
		}
	}
}
