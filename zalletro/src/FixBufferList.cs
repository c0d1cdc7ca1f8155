/*
 * Serves a read-only list of fixed length while holding only a window of at most maxSize items in
 * memory. Reading an index outside the window replaces the whole window through the
 * GetMoreDataHandler callback, centred on that index where possible. Any failure during a read
 * returns the errorData value given to the constructor instead of throwing. The enumerator walks
 * the indexes through the indexer, so enumerating also loads windows as it goes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace zalletro
{
    public class FixBufferList<T> : IList<T>, ICollection
    {
        /// <summary>
        /// Total length reported by Count; it is set only in the constructor and does not depend on
        /// how many items are loaded.
        /// </summary>
        private int _count;
        private int _maxSize;
        /// <summary>
        /// List position of _contents[0]; the indexer maps list index i to _contents[i -
        /// startOffset].
        /// </summary>
        private int startOffset = 0;

        private GetMoreDataHandler _getMoreData;

        private List<T> _contents = new List<T>();

        private T _errorData;

        /// <summary>
        /// Receives the starting position and the number of items to fetch, and returns the items
        /// for that range.
        /// </summary>
        public delegate List<T> GetMoreDataHandler(int offset, int limit);

        public FixBufferList(int maxSize, int count, GetMoreDataHandler getMoreData, T errorData)
        {
            this._maxSize = maxSize;
            this._count = count;
            this._getMoreData = getMoreData;
            this._errorData = errorData;
        }

        /// <summary>
        /// This searches only the loaded window, and the result is a position in the whole list.
        /// </summary>
        public int IndexOf(T item)
        {
            int index = _contents.IndexOf(item);
            return index < 0 ? -1 : index + startOffset;
        }

        public void Insert(int index, T item)
        {
            throw new NotImplementedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotImplementedException();
        }

        public T this[int index]
        {
            get
            {
                try
                {
                    if (index >= 0 && index < this.Count)
                    {
                        // True when the index lies outside startOffset .. startOffset + loaded -
                        // 1; an empty window always reloads for any index at or past startOffset.
                        if ((startOffset + _contents.Count - 1 < index) || (startOffset > index))
                        {
                            _contents.Clear();
                            // Centres the window on the index and then clamps it. With maxSize 50
                            // and count 200, index 120 loads 95..144, index 190 is shifted back to
                            // start at 150, and index 10 is raised to start at 0.
                            startOffset = index - _maxSize / 2;
                            if (startOffset + _maxSize > this.Count)
                            {
                                startOffset = this.Count - _maxSize;
                            }

                            // Also covers lists shorter than maxSize: with count 30 and maxSize
                            // 50, the start of 20 - 25 moves up to 0, and the window covers the
                            // whole list.
                            if (startOffset < 0)
                            {
                                startOffset = 0;

                            }
                            List<T> results = _getMoreData(startOffset, _maxSize);
                            _contents.AddRange(results);

                        }

                    }

                    // An out-of-range index skips loading and fails here unless it falls inside
                    // the loaded window. A callback that returns too few items also fails here,
                    // and the catch turns either case into _errorData.
                    return _contents[index - startOffset];
                }
                catch (Exception) {

                    // The window was cleared before the callback ran, so after a failed fetch the
                    // next read finds it empty and fetches again.
                    return _errorData;
                }

            }
            set
            {
                throw new NotImplementedException();
            }
        }
        public void Add(T item)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            // Drops only the loaded window; Count keeps its value, and the next read loads again.
            _contents.Clear();
            startOffset = 0;
        }

        public bool Contains(T item)
        {
            // Checks only the items currently loaded, not the whole list.
            return this._contents.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        public bool Remove(T item)
        {
            throw new NotImplementedException();
        }

        public int Count
        {
            get
            {

                return _count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotImplementedException();
        }

        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }

        object ICollection.SyncRoot
        {
            get
            {
                return null;
            }
        }



        public IEnumerator<T> GetEnumerator()
        {

            return new FixBufferListEnumerator<T>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {

            return new FixBufferListEnumerator<T>(this);

        }


        class FixBufferListEnumerator<T1> : IEnumerator<T1>
        {
            private FixBufferList<T1> parent;

            /// <summary>
            /// Starts before the first element; MoveNext raises it and stops once it reaches
            /// parent.Count.
            /// </summary>
            private int innerCount = -1;

            public FixBufferListEnumerator(FixBufferList<T1> parent)
            {
                this.parent = parent;

            }


            void IDisposable.Dispose()
            {

            }

            bool IEnumerator.MoveNext()
            {
                innerCount = innerCount + 1;
                return innerCount < parent.Count;
            }

            void IEnumerator.Reset()
            {
                innerCount = -1;
            }

            object IEnumerator.Current
            {
                get
                {

                    // Reads through the parent's indexer, so it can trigger a window load and
                    // returns errorData on failure.
                    return parent[innerCount];
                }
            }

            T1 IEnumerator<T1>.Current
            {
                get
                {
                    return parent[innerCount];
                }
            }


        }
    }
}
