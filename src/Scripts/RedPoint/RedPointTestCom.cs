/*
 * A clickable red point whose button toggles its path between Red and None through
 * RedPointHandler, based on the state this SetRed override caches.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedPointTestCom : RedPointCom
{
    public Button btn;
    eRedPointType currentRedType;

    void Awake () {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
	}
    void OnClick () {
        RedPointHandler.TriggerRed(path, currentRedType == eRedPointType.Red ? eRedPointType.None : eRedPointType.Red);
    }

    public override void SetRed(eRedPointType redType)
    {
        currentRedType = redType;
        base.SetRed(redType);
    }
}
