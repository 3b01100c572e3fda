/*
 * Contract for the UI manager: add, get and close panels by UIObject type, clear them all, expose
 * the UI camera, and add or close a mask for a given panel.
 */
using UnityEngine;

namespace CFramework
{
    public interface IUIManager : IMgr
    {
        T Add<T>(bool isCache = true) where T : UIObject, new();

        T Get<T>() where T : UIObject;

        void Close<T>(bool playSound = true, bool force = false) where T : UIObject;

        void ClearAll();

        Camera GetUICam();

        void AddMask(UIObject uiObj);

        void CloseMask(UIObject uiObj);
    }
}
