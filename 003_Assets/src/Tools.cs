/*
 * Static number helpers: rounding up to a multiple, rounding to decimal places, and linear
 * remapping.
 */
using UnityEngine;

public class Tools : MonoBehaviour
{

    public static int RoundUp(float count, int accuracy = 1)
    {
        // Example: RoundUp(7.2, 5) gives ceil(1.44) = 2, so 10.
        int steps = (Mathf.CeilToInt(count / accuracy));
        return steps * accuracy;
    }

    public static float Round(float count, int zeroCount = 0)
    {
        // Example: Round(3.14159, 2) gives 314.159, rounded to 314, so 3.14.
        float factor = Mathf.Pow(10, zeroCount);
        return Mathf.Round(count * factor) / factor;
    }

    // uv - (U,V) - (A,B)
    public static float LerpABCD(float A, float B, float U, float V, float uv)
    {
        // Maps uv from the range U..V onto A..B. Example: A=0, B=10, U=0, V=2, uv=1 gives 5.
        return A - (-(U - uv) * ((A - B) / (V - U)));
    }


}
