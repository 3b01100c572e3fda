/*
 * Guard character; BackToStandingPos has an empty body.
 */
using UnityEngine;

public class PrisonGuardCom : BasePeopleCom
{
    public void BackToStandingPos() { }
}
