/*
 * Checks SQLRowVersion, which converts implicitly from byte[], covering its comparison and
 * equality operators and the ordering used by Sort and Max. V builds each operand from an unsigned
 * number, so every case reads as an integer comparison. A null version sorts below every other
 * version, an empty array gives a null value, and an array of length 4 is rejected.
 */
using SolviTec;
using Xunit;

namespace SolviTec.Tests
{
    // The rowversion comparisons that the pollers rest on: big-endian 8-byte values, null lowest.
    public class SQLRowVersionTests
    {
        private static SQLRowVersion V(ulong v)
        {
            // On a little-endian machine GetBytes puts the low byte first; reversing gives
            // big-endian, so 0x100 becomes 00 00 00 00 00 00 01 00.
            var b = System.BitConverter.GetBytes(v);
            System.Array.Reverse(b);
            return b;
        }

        [Fact]
        public void ComparesAsBigEndianNumbers()
        {
            // A last-byte comparison would rank 0xFF (last byte FF) above 0x100 (last byte 00);
            // big-endian order ranks them as numbers.
            SQLRowVersion a = V(0x00000000000000FF), b = V(0x0000000000000100);
            Assert.True(a < b);
            Assert.True(b > a);
            Assert.True(a <= b && b >= a && a != b);
            Assert.True(V(5) == V(5));
            Assert.Equal(0x100UL, b.value);
        }

        [Fact]
        public void NullIsBelowEveryVersion()
        {
            // A null byte[] converts to a null SQLRowVersion, yet the operators accept it and
            // treat two nulls as equal.
            SQLRowVersion none = (byte[])null, nista = (byte[])null, a = V(1);
            Assert.Null(none);
            Assert.True(none < a);
            Assert.False(a < none);
            Assert.True(a > none);
            Assert.False(none > nista);
            Assert.True(none <= a && a >= none && none <= nista && none >= nista);
            Assert.False(none >= a || a <= none);
            Assert.True(none == (SQLRowVersion)(byte[])null);
            // An empty array gives a null value, and a 4-byte array throws ArgumentException.
            Assert.Null(new SQLRowVersion(new byte[0]).value);
            Assert.Throws<System.ArgumentException>(() => new SQLRowVersion(new byte[4]));
        }

        [Fact]
        public void SortsAndFindsTheMaximum()
        {
            var list = new System.Collections.Generic.List<SQLRowVersion> { V(3), V(1), V(2) };
            list.Sort();
            Assert.Equal(1UL, list[0].value);
            Assert.Equal(3UL, System.Linq.Enumerable.Max(list).value);
        }
    }
}
