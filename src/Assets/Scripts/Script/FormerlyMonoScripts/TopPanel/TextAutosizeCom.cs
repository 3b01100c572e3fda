/*
 * Lets a Text widen with its content until it reaches maxWidth, then pins the width so longer text
 * wraps. After each text change it forces layout rebuilds up the chain of ContentSizeFitter
 * parents. Changes are found by comparing the text in LateUpdate every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAutosizeCom : MonoBehaviour
{
    /// <summary>
    /// text绑定的字符串
    /// </summary>
    public Text textCom;
    /// <summary>
    /// 文本显示区域的宽度，限制Text的大小
    /// </summary>
    public int maxWidth = 100;

    /// <summary>
    /// text的矩形信息
    /// </summary>
    private RectTransform rectTrans;
    private UnityEngine.UI.ContentSizeFitter sizeFitter;

    private string lastTxt = "";

    void Awake()
    {
        rectTrans = transform.GetComponent<RectTransform>();
        textCom = transform.GetComponent<Text>();
        sizeFitter = GetComponent<ContentSizeFitter>();
        lastTxt = textCom.text;
    }

    public void LateUpdate()
    {
        if (lastTxt != textCom.text)
        {
            lastTxt = textCom.text;
            // E.g. maxWidth 100 and preferred width 130: horizontal fitting is turned off and the
            // width is set to 100, keeping the height. Fitting is not turned back on if the text
            // later shrinks.
            if (textCom.flexibleWidth >= maxWidth || textCom.preferredWidth >= maxWidth)
            {
                if (sizeFitter.horizontalFit != ContentSizeFitter.FitMode.Unconstrained)
                {
                    GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                    var height = GetComponent<RectTransform>().sizeDelta.y;
                    GetComponent<RectTransform>().sizeDelta = new Vector2(maxWidth, height);
                }
            }

            TriggerParentResize(this.gameObject);
        }
    }

    /// <summary>
    /// Walks upward only while each object has a ContentSizeFitter, so the first ancestor without
    /// one ends the chain, and nothing is rebuilt if this object lacks one.
    /// </summary>
    private void TriggerParentResize(GameObject g)
    {

        if (g.GetComponent<ContentSizeFitter>() != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(g.GetComponent<RectTransform>());
            g.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            g.GetComponent<ContentSizeFitter>().SetLayoutVertical();

            if (g.transform.parent != null)
            {
                TriggerParentResize(g.transform.parent.gameObject);
            }
        }
    }
}
