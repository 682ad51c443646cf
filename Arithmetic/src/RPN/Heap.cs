/*
 * A last-in, first-out store backed by a List: Push appends at the end, and Pop removes and
 * returns the most recently pushed item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Arithmetic.RPN
{
    public class Heap<T>
    {
        private readonly List<T> items;

        public Heap()
        {
            this.items = new List<T>();
        }

        public void Push(T item)
        {
            this.items.Add(item);
        }

        public int Count => this.items.Count;

        public T Pop()
        {
            // Popping an empty heap throws instead of returning a default value.
            if (this.Count < 1)
                throw new ArgumentNullException();
            var obj = this.items.Last();
            this.items.RemoveAt(this.items.Count - 1);
            return obj;
        }
    }
}
