/*
 * UI component that shows one of two indicator objects for a red point path: Regist attaches it to
 * RedPointHandler, which then calls SetRed, and OnDestroy detaches it.
 */
using UnityEngine;

public class RedPointCom : MonoBehaviour, IRedPointNodeReciever
{
    public GameObject redPointGo;
    public GameObject newPointGo;
    public string path = "";
    [Tooltip("测试用")]
    public string parent = "";
    public eRedPointType currentType;

    private void Awake()
    {
        SetRed(eRedPointType.None);
    }

    public void Regist()
    {
        RedPointHandler.Regist(path, this);
        parent = RedPointHandler.GetParentPath(this);
    }

    public virtual void SetRed(eRedPointType redType)
    {
        currentType = redType;
        if (redPointGo != null)
        {
            // Red shows only redPointGo, New shows only newPointGo, and any other type hides both.
            redPointGo.SetActive(redType == eRedPointType.Red);
        }
        if (newPointGo != null)
        {
            newPointGo.SetActive(redType == eRedPointType.New);
        }

    }

    private void OnDestroy()
    {
        RedPointHandler.UnRegister(path);
    }
}
