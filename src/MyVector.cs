using System.Collections.Generic;

/// <summary>
/// java.util.Vector over a List. Every call locks the list, since the network threads add to
/// Session_ME's queues while the frame loop takes from them. elementAt out of range gives null.
/// </summary>
public class MyVector
{
	private List<object> a = new List<object>();

	public MyVector()
	{
	}

	/// <summary>
	/// The name only tells vectors apart when debugging.
	/// </summary>
	public MyVector(string name)
	{
	}

	public void addElement(object o)
	{
		lock (a)
		{
			a.Add(o);
		}
	}

	public bool contains(object o)
	{
		lock (a)
		{
			return a.Contains(o);
		}
	}

	public object elementAt(int index)
	{
		lock (a)
		{
			return (index >= 0 && index < a.Count) ? a[index] : null;
		}
	}

	public void insertElementAt(object o, int index)
	{
		lock (a)
		{
			a.Insert(index, o);
		}
	}

	public void removeAllElements()
	{
		lock (a)
		{
			a.Clear();
		}
	}

	public void removeElement(object o)
	{
		lock (a)
		{
			a.Remove(o);
		}
	}

	public void removeElementAt(int index)
	{
		lock (a)
		{
			a.RemoveAt(index);
		}
	}

	public int size()
	{
		lock (a)
		{
			return a.Count;
		}
	}
}
