/*
 * Button roles in a panel: undefined, previous and next.
 */
using UnityEngine;

public enum ButtonTypes
{
    NotDefined,
    Previous,
    Next
};
