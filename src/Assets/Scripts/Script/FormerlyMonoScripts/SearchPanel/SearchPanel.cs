/*
 * Search screen logic: Init adds OnUpdate to SupportBehavior's per-frame list, plays both
 * animations and hides the result. Dragging with the mouse pans the camera texture, the U key
 * shows the result, and its confirm button closes the panel.
 */
using System.Collections.Generic;
using CFramework;
using UnityEngine;

public class SearchPanel : UIObject
{
    public SearchPanelCom m_panel;
    private Vector3 lastFingerPos;

    public override void Init()
    {
        base.Init();
        m_panel = this.m_go.GetComponent<SearchPanelCom>();
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
        m_panel.luoAnim.Play(People.ManEvent);
        m_panel.normalAnim.Play(People.ManEvent);
        m_panel.confirmBtn.onClick.AddListener(OnClickConfirm);
        ShowResult(false);
    }

    public override void Close()
    {
        // Without this removal OnUpdate would keep running after the panel closes.
        SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        base.Close();
    }

    public void OnUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Records the press point so the first drag frame measures from here rather than from
            // an old position.
            lastFingerPos = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            // 每帧在原来位置基础上加手指移动的距离
            var deltaMove = Input.mousePosition - lastFingerPos;
            lastFingerPos = Input.mousePosition;
            m_panel.CameraTextureRootImg.transform.localPosition += new Vector3(deltaMove.x, deltaMove.y, 0);
        }

        if (Input.GetKeyDown(KeyCode.U))
        {
            ShowResult(true);
        }
    }

    public void OnClickConfirm()
    {
        Mgr.uiMgr.Close<SearchPanel>(true);
    }

    public void ShowResult(bool result)
    {
        m_panel.resultGo.SetActive(result);
    }
}
