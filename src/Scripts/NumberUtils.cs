/*
 * Extension helpers that mix BigInteger and float math by scaling floats by 10000, which keeps
 * four decimal places, plus a float power that falls back to BigInteger multiplication when float
 * overflows.
 */
using UnityEngine;

using System.Numerics;

public static class NumberUtils
{
    private const float divider = 10000f;
    #region bigInt<=>float
    /// <summary>
    /// float乘法 小数点4位
    /// </summary>
    /// <param name="n"></param>
    /// <param name="x"></param>
    /// <returns></returns>
    public static BigInteger Mutifloat(this BigInteger n, float x)
    {
        // Scaling keeps four decimals, then the BigInteger conversion truncates: n=1000 and
        // x=1.23456 give 12345.6, then 12345, and 12345000/10000 = 1234.
        x *= divider;
        if (x == float.PositiveInfinity)
        {
            throw new System.Exception("float too large!");
        }
        var bigX = new BigInteger(x);
        return BigInteger.Divide(bigX * n, new BigInteger(divider));
    }
    /// <summary>
    /// float除法 小数点4位
    /// </summary>
    /// <param name="d1"></param>
    /// <param name="d2"></param>
    /// <returns></returns>
    public static float DivideToFloat(this BigInteger d1, BigInteger d2)
    {
        d1 *= new BigInteger(divider);

        // Integer division truncates the scaled quotient: 1/3 gives 10000/3 = 3333, returned as
        // 0.3333; a zero d2 makes BigInteger.Divide throw DivideByZeroException.
        var i = BigInteger.Divide(d1, d2);

        if (i >= new BigInteger(float.MaxValue))
        {
            throw new System.Exception("result float too large!");
        }

        float result = (float)i;
        return result / divider;
    }

    public static BigInteger PowBigInt(this float n, int x)
    {
        var result = Mathf.Pow(n, x);
        if (result != float.PositiveInfinity)
        {
            return new BigInteger(result);
        }
        var temp1 = x;
        var temp2 = 0;

        // Peels off the exponent five at a time until float stops overflowing: 10^50 ends as 10^35
        // times PowBigInt(10, 15).
        while(Mathf.Pow(n, temp1) == float.PositiveInfinity && temp1 >= 1) 
        {
            temp1 -= 5;
            temp2 += 5;
        }

        var a = Mathf.Pow(n, temp1);
        var bigInt1 = new BigInteger(a);
        var bigInt2 = PowBigInt(n, temp2);

        return bigInt1 * bigInt2;
    }
    #endregion
  
}
