/*
 * Drives a foreground Image's size along one axis to show a 0 to 1 progress value, flashing its
 * color whenever the value changes. Start caches the full width and height and sets the pivot for
 * the chosen direction so the bar grows from one edge. SetProgress records the target and either
 * resizes at once or leaves Update to move currentProgress toward it each frame. fgWidth,
 * fgHeight, the pivot and currentProgress are shared state across these methods.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UGUIProgressBarCom : MonoBehaviour
{
    /// <summary>
    /// In Lerp mode the fraction of the remaining gap closed each frame; in Anim mode the size
    /// units added each frame. Zero jumps straight to the target in Lerp, and in Anim leaves the
    /// bar unmoved unless already within 0.05 of the target.
    /// </summary>
    public float smooth;
    public Image fg;
    public Image bg;
    /// <summary>
    /// Full size at progress 1; zero here means Start takes it from the foreground rect.
    /// </summary>
    public float fgHeight;
    public float fgWidth;
    /// <summary>
    /// Both stay in 0 to 1; Update keeps working while they differ.
    /// </summary>
    public float targetProgress;
    public float currentProgress;
    public Text numberTxt;
    public eProgressDirection directionType;
    public eUGUIProgressBarAnimType animType;

    public Color tweenColor=Color.blue;
    public Color origColor=Color.blue;
    private void Awake()
    {
        origColor=fg.color;
        // Flash color lies 70% of the way from the foreground color to white, e.g. (0, 0.5, 1)
        // gives (0.7, 0.85, 1).
        tweenColor=(Color.white-fg.color)*0.7f+fg.color;
    }
    void Start()
    {
        InitBG();
        InitFG();
    }

    void InitBG()
    {
        if(fgWidth==0)
        {
            // Reads the rect only when the value is zero, so a size set in the Inspector wins.
            fgWidth = fg.rectTransform.rect.width;
        }
        if(fgHeight==0)
        {
            fgHeight = fg.rectTransform.rect.height;
        }
    }

    void InitFG()
    {
        // The pivot sits on the edge the bar grows from, so resizing leaves that edge in place.
        if(directionType == eProgressDirection.Horizontal_LeftToRight)
        {
            fg.rectTransform.pivot = new Vector2(0,0.5f);
        }
        else if(directionType == eProgressDirection.Horizontal_RightToLeft)
        {
            fg.rectTransform.pivot = new Vector2(1,0.5f);
        }
        else if(directionType == eProgressDirection.Vertical_BottomToTop)
        {
            fg.rectTransform.pivot = new Vector2(0.5f,0);
        }
        else if(directionType == eProgressDirection.Vertical_TopToBottom)
        {
            fg.rectTransform.pivot = new Vector2(0.5f,1);
        }
    }

    public void SetProgress(float v,eUGUIProgressBarAnimType type,string numStr="")
    {
        animType=type;
        if(numberTxt !=null)
        {
            numberTxt.text = numStr;
            if(string.IsNullOrEmpty(numStr))
            {
                numberTxt.gameObject.SetActive(false);
            }
            else
            {
                numberTxt.gameObject.SetActive(true);
            }
        }
        // Rounds to two decimals before clamping, e.g. 0.456 becomes 0.46 and 1.2 becomes 1.
        targetProgress = Mathf.Clamp(float.Parse(v.ToString("0.00")),0,1);
        if(currentProgress!=targetProgress)
        {
            // Stops any running tween on the image without completing it, restarts the flash from
            // tweenColor and fades back to origColor over 0.7 seconds.
            fg.DOKill(false);
            fg.color=tweenColor;
            fg.DOColor(origColor,0.7f);
        }
        // Sets the size now and syncs currentProgress so Update has nothing left to do; the other
        // modes leave resizing to Update.
        if(animType == eUGUIProgressBarAnimType.Immediately)
        {
            var sizeDelta = fg.rectTransform.sizeDelta;
            if(directionType == eProgressDirection.Horizontal_RightToLeft || directionType == eProgressDirection.Horizontal_LeftToRight)
            {
                fg.rectTransform.sizeDelta = new Vector2(fgWidth*targetProgress,sizeDelta.y);
            }
            else if(directionType == eProgressDirection.Vertical_BottomToTop || directionType == eProgressDirection.Vertical_TopToBottom)
            {
                fg.rectTransform.sizeDelta = new Vector2(sizeDelta.x,fgHeight*targetProgress);
            }
            currentProgress = targetProgress;
        }
    }

    void Update()
    {
        if(currentProgress!=targetProgress)
        {
            var sizeDelta = fg.rectTransform.sizeDelta;
            // Within 0.05 of the target the bar snaps exactly there and both values match, which
            // ends further Update work.
            if(Mathf.Abs(currentProgress-targetProgress)<0.05f)
            {
                if(directionType == eProgressDirection.Horizontal_RightToLeft || directionType == eProgressDirection.Horizontal_LeftToRight)
                {
                    sizeDelta.x = fgWidth*targetProgress;
                }
                else
                {
                    sizeDelta.y = fgHeight*targetProgress;
                }
                currentProgress = targetProgress;
                fg.rectTransform.sizeDelta = sizeDelta;
                return;
            }

            if(animType == eUGUIProgressBarAnimType.Lerp)
            {
                if(smooth!=0)
                {
                    if(directionType == eProgressDirection.Horizontal_RightToLeft || directionType == eProgressDirection.Horizontal_LeftToRight)
                    {
                        // Mathf.Lerp clamps smooth to 0 to 1. E.g. width 200, from 0 toward 0.5
                        // with smooth 0.1: size goes 10, 19, and so on (progress 0.05, 0.095),
                        // then snaps to 100 once past 90.
                        sizeDelta.x = Mathf.Lerp(sizeDelta.x,fgWidth*targetProgress,smooth);
                        // Progress is derived back from the size, so it follows the bar exactly.
                        currentProgress = sizeDelta.x/fgWidth;
                    }
                    else
                    {
                        sizeDelta.y = Mathf.Lerp(sizeDelta.y,fgHeight*targetProgress,smooth);
                        currentProgress = sizeDelta.y/fgHeight;
                    }
                }
                else
                {
                    if(directionType == eProgressDirection.Horizontal_RightToLeft || directionType == eProgressDirection.Horizontal_LeftToRight)
                    {
                        sizeDelta.x = fgWidth*targetProgress;
                    }
                    else
                    {
                        sizeDelta.y = fgHeight*targetProgress;
                    }
                    currentProgress = targetProgress;
                }
                fg.rectTransform.sizeDelta = sizeDelta;
            }
            else if(animType== eUGUIProgressBarAnimType.Anim)
            {
                if(smooth!=0)
                {
                    if(directionType == eProgressDirection.Horizontal_RightToLeft || directionType == eProgressDirection.Horizontal_LeftToRight)
                    {
                        // Adds a fixed step each frame toward the target size regardless of
                        // distance, e.g. smooth 2 on width 200 moves 0.01 progress per frame.
                        sizeDelta.x = sizeDelta.x+Mathf.Sign(fgWidth*targetProgress-sizeDelta.x)*smooth;
                        currentProgress = sizeDelta.x/fgWidth;
                    }
                    else
                    {
                        sizeDelta.y = sizeDelta.y+Mathf.Sign(fgHeight*targetProgress-sizeDelta.y)*smooth;
                        currentProgress = sizeDelta.y/fgHeight;
                    }
                    fg.rectTransform.sizeDelta = sizeDelta;
                }
            }
        }
    }
}
