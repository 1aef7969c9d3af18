// Stand-in for DOTween's ease equations (Robert Penner's formulas for the eases the game uses).
using System;

namespace DG.Tweening.Core.Easing
{
    internal static class EaseManager
    {
        const float HalfPi = MathF.PI / 2f;

        // Maps the elapsed fraction t (0..1) to the eased progress (may overshoot 0..1).
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * HalfPi);
                case Ease.OutSine: return MathF.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1f);
                case Ease.InCubic: return t * t * t;
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * (2.70158f * t + 1.70158f) + 1f;
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f) return t;
                    return MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2f); // OutQuad, DOTween's default ease
            }
        }
    }
}
