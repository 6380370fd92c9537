/*
 * Easing functions, an enum naming them, and GetEase, which turns a serialized EasingType into the
 * matching function.
 */
using System;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Maps linear progress from 0 to 1 to eased progress.
    /// </summary>
    public delegate float TweenEase(float t);

    public static class Easings
    {
        public static float Linear(float t)
        {
            return t;
        }

        public static float CircEaseOut(float t)
        {
            // Shifting t to the range -1..0 traces a quarter circle: t=0 gives 0, t=1 gives 1, and
            // t=0.5 gives sqrt(0.75), about 0.866.
            t -= 1;
            return (float) Math.Sqrt(1 - t * t);
        }

        /// <summary>
        /// Overshoots the end by about 10% and settles back.
        /// </summary>
        public static float BackEaseOut(float t)
        {
            t -= 1;
            // Endpoints: t=0 becomes -1 and gives 1*(-2.70158+1.70158)+1 = 0; t=1 becomes 0 and
            // gives 1.
            return t * t * (2.70158f * t + 1.70158f) + 1;
        }
    }

    public enum EasingType
    {
        Linear,
        CircEaseOut,
        BackEaseOut
    }

    public static class EasingTypeExtensions
    {
        public static TweenEase GetEase(this EasingType type)
        {
            switch (type)
            {
                case EasingType.CircEaseOut:
                    return Easings.CircEaseOut;
                case EasingType.BackEaseOut:
                    return Easings.BackEaseOut;
                // Any value not listed, such as a cast int, falls back to linear.
                default:
                    return Easings.Linear;
            }
        }
    }
}
