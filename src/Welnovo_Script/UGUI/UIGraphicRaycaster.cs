/*
 * Lets outside code set the raycaster's protected blocking mask at runtime.
 */
using UnityEngine;

using UnityEngine.UI;

public class UIGraphicRaycaster : GraphicRaycaster
{
    public void SetLayerMask(LayerMask m)
    {
        this.m_BlockingMask = m;
    }
}
