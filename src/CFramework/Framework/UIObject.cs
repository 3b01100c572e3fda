/*
 * Base class for a UI panel that wraps its root GameObject. Show and Hide toggle that object,
 * Close destroys it, and Init is an empty hook for subclasses. Show and Hide require m_go to be
 * set, while Close skips a missing object.
 */
using UnityEngine;

namespace CFramework
{
    public class UIObject
    {
        public GameObject m_go;
        public bool neediOSScreenFix;
        public bool isSystemUI;
        /// <summary>
        /// Stays -1 until SetCurrentSortLayer is called.
        /// </summary>
        private int m_sortLayer = -1;

        public virtual void Init()
        {
        }

        public void Show()
        {
            m_go.SetActive(true);
        }

        public void Hide()
        {
            m_go.SetActive(false);
        }

        public virtual void Close()
        {
            if (m_go != null)
            {
                Object.Destroy(m_go);
            }
        }

        public virtual int GetCurrentSortLayer() => m_sortLayer;

        public void SetCurrentSortLayer(int layer)
        {
            m_sortLayer = layer;
        }
    }
}
