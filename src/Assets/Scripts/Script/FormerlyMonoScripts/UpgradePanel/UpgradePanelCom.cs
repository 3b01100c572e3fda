/*
 * Holds references to the widgets of the upgrade panel: a close button, two tabs with their
 * containers, a template item button, and an info area with an icon, texts, a progress image, and
 * unlock and upgrade buttons. Awake looks each one up by a fixed child path under Root and
 * overwrites any value assigned in the Inspector. If a child in the prefab is renamed or moved,
 * Find returns null and the GetComponent call after it throws. Nothing is bound to these widgets
 * here; they are only filled in.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanelCom : MonoBehaviour
{
    public UpgradePanelUpgradeBtnCom UpgradeBtnPrefab;
    public Text itemTitleTxt;
    public Text itemLevelTxt;
    public Text itemUpgradeInfoTxt;
    public Text itemUnlockPriceTxt;
    public Text itemUpgradePriceTxt;
    public Image itemIcon;
    public Image itemLevelProgressImg;
    public Button unlockBtn;
    public Button upgradeBtn;
    public Button CloseBtn;
    public TabBtnCom UpgradeTabBtn;
    public TabBtnCom HireBtn;
    public GameObject upgradeContainer;
    public GameObject hireContainer;

    private void Awake()
    {
        CloseBtn = transform.Find("Root/CloseBtn").GetComponent<Button>();
        UpgradeTabBtn = transform.Find("Root/Tabs/UpgradeTabBtn").GetComponent<TabBtnCom>();
        HireBtn = transform.Find("Root/Tabs/HireBtn").GetComponent<TabBtnCom>();
        upgradeContainer = transform.Find("Root/UpgradeContainer").gameObject;
        hireContainer = transform.Find("Root/HireContainer").gameObject;

        UpgradeBtnPrefab = transform.Find("Root/UpgradeContainer/Items/UpgradeBtnPrefab").GetComponent<UpgradePanelUpgradeBtnCom>();
        itemIcon = transform.Find("Root/UpgradeContainer/Info/ItemIcon").GetComponent<Image>();
        itemTitleTxt = transform.Find("Root/UpgradeContainer/Info/ItemTitleTxt").GetComponent<Text>();
        itemLevelTxt = transform.Find("Root/UpgradeContainer/Info/ItemLevelTxt").GetComponent<Text>();
        itemLevelProgressImg = transform.Find("Root/UpgradeContainer/Info/ItemLevelProgressImg").GetComponent<Image>();
        itemUpgradeInfoTxt = transform.Find("Root/UpgradeContainer/Info/ItemUpgradeInfoTxt").GetComponent<Text>();
        unlockBtn = transform.Find("Root/UpgradeContainer/Info/UnlockBtn").GetComponent<Button>();
        // The price texts are children of their buttons, so their paths run through UnlockBtn and
        // UpgradeBtn; moving a button means updating both paths.
        itemUnlockPriceTxt = transform.Find("Root/UpgradeContainer/Info/UnlockBtn/ItemUnlockPriceTxt").GetComponent<Text>();
        upgradeBtn = transform.Find("Root/UpgradeContainer/Info/UpgradeBtn").GetComponent<Button>();
        itemUpgradePriceTxt = transform.Find("Root/UpgradeContainer/Info/UpgradeBtn/ItemUpgradePriceTxt").GetComponent<Text>();
    }
}
