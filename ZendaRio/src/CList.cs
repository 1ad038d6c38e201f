/*
 * Typed wrappers over List<T> for Int16, ulong, double, string, DateTime and byte. Each has an
 * empty constructor and a copy constructor that copies element by element. The double list also
 * offers Max and Min, computed by a linear scan.
 */
using System;
using System.Collections.Generic;

namespace ZendaRio
{
    public class CListInt16 : List<Int16>
    {
        public CListInt16()
        {
            this.Clear();
        }

        /// <summary>
        /// Builds a separate list holding rhs's elements in the same order, so later adds or
        /// removals on either list leave the other unchanged; a null rhs makes the foreach throw.
        /// </summary>
        public CListInt16(CListInt16 rhs)
        {
            this.Clear();
            foreach (Int16 t in rhs)
            {
                this.Add(t);
            }
        }
    }

    public class CListULong : List<ulong>
    {
        public CListULong()
        {
            this.Clear();
        }

        public CListULong(CListULong rhs)
        {
            this.Clear();
            foreach (ulong t in rhs)
            {
                this.Add(t);
            }
        }
    }

    public class CListDouble : List<double>
    {
        public CListDouble()
        {
            this.Clear();
        }

        public CListDouble(CListDouble rhs)
        {
            this.Clear();
            foreach (double t in rhs)
            {
                this.Add(t);
            }
        }

        /// <summary>
        /// The scan is seeded with the first element, so all-negative data works: {-3, -1} gives
        /// -1. An empty list returns 0.0, which cannot be told apart from a real maximum of 0.0.
        /// </summary>
        public double Max
        {
            get
            {
                double result = 0.0;
                if (this.Count > 0)
                {
                    result = this[0];
                    for (int i = 1; i < this.Count; i++)
                    {
                        if (this[i] > result)
                        {
                            result = this[i];
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Works like Max with the comparison reversed: {2, 5, 1} gives 1, and an empty list again
        /// yields 0.0.
        /// </summary>
        public double Min
        {
            get
            {
                double result = 0.0;
                if (this.Count > 0)
                {
                    result = this[0];
                    for (int i = 1; i < this.Count; i++)
                    {
                        if (this[i] < result)
                        {
                            result = this[i];
                        }
                    }
                }
                return result;
            }
        }
    }

    public class CListString : List<string>
    {
        public CListString()
        {
            this.Clear();
        }

        /// <summary>
        /// Copies string references; since strings are immutable, neither list can change the other
        /// through its elements.
        /// </summary>
        public CListString(CListString rhs)
        {
            this.Clear();
            foreach (string t in rhs)
            {
                this.Add(t);
            }
        }
    }

    public class CListDateTime : List<DateTime>
    {
        public CListDateTime()
        {
            this.Clear();
        }

        public CListDateTime(CListDateTime rhs)
        {
            this.Clear();
            foreach (DateTime t in rhs)
            {
                this.Add(t);
            }
        }
    }

    public class CListByte : List<byte>
    {
        public CListByte()
        {
            this.Clear();
        }

        public CListByte(CListByte rhs)
        {
            this.Clear();
            foreach (byte t in rhs)
            {
                this.Add(t);
            }
        }
    }
}
