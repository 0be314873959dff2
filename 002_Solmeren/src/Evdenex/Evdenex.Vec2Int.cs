/*
 * Holds a whole-number 2D coordinate, built either from exact ints or by rounding a Unity vector,
 * and derives halves, product and sum from its two immutable components. Equality and hashing both
 * use exactly the two components, so equal values hash alike and the struct can key a dictionary
 * or set.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

namespace Evdenex
{
    [Token(Token = "0x2000036")]
    public struct Vec2Int
    {
        private readonly int _x;
        private readonly int _y;

        [Token(Token = "0x17000013")]
        public int X { [Token(Token = "0x60001BC")] [Address(RVA = "0xBFE810", Offset = "0xBFE810", VA = "0xBFE810")] get { return _x; } }
        /// <summary>
        /// Integer division truncates toward zero, so an _x of 5 gives 2 and -5 gives -2 rather
        /// than -3; YHalf and Half behave the same way.
        /// </summary>
        [Token(Token = "0x17000014")]
        public int XHalf { [Token(Token = "0x60001BD")] [Address(RVA = "0xBFE87C", Offset = "0xBFE87C", VA = "0xBFE87C")] get { return _x / 2; } }
        [Token(Token = "0x17000015")]
        public int Y { [Token(Token = "0x60001BE")] [Address(RVA = "0xBFE898", Offset = "0xBFE898", VA = "0xBFE898")] get { return _y; } }
        [Token(Token = "0x17000016")]
        public int YHalf { [Token(Token = "0x60001BF")] [Address(RVA = "0xBFE904", Offset = "0xBFE904", VA = "0xBFE904")] get { return _y / 2; } }
        /// <summary>
        /// The product is computed in int, so large components wrap around in an unchecked context.
        /// </summary>
        [Token(Token = "0x17000017")]
        public int Xy { [Token(Token = "0x60001C0")] [Address(RVA = "0xBFE920", Offset = "0xBFE920", VA = "0xBFE920")] get { return _x * _y; } }
        [Token(Token = "0x17000018")]
        public int Sum { [Token(Token = "0x60001C1")] [Address(RVA = "0xBFE94C", Offset = "0xBFE94C", VA = "0xBFE94C")] get { return _x + _y; } }
        [Token(Token = "0x17000019")]
        public Vec2Int Half { [Token(Token = "0x60001C2")] [Address(RVA = "0xBFE978", Offset = "0xBFE978", VA = "0xBFE978")] get { return new Vec2Int(_x / 2, _y / 2); } }

        /// <summary>
        /// The cast to Vector2 drops z before rounding, so (1.4, 2.6, 9) becomes (1, 3).
        /// </summary>
        [Token(Token = "0x60001BB")]
        [Address(RVA = "0xBFE80C", Offset = "0xBFE80C", VA = "0xBFE80C")]
        public static Vec2Int Create(Vector3 v) { return new Vec2Int((Vector2)v); }

        [Token(Token = "0x60001C3")]
        [Address(RVA = "0xBFE9CC", Offset = "0xBFE9CC", VA = "0xBFE9CC")]
        public Vec2Int(Vector2 v)
        {
            // Mathf.RoundToInt rounds halves to the nearest even integer: 2.5 gives 2 and 3.5
            // gives 4, so a position exactly between cells does not always round up.
            _x = Mathf.RoundToInt(v.x);
            _y = Mathf.RoundToInt(v.y);
        }

        [Token(Token = "0x60001C4")]
        [Address(RVA = "0xBFE9BC", Offset = "0xBFE9BC", VA = "0xBFE9BC")]
        public Vec2Int(int x, int y)
        {
            _x = x;
            _y = y;
        }

        [Token(Token = "0x60001C5")]
        [Address(RVA = "0xBFE9D4", Offset = "0xBFE9D4", VA = "0xBFE9D4", Slot = "3")]
        public override string ToString()
        {
            return $"({_x}, {_y})";
        }

        [Token(Token = "0x60001C6")]
        [Address(RVA = "0xBFEA64", Offset = "0xBFEA64", VA = "0xBFEA64", Slot = "2")]
        public override int GetHashCode()
        {
            return HashCode.Combine(_x, _y);
        }

        [Token(Token = "0x60001C7")]
        [Address(RVA = "0xBFEA90", Offset = "0xBFEA90", VA = "0xBFEA90", Slot = "0")]
        public override bool Equals(object obj)
        {
            return obj is Vec2Int o && o._x == _x && o._y == _y;
        }
    }
}
