/*
 * Queue that keeps only the newest maxSize items: when full, Enqueue drops the oldest first, so
 * size 2 after 1,2,3 holds 2,3; Items returns a copy.
 */
namespace tornevo.Core.DataTypes.Entities.ValueTypes;

public class FixedSizeQueue<T>
{
    private readonly Queue<T> _queue;
    private readonly int _maxSize;

    public FixedSizeQueue(int maxSize)
    {
        _maxSize = maxSize;
        _queue = new Queue<T>(maxSize);
    }

    public void Enqueue(T item)
    {
        if (_queue.Count == _maxSize)
        {
            _queue.Dequeue();
        }
        _queue.Enqueue(item);
    }

    public IReadOnlyCollection<T> Items => _queue.ToArray();
    public int Count => _queue.Count;
}
