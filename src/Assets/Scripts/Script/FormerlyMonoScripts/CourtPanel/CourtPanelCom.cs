/*
 * Resolves the court dialog panel's widgets once, in Awake, by fixed child paths under Root, and
 * exposes them as public fields for other code to read. A renamed or moved child in the prefab
 * makes Find return null, and the GetComponent call on it then throws, so each path must match the
 * hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CourtPanelCom : MonoBehaviour
{
    public LayoutGroup DialogContainerLygp;
    public Button ConfirmBtn;
    public Button CancelBtn;
    public LayoutGroup RightDialogLygp;
    public LayoutGroup LeftDialogLygp;
    public Text ConfirmBtnTxt;
    public Text CancelBtnTxt;
    public Image BGImg;
    public Text RIghtDialogTxt;
    public Text LeftDialogTxt;
    public Image RightArrowImg;
    public Image LeftArrowImg;

    /// <summary>
    /// Assignments here replace any references set in the Inspector, so editing those fields in the
    /// editor has no effect.
    /// </summary>
    private void Awake()
    {
        DialogContainerLygp = transform.Find("Root/DialogContainer").GetComponent<LayoutGroup>();

        ConfirmBtn = transform.Find("Root/Btns/ConfirmBtn").GetComponent<Button>();
        CancelBtn = transform.Find("Root/Btns/CancelBtn").GetComponent<Button>();

        RightDialogLygp = transform.Find("Root/DialogContainer/RightDialog").GetComponent<LayoutGroup>();
        LeftDialogLygp = transform.Find("Root/DialogContainer/LeftDialog").GetComponent<LayoutGroup>();

        ConfirmBtnTxt = transform.Find("Root/Btns/ConfirmBtn/ConfirmBtnTxt").GetComponent<Text>();
        CancelBtnTxt = transform.Find("Root/Btns/CancelBtn/CancelBtnTxt").GetComponent<Text>();
        // BGImg is the right dialog's background only; no field holds the left dialog's BG.
        BGImg = transform.Find("Root/DialogContainer/RightDialog/BG").GetComponent<Image>();

        RIghtDialogTxt = transform.Find("Root/DialogContainer/RightDialog/BG/RIghtDialogTxt").GetComponent<Text>();
        LeftDialogTxt = transform.Find("Root/DialogContainer/LeftDialog/BG/LeftDialogTxt").GetComponent<Text>();

        RightArrowImg = transform.Find("Root/DialogContainer/RightDialog/BG/RIghtDialogTxt/RightArrow").GetComponent<Image>();
        LeftArrowImg = transform.Find("Root/DialogContainer/LeftDialog/BG/LeftDialogTxt/LeftArrow").GetComponent<Image>();
    }
}
