using System.Collections.Generic;

/// <summary>
/// java.util.Hashtable over a Dictionary; get gives null for a missing key.
/// </summary>
public class MyHashTable
{
	private Dictionary<object, object> h = new Dictionary<object, object>();

	public void put(object key, object value)
	{
		h[key] = value;
	}

	public object get(object key)
	{
		object value;
		return h.TryGetValue(key, out value) ? value : null;
	}

	public bool containsKey(object key)
	{
		return h.ContainsKey(key);
	}

	public int size()
	{
		return h.Count;
	}

	public void clear()
	{
		h.Clear();
	}
}
