/*
 * Looks up the main HUD's buttons, icons, labels, the top and bottom groups and the talk bubble
 * template by fixed child paths in Awake, and exposes them as public fields. MainPanel reads
 * TopRoot, BottomRoot and bubbleTxt, and a moved or renamed child makes Awake throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPanelCom : MonoBehaviour
{
    public Button SettingBtn;
    public Button MapBtn;
    public LayoutGroup BtnsLygp;
    public Image BGImg;
    public Button UnlockBtn;
    public Button UpgradeBtn;
    public Button DoubleBtn;
    public Image TimeIconImg;
    public Text TimeTxt;
    public Image PositionIconImg;
    public Text PositionTxt;
    public Image CoinIconImg;
    public Text DoubleTxt;
    public GameObject TopRoot;
    public GameObject BottomRoot;
    /// <summary>
    /// Serves as a template: MainPanel instantiates copies of this object under the same parent and
    /// reads BubbleCom from each copy, so the object must keep that component.
    /// </summary>
    public BubbleCom bubbleTxt;

    private void Awake()
    {
        SettingBtn = transform.Find("Root/Top/Right/SettingBtn").GetComponent<Button>();
        MapBtn = transform.Find("Root/Top/Right/MapBtn").GetComponent<Button>();
        BtnsLygp = transform.Find("Root/Bottom/Right/Btns").GetComponent<LayoutGroup>();
        UnlockBtn = transform.Find("Root/Bottom/Right/Btns/UnlockBtn").GetComponent<Button>();
        UpgradeBtn = transform.Find("Root/Bottom/Right/Btns/UpgradeBtn").GetComponent<Button>();
        DoubleBtn = transform.Find("Root/Bottom/Right/Btns/DoubleBtn").GetComponent<Button>();
        TimeIconImg = transform.Find("Root/Top/Left/TimeContainer/BGImg/TimeIconImg").GetComponent<Image>();
        TimeTxt = transform.Find("Root/Top/Left/TimeContainer/BGImg/TimeTxt").GetComponent<Text>();
        PositionIconImg = transform.Find("Root/Top/Left/PositionContainer/BGImg/PositionIconImg").GetComponent<Image>();
        PositionTxt = transform.Find("Root/Top/Left/PositionContainer/BGImg/PositionTxt").GetComponent<Text>();
        // BGImg here is the DoubleBtn container's background, not a background for the whole
        // panel.
        BGImg = transform.Find("Root/Bottom/Right/Btns/DoubleBtn/DoubleContainer/BG").GetComponent<Image>();
        CoinIconImg = transform.Find("Root/Bottom/Right/Btns/DoubleBtn/DoubleContainer/BG/CoinIconImg").GetComponent<Image>();
        DoubleTxt = transform.Find("Root/Bottom/Right/Btns/DoubleBtn/DoubleContainer/BG/DoubleTxt").GetComponent<Text>();

        // Top and Bottom are held as GameObjects so MainPanel can tween their local positions to
        // slide them in and out.
        TopRoot = transform.Find("Root/Top").gameObject;
        BottomRoot = transform.Find("Root/Bottom").gameObject;
        bubbleTxt = transform.Find("Root/FloatLayer/TalkContainer").GetComponent<BubbleCom>();
    }
}
