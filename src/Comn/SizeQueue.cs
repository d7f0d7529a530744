/*
 * Bounded blocking queue shared between threads: Enqueue waits while maxSize items are held and
 * Dequeue waits while none are, both under a lock on the inner queue. PulseAll is sent only on the
 * transitions that can release waiters, reaching one item or dropping to maxSize - 1. A maxSize of
 * 0 or less makes every Enqueue wait indefinitely.
 */
using System.Collections.Generic;
using System.Threading;

namespace EVTELIN.Src.Comn
{
    class SizeQueue<T>
    {
        private readonly int maxSize;
        private readonly Queue<T> queue = new Queue<T>();

        public SizeQueue(int maxSize)
        {
            this.maxSize = maxSize;
        }

        public void Enqueue(T item)
        {
            lock (queue)
            {
                while (queue.Count >= maxSize)
                {
                    Monitor.Wait(queue);
                }
                queue.Enqueue(item);
                if (queue.Count == 1)
                {
                    Monitor.PulseAll(queue);
                }
            }
        }
        public T Dequeue()
        {
            lock (queue)
            {
                while (queue.Count == 0)
                {
                    Monitor.Wait(queue);
                }
                T item = queue.Dequeue();
                if (queue.Count == maxSize - 1)
                {
                    Monitor.PulseAll(queue);
                }
                return item;
            }
        }

        public int Count {
            get
            {
                return queue.Count;
            }
        }
    }
}
