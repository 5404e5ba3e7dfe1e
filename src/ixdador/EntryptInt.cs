/*
 * Stores an int as a random salt, an encoded value and a hash, and reads and writes it only
 * through native routines in the "ixdador" library that take the salt. The v property is the one
 * path between plain ints and these fields, and every conversion, arithmetic operator, comparison,
 * equality check and format call decodes through it. Arithmetic results are new instances with
 * fresh salts, while ++ and -- keep the operand's salt.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace ixdador
{
    /// <summary>
    /// Class <c>EntryptInt</c> Encrypted integer.
    /// </summary>
    public struct EntryptInt
    {
        /// <summary>
        /// Salt drawn in the constructor from 1 to 999 inclusive; it goes into every native call,
        /// and only the constructor sets it.
        /// </summary>
        private int mRandom;
        private int mEncryptInt;
        private int mHash;

        [DllImport("ixdador")]
        internal static extern void ixdador_EntryptInt_encryptValue(int value, int random, ref int encryptInt, ref int hash);
        [DllImport("ixdador")]
        internal static extern void ixdador_EntryptInt_decryptValue(int encryptInt, int random, int hash, ref int value);
        [DllImport("ixdador")]
        internal static extern int ixdador_EntryptInt_computeHash(int encryptInt, int random);
        [DllImport("ixdador")]
        internal static extern bool ixdador_EntryptInt_verify(int encryptInt, int random, int hash);

        /// <summary>
        /// A default instance, made with default or a parameterless new, skips this constructor, so
        /// all three fields stay zero and never pass through encryptValue.
        /// </summary>
        public EntryptInt(int value = 0)
        {
            System.Random rd = new System.Random();
            mRandom = rd.Next(1, 1000);
            // Both fields must be assigned before setValue runs, because a struct constructor
            // cannot call an instance method until every field is definitely assigned.
            mEncryptInt = 0;
            mHash = 0;

            setValue(value);
        }

        public int v
        {
            get
            {
                return getValue();
            }
            set
            {
                setValue(value);
            }
        }

        /// <summary>
        /// Reads never call this, so a caller that wants the stored hash checked against the
        /// encoded value and salt must call it explicitly.
        /// </summary>
        public bool verify()
        {
            return ixdador_EntryptInt_verify(mEncryptInt, mRandom, mHash);
        }

        private int getValue()
        {
            int value = 0;
            ixdador_EntryptInt_decryptValue(mEncryptInt, mRandom, mHash, ref value);
            return value;
        }

        private void setValue(int value)
        {
            // Keeps mRandom and replaces mEncryptInt and mHash in place through the refs.
            ixdador_EntryptInt_encryptValue(value, mRandom, ref mEncryptInt, ref mHash);
        }

        /// <summary>
        /// Every int assigned to an EntryptInt builds a new instance, so each assignment draws a
        /// new salt.
        /// </summary>
        public static implicit operator EntryptInt(int value)
        {
            return new EntryptInt(value);
        }

        public static implicit operator int(EntryptInt value)
        {
            return value.v;
        }

        public static EntryptInt operator ++(EntryptInt input)
        {
            // The operator changes a copy of the struct and returns it, and x++ stores that copy
            // back into x. Example: x holding 4 becomes 5 with the same mRandom.
            input.setValue(input.v + 1);
            return input;
        }

        public static EntryptInt operator --(EntryptInt input)
        {
            input.setValue(input.v - 1);
            return input;
        }

        public static EntryptInt operator +(EntryptInt a, EntryptInt b)
        {
            // Operands are decoded, combined as plain ints in the default unchecked context, and
            // encoded again with a new salt, so int.MaxValue + 1 wraps to int.MinValue.
            return new EntryptInt(a.v + b.v);
        }

        public static EntryptInt operator -(EntryptInt a, EntryptInt b)
        {
            return new EntryptInt(a.v - b.v);
        }

        public static EntryptInt operator *(EntryptInt a, EntryptInt b)
        {
            return new EntryptInt(a.v * b.v);
        }

        public static EntryptInt operator /(EntryptInt a, EntryptInt b)
        {
            // A zero divisor throws DivideByZeroException, and results truncate toward zero: 7 / 2
            // gives 3 and -7 / 2 gives -3.
            return new EntryptInt(a.v / b.v);
        }

        public static EntryptInt operator +(EntryptInt a, int b)
        {
            return new EntryptInt(a.v + b);
        }

        public static EntryptInt operator -(EntryptInt a, int b)
        {
            return new EntryptInt(a.v - b);
        }

        public static EntryptInt operator *(EntryptInt a, int b)
        {
            return new EntryptInt(a.v * b);
        }

        public static EntryptInt operator /(EntryptInt a, int b)
        {
            return new EntryptInt(a.v / b);
        }

        public static EntryptInt operator +(int a, EntryptInt b)
        {
            return new EntryptInt(a + b.v);
        }

        public static EntryptInt operator -(int a, EntryptInt b)
        {
            return new EntryptInt(a - b.v);
        }

        public static EntryptInt operator *(int a, EntryptInt b)
        {
            return new EntryptInt(a * b.v);
        }

        public static EntryptInt operator /(int a, EntryptInt b)
        {
            return new EntryptInt(a / b.v);
        }

        public static int operator *(EntryptInt a, float b)
        {
            // The cast truncates the float product toward zero and returns a plain int rather than
            // an EntryptInt: 7 * 0.5f is 3.5 and yields 3.
            return (int)(a.v * b);
        }

        public static bool operator <(EntryptInt a, EntryptInt b)
        {
            return a.v < b.v;
        }

        public static bool operator <=(EntryptInt a, EntryptInt b)
        {
            return a.v <= b.v;
        }

        public static bool operator >(EntryptInt a, EntryptInt b)
        {
            return a.v > b.v;
        }

        public static bool operator >=(EntryptInt a, EntryptInt b)
        {
            return a.v >= b.v;
        }

        public static bool operator <(EntryptInt a, int b)
        {
            return a.v < b;
        }

        public static bool operator <=(EntryptInt a, int b)
        {
            return a.v <= b;
        }

        public static bool operator >(EntryptInt a, int b)
        {
            return a.v > b;
        }

        public static bool operator >=(EntryptInt a, int b)
        {
            return a.v >= b;
        }

        public override bool Equals(System.Object o)
        {
            // Only a boxed EntryptInt can match, so null or a boxed int holding the same number
            // returns false. Instances with different salts are equal when their decoded values
            // match.
            if (o is EntryptInt)
            {
                EntryptInt t = (EntryptInt)o;
                return v == t.v;
            }
            return false;
        }

        public bool Equals(EntryptInt b)
        {
            return v.Equals(b.v);
        }

        public override int GetHashCode()
        {
            // Hashes the decoded value, which keeps it consistent with Equals across instances
            // whose salts differ.
            return v.GetHashCode();
        }

        public override string ToString()
        {
            return v.ToString();
        }

        public string ToString(string format)
        {
            return v.ToString(format);
        }
    }
}
