/// <summary>
/// Linked last-in-first-out stack of objects. Push prepends an entry, Pop removes the newest entry
/// and throws InvalidOperationException when empty, and count tracks the number of entries.
/// </summary>
public class Stack 
{
	private Entry top;
	private int _count;

	public int count { get { return _count; } }

    public void Push(object data)
    {
        top = new Entry(top, data);
        _count++;
    }
    public object Pop()
    {
        if (top == null) throw new System.InvalidOperationException();
        object result = top.data;
        top = top.next;
        _count--;
        return result;
    }
    class Entry
    {
        public Entry next;
        public object data;

        public Entry(Entry next, object data)
        {
            this.next = next;
            this.data = data;
        }
    }
}
