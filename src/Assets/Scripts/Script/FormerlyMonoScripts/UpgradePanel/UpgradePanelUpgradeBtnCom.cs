/*
 * One entry in the upgrade list. Awake finds its child widgets and routes the button click to the
 * select callback given in SetUpgradeModel, which also fills in the name and level text from the
 * model. Select toggles the highlight object and swaps between the model's normal icon and its
 * white icon, so SetUpgradeModel must run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanelUpgradeBtnCom : MonoBehaviour
{
    public Button Btn;
    public Image IconImg;
    public Text NameTxt;
    public Text LevelTxt;
    public GameObject SelectedGo;
    private UpgradeModel model;
    private Action<UpgradePanelUpgradeBtnCom> onSelectCb;

    private void Awake()
    {
        Btn = GetComponent<Button>();
        IconImg = transform.Find("IconImg").GetComponent<Image>();
        NameTxt = transform.Find("NameTxt").GetComponent<Text>();
        LevelTxt = transform.Find("LevelTxt").GetComponent<Text>();
        SelectedGo = transform.Find("Selected").gameObject;
        Btn.onClick.AddListener(OnClick);
    }

    public void SetUpgradeModel(UpgradeModel m, Action<UpgradePanelUpgradeBtnCom> selectCb)
    {
        model = m;
        onSelectCb = selectCb;
        NameTxt.text = model.GetCurrentLvNameStr();
        // Shows the level one-based: a stored level of 0 shows as Lv.1.
        LevelTxt.text = "Lv." + (model.GetCurrentLv() + 1);
    }

    public UpgradeModel GetUpgradeModel()
    {
        return model;
    }

    public void Select(bool isSelect)
    {
        SelectedGo.SetActive(isSelect);
        IconImg.sprite = isSelect ? model.GetItemIcon() : model.GetWhiteItemIcon();
    }

    private void OnClick()
    {
        onSelectCb?.Invoke(this);
    }
}
