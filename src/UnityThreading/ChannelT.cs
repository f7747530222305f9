using System.Collections.Generic;
using System.Threading;

namespace UnityThreading
{
    /// <summary>
    /// Defines a channel for passing data of type T from a thread to another, first in first out.
    /// </summary>
    public class Channel<T>
    {
        private readonly Queue<T> buffer = new Queue<T>();

        public void Write(T item)
        {
            lock (buffer)
            {
                buffer.Enqueue(item);
                Monitor.PulseAll(buffer);
            }
        }

        /// <summary>
        /// Blocks until an item has been written, then takes it.
        /// </summary>
        public T Read()
        {
            lock (buffer)
            {
                while (buffer.Count == 0)
                    Monitor.Wait(buffer);
                return buffer.Dequeue();
            }
        }
    }
}
