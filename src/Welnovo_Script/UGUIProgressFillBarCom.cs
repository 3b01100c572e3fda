/*
 * Shows progress by setting the fillAmount of the Image on its own GameObject, clamped to 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIProgressFillBarCom : MonoBehaviour
{
    public Image img;
    void Awake()
    {
        img = GetComponent<Image>();
    }

    public void SetProgress(float v)
    {
        img.fillAmount = Mathf.Clamp(v,0,1);
    }

}
