/*
 * A first-in, first-out buffer of pending items. add enqueues without a bound, and addLimit caps
 * the buffer at limit (10). next removes the oldest item, while first and last only read the
 * oldest or newest. Each read on an empty buffer returns default(T) instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
public class CCFlyingTextManager<T> 
{
    private Queue<T> quene_ = new Queue<T>();

    public int limit { get; private set; }

    public CCFlyingTextManager()
    {
        limit = 10;
        clear();
    }

    private void clear()
    {
        quene_.Clear();
    }

    public void add(T t)
    {
        quene_.Enqueue(t);
    }

    public void addLimit(T t)
    {
        quene_.Enqueue(t);
        // When the buffer already holds 10 items, an 11th enqueue makes Count 11, which exceeds
        // 10, so the oldest item is discarded.
        if(quene_.Count > limit)
        {
            quene_.Dequeue();
        }
    }

    public int count
    {
        get
        {
            return quene_.Count;
        }
    }

    public T next()
    {
        if(quene_.Count == 0)
            return default(T);
        return quene_.Dequeue();
    }

    public T last()
    {
        if (quene_.Count == 0)
            return default(T);

        return quene_.Last();
    }

    public T first()
    {
        if (quene_.Count == 0)
            return default(T);
        return quene_.First();
    }

    public T[] toArray()
    {
        return quene_.ToArray();
    }
}
