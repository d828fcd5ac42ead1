/*
 * Keeps an int only in XORed form and decodes it with the same key whenever it is read. Each
 * operator decodes its operands and computes with ordinary int arithmetic. The result converts
 * back through the implicit conversion from int, which encodes it again.
 */
using UnityEngine;

namespace Utilities
{
    public struct SafeInt
    {
        private int value;
        private const int xorKey = 372057601;

        public SafeInt(int i)
        {
            value = i ^ xorKey;
        }

        private int Get()
        {
            // XOR with one key twice is the identity: 5 is stored as 5 ^ xorKey, and Get returns
            // 5.
            return value ^ xorKey;
        }

        public override string ToString()
        {
            return (value ^ xorKey).ToString();
        }

        public static SafeInt operator +(SafeInt a, int b)
        {
            return a.Get() + b;
        }

        public static SafeInt operator +(SafeInt a, SafeInt b)
        {
            return a.Get() + b.Get();
        }

        public static SafeInt operator --(SafeInt a)
        {
            return a.Get() - 1;
        }

        public static SafeInt operator /(SafeInt a, int b)
        {
            return a.Get() / b;
        }

        public static SafeInt operator /(SafeInt a, SafeInt b)
        {
            // Integer division truncates toward zero, so 7 / 2 gives 3. It throws
            // DivideByZeroException when the divisor decodes to 0, and the % operators do the
            // same.
            return a.Get() / b.Get();
        }

        public static implicit operator SafeInt(int value)
        {
            return new SafeInt(value);
        }

        public static implicit operator int(SafeInt a)
        {
            return a.Get();
        }

        public static SafeInt operator ++(SafeInt a)
        {
            return a.Get() + 1;
        }

        public static SafeInt operator %(SafeInt a, SafeInt b)
        {
            return a.Get() % b.Get();
        }

        public static SafeInt operator %(SafeInt a, int b)
        {
            return a.Get() % b;
        }

        public static SafeInt operator *(SafeInt a, SafeInt b)
        {
            return a.Get() * b.Get();
        }

        public static SafeInt operator *(SafeInt a, int b)
        {
            return a.Get() * b;
        }

        public static SafeInt operator -(SafeInt a, int b)
        {
            return a.Get() - b;
        }

        public static SafeInt operator -(SafeInt a, SafeInt b)
        {
            return a.Get() - b.Get();
        }
    }
}
