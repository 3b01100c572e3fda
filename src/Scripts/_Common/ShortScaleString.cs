/*
 * Formats a number as a short-scale string: if its magnitude is at least minValueToShorten, it is
 * divided by 1000 until it falls below 1000 or reaches the last suffix, then truncated toward zero
 * to the given number of decimals, and the suffix is added. For example, 1234567 with 2 decimals
 * gives 1.23M or 1.23 Million.
 */
using System;
using System.Globalization;

public static class ShortScaleString
{
    private static readonly string[] shortNames = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No", "Dc" };
    private static readonly string[] longNames = { "", " Thousand", " Million", " Billion", " Trillion", " Quadrillion", " Quintillion", " Sextillion", " Septillion", " Octillion", " Nonillion", " Decillion" };

    public static string parseDouble(double value, int decimals, int minValueToShorten, bool useShortNames)
    {
        string[] names = useShortNames ? shortNames : longNames;
        int scale = 0;
        if (Math.Abs(value) >= minValueToShorten)
        {
            while (Math.Abs(value) >= 1000 && scale < names.Length - 1)
            {
                value /= 1000;
                scale++;
            }
        }
        double pow = Math.Pow(10, decimals);
        // This truncates rather than rounds, so 19.99 with one decimal becomes 19.9. The '#'
        // format then drops trailing zeros, so 2.00 prints as 2.
        value = Math.Truncate(value * pow) / pow;
        string format = decimals > 0 ? "0." + new string('#', decimals) : "0";
        return value.ToString(format, CultureInfo.InvariantCulture) + names[scale];
    }
}
