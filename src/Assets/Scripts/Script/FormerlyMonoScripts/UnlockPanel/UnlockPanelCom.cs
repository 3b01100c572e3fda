/*
 * Resolves the unlock dialog's background, info group, icon, price label and unlock button by
 * fixed child paths in Awake; UnlockPanel writes the price into CoinTxt and listens on UnlockBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockPanelCom : MonoBehaviour
{
    public Image BGImg;
    public LayoutGroup InfoContainerLygp;
    public Image IconImg;
    public Text CoinTxt;
    public Image CoinIconImg;
    public Button UnlockBtn;

    private void Awake()
    {
        BGImg = transform.Find("Root/UnlockContainer/BGImg").GetComponent<Image>();
        InfoContainerLygp = transform.Find("Root/UnlockContainer/InfoContainer").GetComponent<LayoutGroup>();
        IconImg = transform.Find("Root/UnlockContainer/BGImg/IconImg").GetComponent<Image>();
        CoinTxt = transform.Find("Root/UnlockContainer/UnlockBtn/CoinTxt").GetComponent<Text>();
        // The coin icon is a child of the price text, so it moves with that label's layout.
        CoinIconImg = transform.Find("Root/UnlockContainer/UnlockBtn/CoinTxt/CoinIcon").GetComponent<Image>();
        UnlockBtn = transform.Find("Root/UnlockContainer/UnlockBtn").GetComponent<Button>();
    }
}
