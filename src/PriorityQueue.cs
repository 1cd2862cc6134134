/*
 * A min-priority queue built from a SortedDictionary of FIFO queues keyed by priority: the lowest
 * number comes out first, and equal priorities keep insertion order.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class PriorityQueue<T0>
{
	public bool IsEmpty()
	{
		return this.queues.Count == 0;
	}

	public void Enqueue(int priority, T0 item)
	{
		Queue<T0> queue;
		if (!this.queues.TryGetValue(priority, out queue))
		{
			queue = new Queue<T0>();
			this.queues.Add(priority, queue);
		}
		queue.Enqueue(item);
	}

	public T0 Peek()
	{
		return this.queues.First<KeyValuePair<int, Queue<T0>>>().Value.Peek();
	}

	public T0 Dequeue()
	{
		KeyValuePair<int, Queue<T0>> keyValuePair = this.queues.First<KeyValuePair<int, Queue<T0>>>();
		Queue<T0> value = keyValuePair.Value;
		T0 result = value.Dequeue();
		// Emptied buckets are removed so IsEmpty and First see only non-empty queues; Peek or
		// Dequeue on an empty queue throws from First.
		if (value.Count == 0)
		{
			int key = keyValuePair.Key;
			this.queues.Remove(key);
		}
		return result;
	}

	private SortedDictionary<int, Queue<T0>> queues = new SortedDictionary<int, Queue<T0>>();
}
