/*
 * Holds a float as two parts: an integer part kept XORed with a fixed key, and a plain fractional
 * remainder. Get rebuilds the number from them. Every operator decodes its operands through Get
 * and computes in ordinary float arithmetic. The result goes back through the implicit conversion
 * from float, which encodes it again, so callers can use the struct like a float.
 */
using UnityEngine;

namespace Utilities
{
    public struct SafeFloat
    {
        private int flooredValue;
        private float remainder;
        private const int key = 372057601;

        /// <summary>
        /// Example: 3.75 gives integer part 3 and remainder 0.75. The cast truncates toward zero,
        /// so -2.5 gives -2 and -0.5. The integer part must fit in an int for the value to
        /// round-trip.
        /// </summary>
        public SafeFloat(float i)
        {
            flooredValue = (int)i;
            remainder = i - flooredValue;
            flooredValue = flooredValue ^ key;
        }

        private float Get()
        {
            // XOR with the same key restores the integer part, then the remainder is added back,
            // giving 3 + 0.75 = 3.75.
            return (flooredValue ^ key) + remainder;
        }

        public override string ToString()
        {
            return Get().ToString();
        }

        public static SafeFloat operator +(SafeFloat a, float b)
        {
            return a.Get() + b;
        }

        public static SafeFloat operator +(SafeFloat a, SafeFloat b)
        {
            return a.Get() + b.Get();
        }

        public static SafeFloat operator --(SafeFloat a)
        {
            return a.Get() - 1;
        }

        public static SafeFloat operator /(SafeFloat a, float b)
        {
            return a.Get() / b;
        }

        public static SafeFloat operator /(SafeFloat a, SafeFloat b)
        {
            return a.Get() / b.Get();
        }

        public static implicit operator SafeFloat(float value)
        {
            return new SafeFloat(value);
        }

        public static implicit operator float(SafeFloat a)
        {
            return a.Get();
        }

        public static SafeFloat operator ++(SafeFloat a)
        {
            return a.Get() + 1;
        }

        public static SafeFloat operator %(SafeFloat a, SafeFloat b)
        {
            return a.Get() % b.Get();
        }

        public static SafeFloat operator %(SafeFloat a, float b)
        {
            return a.Get() % b;
        }

        public static SafeFloat operator *(SafeFloat a, SafeFloat b)
        {
            return a.Get() * b.Get();
        }

        public static SafeFloat operator *(SafeFloat a, float b)
        {
            return a.Get() * b;
        }

        public static SafeFloat operator -(SafeFloat a, float b)
        {
            return a.Get() - b;
        }

        public static SafeFloat operator -(SafeFloat a, SafeFloat b)
        {
            return a.Get() - b.Get();
        }
    }
}
