using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Renvotia.Feed.Welteno.To.WelvoRix
{
    internal struct sAccData
    {
        [StructLayout(LayoutKind.Sequential, Size = 0x100), UnsafeValueType]
        public struct d
        {
            public char FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 0x100), UnsafeValueType]
        public struct b
        {
            public char FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 8), UnsafeValueType]
        public struct i
        {
            public char FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 0x200), UnsafeValueType]
        public struct a
        {
            public char FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 0x40), UnsafeValueType]
        public struct e
        {
            public char FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 0x40), UnsafeValueType]
        public struct f
        {
            public char FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 0x100), UnsafeValueType]
        public struct c
        {
            public char FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 0x20), UnsafeValueType]
        public struct g
        {
            public char FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 0x20), UnsafeValueType]
        public struct h
        {
            public char FixedElementField;
        }

        public sAccData.a datapath;
        public sAccData.b company;
        public sAccData.c server;
        public sAccData.d accName;
        public sAccData.e login;
        public sAccData.f password;
        public sAccData.g symbol;
        public sAccData.h symfeed;
        public sAccData.i currency;
        public double balance;
        public double profit;
        public int accNumber;
        public int leverage;
        public int isDemo;
        public uint update;
    }
}
