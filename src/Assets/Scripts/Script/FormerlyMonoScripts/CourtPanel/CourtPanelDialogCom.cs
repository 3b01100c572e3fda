/*
 * Types dialog text in with a DOTween tween timed by its visible length, and hides the arrow.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CourtPanelDialogCom : MonoBehaviour
{
    public GameObject arrowGo;
    public Text dialogTxt;
    public float preWordSec = 0.05f;

    public void SetDialogTxt(string str)
    {
        // Tags are dropped before counting: "<color=red>Hi</color>" counts 2 characters, so 0.1 s.
        var txtLength = str.Replace("<color=red>", string.Empty).Replace("</color>", string.Empty).Replace("<color=blue>", string.Empty).Length;
        var sec = txtLength * preWordSec;
        dialogTxt.DOKill();
        dialogTxt.DOText(str, sec).SetEase(Ease.Linear);
    }

    public void HideArrow()
    {
        arrowGo.SetActive(false);
    }
}
