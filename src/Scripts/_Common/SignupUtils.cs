using UnityEngine;

/// <summary>
/// 签到
/// </summary>
public class SignupUtils
{
    /// <summary>
    /// Each method only forwards to PlayerStatic.
    /// </summary>
    public static int GetSignupDays()
    {
        return PlayerStatic.GetSignupDays();
    }
    /// <summary>
    /// 今天签到
    /// </summary>
    public static bool Signup()
    {
        return PlayerStatic.Signup();
    }
    /// <summary>
    /// 今天是否签到
    /// </summary>
    /// <returns></returns>
    public static bool CanSignup()
    {
        return PlayerStatic.CanSignup();
    }
}
