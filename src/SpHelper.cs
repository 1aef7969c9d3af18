using UnityEngine;

public static class SpHelper {
    /// <summary>
    /// Safe division function, checks to make sure denominator is not 0 and returns 0 if so, this prevents Infinity or NaN return values.
    /// </summary>
    public static float Divide(float a, float b) {
        // Divide(5, 2) gives 2.5, while Divide(5, 0) gives 0.
        return (b != 0) ? a / b : 0;
    }
}
