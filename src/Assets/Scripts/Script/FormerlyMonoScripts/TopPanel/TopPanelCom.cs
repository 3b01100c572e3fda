/*
 * Resolves the top bar's coin, gem and prisoner widgets and their three container roots by fixed
 * child paths in Awake. TopPanel writes the number texts and the progress fill, and toggles the
 * containers. BGImg is the coin container's background only.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopPanelCom : MonoBehaviour
{
    public Image BGImg;
    public Image CoinIconImg;
    public Image AddCoinImg;
    public Text CoinNumTxt;

    public Image GemIconImg;
    public Image AddGemImg;
    public Text GemNumTxt;

    /// <summary>
    /// TopPanel sets its fillAmount from 0 to 1 for the prisoner progress, which only shows if the
    /// prefab's Image type is Filled.
    /// </summary>
    public Image ProgressBGImg;
    public Image PrisonerIconImg;
    public Text PrisonerTargetTxt;

    public GameObject CoinContainer;
    public GameObject GemContainer;
    public GameObject PrisonerContainer;

    private void Awake()
    {
        BGImg = transform.Find("Root/CoinContainer/BGImg").GetComponent<Image>();
        CoinIconImg = transform.Find("Root/CoinContainer/BGImg/CoinIcon").GetComponent<Image>();
        AddCoinImg = transform.Find("Root/CoinContainer/BGImg/AddCoinImg").GetComponent<Image>();
        CoinNumTxt = transform.Find("Root/CoinContainer/BGImg/CoinNumTxt").GetComponent<Text>();

        GemIconImg = transform.Find("Root/GemContainer/BGImg/GemIcon").GetComponent<Image>();
        AddGemImg = transform.Find("Root/GemContainer/BGImg/AddGemImg").GetComponent<Image>();
        GemNumTxt = transform.Find("Root/GemContainer/BGImg/GemNumTxt").GetComponent<Text>();

        ProgressBGImg = transform.Find("Root/PrisonerContainer/BGImg/ProgressBGImg").GetComponent<Image>();
        PrisonerIconImg = transform.Find("Root/PrisonerContainer/BGImg/PrisonerIcon").GetComponent<Image>();
        PrisonerTargetTxt = transform.Find("Root/PrisonerContainer/BGImg/PrisonerTargetTxt").GetComponent<Text>();
        // Each container is a whole group so SetContainer can show or hide it with one call.
        CoinContainer = transform.Find("Root/CoinContainer").gameObject;
        GemContainer = transform.Find("Root/GemContainer").gameObject;
        PrisonerContainer = transform.Find("Root/PrisonerContainer").gameObject;
    }
}
