/*
 * A load step that reports initialized once holdSec seconds have passed after Init, or earlier if
 * the target step does. It never allows skipping.
 */
using UnityEngine;

public class HoldOnTool : IMgr
{
    private float holdSec;
    private bool isInited;
    private IMgr targetMgr;

    public HoldOnTool(float sec,IMgr target)
    {
        holdSec = sec;
        targetMgr = target;
    }

    public void Init()
    {
        SupportBehavior.inst.AddCbAfter(holdSec, () =>
        {
            isInited = true;
        }, true);
    }

    public bool IsInited()
    {
        return isInited||targetMgr.IsInited();
    }

    public bool CanSkip()
    {
        return false;
    }

    public void Dispose()
    {
    }
}
