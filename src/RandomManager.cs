using UnityEngine;

public class RandomManager : MonoBehaviour
{
    private int Rnd(System.Random rnd, int min, int max)
    {
        // Makes max inclusive: min 1, max 6 draws from 1 to 6.
        max++;
        return rnd.Next(min, max);
    }

    public static int Rnd(int min, int max)
    {
        // Seeded from the current millisecond, so calls within the same millisecond return the
        // same value; max is exclusive here, unlike the private overload.
        System.Random rnd = new System.Random(System.DateTime.Now.Millisecond);
        return rnd.Next(min, max);
    }

    public static float Rnd(float min, float max)
    {
        float auxmax = max;
        // Both ends are scaled, e.g. 0.5 to 2 draws an integer in [500000, 2000000) and divides
        // it back down; the clamp keeps the result within min and max.
        max *= 1000000;
        System.Random rnd = new System.Random(System.DateTime.Now.Millisecond);
        int numreal = rnd.Next(Mathf.FloorToInt(min * 1000000), Mathf.FloorToInt(max));

        float result = numreal / 1000000f;//toda a parte decimal aqui
        result = Mathf.Clamp(result, min, auxmax);

        return result;
    }
}
