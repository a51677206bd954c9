/*
 * Wraps an eight-byte row version so that versions can be ordered and compared by value. The bytes
 * are read big-endian into an unsigned 64-bit number, and the comparison operators work on that
 * number. Implicit conversions let entity byte[] version properties be used directly where a
 * SQLRowVersion is expected, and back again. A null reference sorts below any instance, and an
 * empty array gives an instance whose value is null.
 */
using System;
using System.Linq;

namespace SolviTec
{
    public class SQLRowVersion : IComparable
    {
        private byte[] _timestamp;
        private ulong? _value;

        public byte[] bytevalue
        {
            get
            {
                return _timestamp;
            }
            // Null or empty input sets value to null. Any other length throws before either field
            // changes. For example, bytes 00 00 00 00 00 00 07 D1 reversed read as 0x07D1, giving
            // 2001 whatever the machine's byte order.
            set
            {
                if (value != null && value.Length != 0)
                {
                    if(value.Length != 8)
                    {
                        throw new ArgumentException("Timestamp mora biti dug 8 bajta.");
                    }

                    _value = BitConverter.ToUInt64(value.Reverse().ToArray(), 0);
                }
                else
                {
                    _value = null;
                }
                _timestamp = value;
            }
        }

        public ulong? value
        {
            get
            {
                return _value;
            }
        }

        public SQLRowVersion(byte[] timestamp)
        {
            this.bytevalue = timestamp;
        }
        
        /// <summary>
        /// A null array gives a null reference, not an instance. An empty array gives an instance
        /// with a null value, and a wrong length throws ArgumentException from the setter.
        /// </summary>
        public static implicit operator SQLRowVersion(byte[] timestamp)
        {
            if (timestamp != null)
            {
                return new SQLRowVersion(timestamp);
            }
            else
            {
                return null;
            }
        }

        public static implicit operator byte[] (SQLRowVersion timestamp)
        {
            if(timestamp != null)
            {
                return timestamp.bytevalue;
            }
            return null;
        }
        
        /// <summary>
        /// The null checks call the overloaded ==, which tests references before reading value, so
        /// they do not recurse. With two instances, the lifted comparison returns false when either
        /// value is null.
        /// </summary>
        public static bool operator < (SQLRowVersion x, SQLRowVersion y)
        {
            if (x == null && y == null)
            {
                return false;
            }
            else if (x == null)
            {
                return true;
            }
            else if (y == null)
            {
                return false;
            }
            else
            {
                return (x.value < y.value);
            }
        }

        public static bool operator > (SQLRowVersion x, SQLRowVersion y)
        {
            if (x == null && y == null)
            {
                return false;
            }
            else if (x == null)
            {
                return false;
            }
            else if (y == null)
            {
                return true;
            }
            else
            {
                return (x.value > y.value);
            }
        }

        public static bool operator >= (SQLRowVersion x, SQLRowVersion y)
        {
            // Equality here covers two null references, as well as two instances whose values are
            // both null.
            return x > y || x == y;
        }

        public static bool operator <= (SQLRowVersion x, SQLRowVersion y)
        {
            return x < y || x == y;
        }

        /// <summary>
        /// Compares the decoded numbers, not the arrays.
        /// </summary>
        public static bool operator == (SQLRowVersion x, SQLRowVersion y)
        {
            if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
            {
                return true;
            }
            else if (!ReferenceEquals(x, null) && !ReferenceEquals(y, null))
            {
                return x.value == y.value;
            }
            return false;
        }

        public static bool operator != (SQLRowVersion x, SQLRowVersion y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Returns -1 or 1 from &lt; and &gt;, and 0 when neither holds. That 0 also covers an
        /// instance whose value is null compared with any other instance. A null argument returns
        /// 1, and an argument of another type throws InvalidCastException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            int rslt = 0;
            SQLRowVersion srv = null;
            if (obj != null)
            {
                srv = (SQLRowVersion)obj;
                if (this < srv)
                {
                    rslt = -1;
                }
                else if(this > srv)
                {
                    rslt = 1;
                }
                else
                {
                    rslt = 0;
                }
            }
            else
            {
                rslt = 1;
            }
            return rslt;
        }
    }
}
