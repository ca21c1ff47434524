/*
 * Keeps a queue of chat items waiting to be shown and a history queue of items already taken, each
 * capped at 10 by default. Callers push with add or addLimit and pull with next, which moves each
 * item into history and trims history to its cap. SortChat reorders the waiting queue by message
 * time through ChatTimeComparer, which works only when T is ChatData.
 */
using System.Collections.Generic;
using UniLinq;
[IFix.Patch]
public class CCChatManager<T>
{
    public int historyLimitCount
    {
        get; private set;
    }
    public int displayLimitCount
    {
        get; private set;
    }
    private Queue<T> chatQueue_ = new Queue<T>();
    private Queue<T> historyQueue_ = new Queue<T>();
    public CCChatManager()
    {
        historyLimitCount = 10;
        displayLimitCount = 10;
        clear();
    }
    public void add(T t)
    {
        chatQueue_.Enqueue(t);
    }
    /// <summary>
    /// Keeps at most displayLimitCount waiting items by dropping the oldest: with the cap of 10,
    /// the eleventh call removes the first item added.
    /// </summary>
    public void addLimit(T t)
    {
        chatQueue_.Enqueue(t);
        if (chatQueue_.Count > displayLimitCount)
        {
            chatQueue_.Dequeue();
        }
    }
    private void clear()
    {
        chatQueue_.Clear();
        historyQueue_.Clear();
    }
    /// <summary>
    /// Empties only the waiting queue; history is kept.
    /// </summary>
    public void clearAll()
    {
        chatQueue_.Clear();
    }
    public int count
    {
        get
        {
            return chatQueue_.Count;
        }
    }
    /// <summary>
    /// On an empty queue returns default(T), which is null for reference types.
    /// </summary>
    public T next()
    {
        if (chatQueue_.Count == 0)
        {
            return default(T);
        }
        T t = chatQueue_.Dequeue();
        historyQueue_.Enqueue(t);
        if (historyQueue_.Count > historyLimitCount)
        {
            historyQueue_.Dequeue();
        }
        return t;
    }
    public T last()
    {
        if (chatQueue_.Count == 0)
        {
            return default(T);
        }
        return chatQueue_.Last();
    }
    public T first()
    {
        if (chatQueue_.Count == 0)
        {
            return default(T);
        }
        return chatQueue_.First();
    }
    public T[] toArray()
    {
        return chatQueue_.ToArray();
    }
    /// <summary>
    /// Rebuilds the waiting queue in ascending time order; items go back through add, so no display
    /// cap is applied.
    /// </summary>
    public void SortChat()
    {
        T[] ts = toArray();
        List<T> list = new List<T>();
        list.Clear();
        for (int i = 0; i < ts.Length; i++)
        {
            list.Add(ts[i]);
        }
        list.Sort(new ChatTimeComparer());
        chatQueue_.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            add(list[i]);
        }
    }

    /// <summary>
    /// Both items are cast with as, so any T that is not ChatData gives null and the comparison
    /// throws; items with an empty ctime get -1 and sort first.
    /// </summary>
    public class ChatTimeComparer : IComparer<T>
    {
        public int Compare(T a, T b)
        {
            ChatData message01 = a as ChatData;
            ChatData message02 = b as ChatData;
            if (message01.getCTime() == message02.getCTime())
            {
                return 0;
            }
            if (message01.getCTime() > message02.getCTime())
            {
                return 1;
            }
            return -1;
        }
    }
}
