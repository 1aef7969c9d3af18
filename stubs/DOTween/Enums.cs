// Stand-in for DOTween's public enums (only the values the game uses).
using System;

namespace DG.Tweening
{
    public enum Ease { Linear, InSine, OutSine, InOutSine, OutQuad, InCubic, OutBack, OutElastic, OutBounce }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D }

    public enum RotateMode { Fast = 0, LocalAxisAdd = 3 }

    [Flags]
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8 }
}
