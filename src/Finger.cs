/// <summary>
/// A touch point in screen pixels, as the aiming handlers read it.
/// </summary>
public class Finger
{
    public float x;
    public float y;
}
