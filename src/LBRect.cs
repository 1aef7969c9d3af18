/// <summary>
/// The board's bounds in world units, y up. top moves as the board scrolls.
/// </summary>
public class LBRect
{
    public float left;
    public float bottom;
    public float right;
    public float top;

    public LBRect(float left, float bottom, float width, float height)
    {
        this.left = left;
        this.bottom = bottom;
        right = left + width;
        top = bottom + height;
    }
}
