/*
 * SetActive here enables or disables only this component and leaves its GameObject active.
 */
using UnityEngine;

namespace CFramework
{
    public class UIMultiClickButton : MonoBehaviour
    {
        public void SetActive(bool active)
        {
            enabled = active;
        }
    }
}
