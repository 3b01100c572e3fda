/*
 * A tab with two states: Select shows either the active or the inactive button. Clicks on the
 * inactive one log and then call clickCb if it is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TabBtnCom : MonoBehaviour
{
    public Button activeBtn;
    public Button inactiveBtn;

    public Action clickCb;

    public void Start()
    {
        // Only the inactive button is wired, so clicking the already selected tab does nothing.
        inactiveBtn.onClick.AddListener(OnClick);
    }

    public void Select(bool isSelect)
    {
        activeBtn.gameObject.SetActive(isSelect);
        inactiveBtn.gameObject.SetActive(!isSelect);
    }

    public void OnClick()
    {
        Debug.Log("Onclick!");
        if(clickCb != null)
        {
            clickCb();
        }
    }
}
