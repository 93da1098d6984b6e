// Part of the imaging SDK replacement (see AtalaImage.cs): the pages of a document with a
// current page, which a viewer shows.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Atalasoft.Imaging
{
    public class ImageCollection : IEnumerable
    {
        private readonly List<AtalaImage> pages = new List<AtalaImage>();
        private int current = -1;

        // Raised when the pages or the current page change.
        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        public AtalaImage this[int index]
        {
            get { return pages[index]; }
            set { pages[index] = value; OnChanged(); }
        }

        public int Count { get { return pages.Count; } }

        internal int CurrentIndex
        {
            get { return current; }
        }

        public AtalaImage Current
        {
            get { return current >= 0 && current < pages.Count ? pages[current] : null; }
            set
            {
                int i = pages.IndexOf(value);
                if (i < 0) { pages.Add(value); i = pages.Count - 1; }
                current = i;
                OnChanged();
            }
        }

        public void Add(AtalaImage image)
        {
            pages.Add(image);
            if (current < 0) current = 0;
            OnChanged();
        }

        public void Insert(int index, AtalaImage image)
        {
            pages.Insert(index, image);
            if (current < 0) current = 0;
            else if (index <= current) current++;
            OnChanged();
        }

        public void Remove(AtalaImage image)
        {
            int i = pages.IndexOf(image);
            if (i >= 0) RemoveAt(i);
        }

        public void RemoveAt(int index)
        {
            pages.RemoveAt(index);
            if (index < current || current >= pages.Count) current--;
            if (current < 0 && pages.Count > 0) current = 0;
            OnChanged();
        }

        public void Replace(AtalaImage image)
        {
            if (current < 0) Add(image);
            else { pages[current] = image; OnChanged(); }
        }

        public void Clear()
        {
            pages.Clear();
            current = -1;
            OnChanged();
        }

        public bool MoveNext()
        {
            if (current + 1 >= pages.Count) return false;
            current++;
            OnChanged();
            return true;
        }

        public bool MovePrevious()
        {
            if (current <= 0) return false;
            current--;
            OnChanged();
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AtalaImage>(pages).GetEnumerator();
        }
    }
}
