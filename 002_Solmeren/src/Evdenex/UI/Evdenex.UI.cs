/*
 * Declares the delegates for a press lifecycle (start, each step with its elapsed dt, release with
 * total press time) and a swipe summary that reduces a drag delta to one axis and a sign.
 */
using Il2CppDummyDll;
using UnityEngine;

namespace Evdenex.UI
{
    [Token(Token = "0x2000055")]
    public delegate void OnEndPress(float totalPressTime);

    [Token(Token = "0x2000054")]
    public delegate void OnPressing(float dt);

    [Token(Token = "0x2000053")]
    public delegate void OnStartPress();

    [Token(Token = "0x200004D")]
    public enum SwipeAxis
    {
        [Token(Token = "0x4000056")]
        Horizontal,
        [Token(Token = "0x4000057")]
        Vertical
    }

    [Token(Token = "0x200004E")]
    public struct SwipeEventData
    {
        private readonly int _axis;
        private readonly int _direction;

        [Token(Token = "0x1700002C")]
        public int Axis { [Token(Token = "0x6000231")] [Address(RVA = "0xBFF934", Offset = "0xBFF934", VA = "0xBFF934")] get { return _axis; } }
        [Token(Token = "0x1700002D")]
        public int Direction { [Token(Token = "0x6000232")] [Address(RVA = "0xBFF94C", Offset = "0xBFF94C", VA = "0xBFF94C")] get { return _direction; } }

        [Token(Token = "0x6000233")]
        [Address(RVA = "0xBFF9E8", Offset = "0xBFF9E8", VA = "0xBFF9E8")]
        public SwipeEventData(Vector2 delta, Vector2 pos)
        {
            // Ties go to Horizontal, so a delta of (3, -3) counts as a horizontal swipe.
            _axis = Mathf.Abs(delta.x) >= Mathf.Abs(delta.y) ? (int)SwipeAxis.Horizontal : (int)SwipeAxis.Vertical;
            // Unity's Mathf.Sign returns 1 for zero, so a zero component yields direction 1, never
            // 0; a delta of (-4, 2) gives Horizontal with direction -1.
            _direction = (int)Mathf.Sign(_axis == (int)SwipeAxis.Horizontal ? delta.x : delta.y);
        }
    }
}
