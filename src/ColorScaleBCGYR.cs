/*
 * Maps a rate to a blue-cyan-green-yellow-red heat color with a fixed alpha of 50 out of 255.
 * Fixed thresholds at 0.05, 0.1, 0.2 and 0.3 choose the band, and a cosine ramp sets the one
 * channel that varies within it.
 */
using UnityEngine;

public static class ColorScaleBCGYR
{
    /// <summary>
    /// This alpha and the channels below are 0-255 values; they are returned as a Color32.
    /// </summary>
    static int alpha = 50;

    public static Color ColorScale(float rate)
    {
        int R, G, B;
        // A cosine with period 0.5 scaled to 0 to 255; rate 0.125 gives 127 and rate 0.25 gives
        // 255, which is full yellow in the 0.2 band.
        int cos = (int)((-Mathf.Cos(2 * Mathf.PI * 2 * rate) / 2 + 0.5) * 255);
        if (rate >= 0.3)
        {
            R = 255;
            G = 0;
            B = 0;
        }
        else if (rate >= 0.2)
        {
            R = 255;
            G = cos;
            B = 0;
        }
        else if (rate >= 0.1)
        {
            R = cos;
            G = 255;
            B = 0;
        }
        else if (rate >= 0.05)
        {
            R = 0;
            G = 255;
            B = cos;
        }
        else if (rate >= 0)
        {
            R = 0;
            G = cos;
            B = 255;
        }
        else
        {
            // Negative rates, and NaN, which fails every comparison above, give black.
            R = 0;
            G = 0;
            B = 0;
        }

        return new Color32((byte)R, (byte)G, (byte)B, (byte)alpha);
    }
}
