// Stand-in for CodeStage Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes):
// each keeps its value in memory only XOR-ed with a crypto key, so the plain number is never stored.
// SetNewCryptoKey sets the key that values made afterwards are hidden under; each value keeps its own.
// The types the code only gives a key to (Byte, SByte, Short, UShort, UInt, ULong, Decimal) hold
// nothing else.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Unlike the toolkit's obscured types, these offer no GetEncrypted, SetEncrypted or
    /// ApplyNewCryptoKey. Each value is only XOR-ed with the static key copied when it is built,
    /// and the conversions plus Equals, GetHashCode and ToString are all there is.
    /// </summary>
    public struct ObscuredBool
    {
        private static byte cryptoKey;
        private byte currentCryptoKey;
        private byte hiddenValue;

        private ObscuredBool(bool value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = Encrypt(value, cryptoKey);
        }

        public static void SetNewCryptoKey(byte newKey) { cryptoKey = newKey; }

        private static byte Encrypt(bool value, byte key) { return (byte)((value ? 1 : 0) ^ key); }

        private bool Value { get { return (hiddenValue ^ currentCryptoKey) != 0; } }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.Value; }

        public override bool Equals(object obj) { return obj is ObscuredBool && Value.Equals(((ObscuredBool)obj).Value); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredByte
    {
        private static byte cryptoKey;

        public static void SetNewCryptoKey(byte newKey) { cryptoKey = newKey; }
    }

    public struct ObscuredSByte
    {
        private static sbyte cryptoKey;

        public static void SetNewCryptoKey(sbyte newKey) { cryptoKey = newKey; }
    }

    public struct ObscuredShort
    {
        private static short cryptoKey;

        public static void SetNewCryptoKey(short newKey) { cryptoKey = newKey; }
    }

    public struct ObscuredUShort
    {
        private static ushort cryptoKey;

        public static void SetNewCryptoKey(ushort newKey) { cryptoKey = newKey; }
    }

    /// <summary>
    /// The toolkit's ObscuredInt defines its own arithmetic and comparison operators. Here such
    /// expressions go through the conversion to int, and assigning the result back builds a new
    /// value hidden under whatever static key is current then.
    /// </summary>
    public struct ObscuredInt
    {
        private static int cryptoKey;
        private int currentCryptoKey;
        private int hiddenValue;

        private ObscuredInt(int value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = Encrypt(value, cryptoKey);
        }

        public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }

        private static int Encrypt(int value, int key) { return value ^ key; }

        private int Value { get { return hiddenValue ^ currentCryptoKey; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }

        public override bool Equals(object obj) { return obj is ObscuredInt && Value.Equals(((ObscuredInt)obj).Value); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredUInt
    {
        private static uint cryptoKey;

        public static void SetNewCryptoKey(uint newKey) { cryptoKey = newKey; }
    }

    public struct ObscuredLong
    {
        private static long cryptoKey;
        private long currentCryptoKey;
        private long hiddenValue;

        private ObscuredLong(long value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = Encrypt(value, cryptoKey);
        }

        public static void SetNewCryptoKey(long newKey) { cryptoKey = newKey; }

        private static long Encrypt(long value, long key) { return value ^ key; }

        private long Value { get { return hiddenValue ^ currentCryptoKey; } }

        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong value) { return value.Value; }

        public override bool Equals(object obj) { return obj is ObscuredLong && Value.Equals(((ObscuredLong)obj).Value); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredULong
    {
        private static ulong cryptoKey;

        public static void SetNewCryptoKey(ulong newKey) { cryptoKey = newKey; }
    }

    public struct ObscuredFloat
    {
        private static int cryptoKey;
        private int currentCryptoKey;
        private int hiddenValue;

        private ObscuredFloat(float value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = Encrypt(value, cryptoKey);
        }

        public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }

        private static int Encrypt(float value, int key) { return BitConverter.SingleToInt32Bits(value) ^ key; }

        private float Value { get { return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey); } }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.Value; }

        public override bool Equals(object obj) { return obj is ObscuredFloat && Value.Equals(((ObscuredFloat)obj).Value); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredDouble
    {
        private static long cryptoKey;
        private long currentCryptoKey;
        private long hiddenValue;

        private ObscuredDouble(double value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = Encrypt(value, cryptoKey);
        }

        public static void SetNewCryptoKey(long newKey) { cryptoKey = newKey; }

        private static long Encrypt(double value, long key) { return BitConverter.DoubleToInt64Bits(value) ^ key; }

        private double Value { get { return BitConverter.Int64BitsToDouble(hiddenValue ^ currentCryptoKey); } }

        public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
        public static implicit operator double(ObscuredDouble value) { return value.Value; }

        public override bool Equals(object obj) { return obj is ObscuredDouble && Value.Equals(((ObscuredDouble)obj).Value); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredDecimal
    {
        private static long cryptoKey;

        public static void SetNewCryptoKey(long newKey) { cryptoKey = newKey; }
    }
}
