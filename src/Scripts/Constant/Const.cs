/*
 * GetCourtWorkingTime builds a new list of 0 through 8 on each call, so callers may modify it.
 */
using System.Collections.Generic;

public class Const
{
    public static List<int> GetCourtWorkingTime()
    {
        return new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
    }
}
