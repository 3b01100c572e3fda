/*
 * Declares RateIOSUtils as an empty class with no members.
 */
using UnityEngine;

public class RateIOSUtils {
}
