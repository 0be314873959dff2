/*
 * Supplies the tweening vocabulary: an Easing curve choice, a Timing record of duration, delay,
 * easing and repeat count, and float and int interpolators that fill in Lerp for a shared generic
 * base. Each interpolator blends _from toward Value by the base's _t and only differs in the
 * numeric type it returns.
 */
using System;
using Il2CppDummyDll;

namespace Evdenex.Tween
{
    [Token(Token = "0x200007A")]
    [Serializable]
    public enum Easing
    {
        [Token(Token = "0x40000D2")]
        Linear,
        [Token(Token = "0x40000D3")]
        InQuad,
        [Token(Token = "0x40000D4")]
        OutQuad,
        [Token(Token = "0x40000D5")]
        InOutQuad,
        [Token(Token = "0x40000D6")]
        InCubic,
        [Token(Token = "0x40000D7")]
        OutCubic,
        [Token(Token = "0x40000D8")]
        InOutCubic,
        [Token(Token = "0x40000D9")]
        InQuart,
        [Token(Token = "0x40000DA")]
        OutQuart,
        [Token(Token = "0x40000DB")]
        InOutQuart,
        [Token(Token = "0x40000DC")]
        InExpo,
        [Token(Token = "0x40000DD")]
        OutExpo,
        [Token(Token = "0x40000DE")]
        InOutExpo,
        [Token(Token = "0x40000DF")]
        InCirc,
        [Token(Token = "0x40000E0")]
        OutCirc,
        [Token(Token = "0x40000E1")]
        InOutCirc,
        [Token(Token = "0x40000E2")]
        InQuint,
        [Token(Token = "0x40000E3")]
        OutQuint,
        [Token(Token = "0x40000E4")]
        InOutQuint,
        [Token(Token = "0x40000E5")]
        InBounce,
        [Token(Token = "0x40000E6")]
        OutBounce,
        [Token(Token = "0x40000E7")]
        InOutBounce,
        [Token(Token = "0x40000E8")]
        InBack,
        [Token(Token = "0x40000E9")]
        OutBack,
        [Token(Token = "0x40000EA")]
        InOutBack
    }

    [Token(Token = "0x2000086")]
    [Serializable]
    public class Timing
    {
        [Token(Token = "0x40000ED")]
        [FieldOffset(Offset = "0x10")]
        public float dur;
        [Token(Token = "0x40000EE")]
        [FieldOffset(Offset = "0x14")]
        public float dly;
        [Token(Token = "0x40000EF")]
        [FieldOffset(Offset = "0x18")]
        public Easing easing;
        [Token(Token = "0x40000F0")]
        [FieldOffset(Offset = "0x1C")]
        public int repeat;

        /// <summary>
        /// Declaring the two-argument constructor removes the implicit parameterless one, so this
        /// keeps new Timing() available; its fields then start at zero and easing at Linear.
        /// </summary>
        public Timing() { }

        public Timing(float dur, float dly = 0f)
        {
            this.dur = dur;
            this.dly = dly;
        }
    }

    [Token(Token = "0x2000088")]
    public class InterpolationFloat : InterpolationBase<float>
    {
        [Token(Token = "0x6000374")]
        [Address(RVA = "0xC064A8", Offset = "0xC064A8", VA = "0xC064A8", Slot = "4")]
        public override float Lerp()
        {
            // LerpUnclamped extrapolates when _t leaves 0..1: from 0 to 10, a _t of 1.2 gives 12
            // and -0.1 gives -1.
            return UnityEngine.Mathf.LerpUnclamped(_from, Value, _t);
        }
    }

    [Token(Token = "0x2000089")]
    public class InterpolationInt : InterpolationBase<int>
    {
        [Token(Token = "0x6000377")]
        [Address(RVA = "0xC06654", Offset = "0xC06654", VA = "0xC06654", Slot = "4")]
        public override int Lerp()
        {
            // The blend runs in float and is then rounded half to even, so from 0 to 5 at _t 0.5
            // gives 2.5 and then 2; ints beyond about 16.7 million lose precision in the float
            // step.
            return UnityEngine.Mathf.RoundToInt(UnityEngine.Mathf.LerpUnclamped(_from, Value, _t));
        }
    }
}
