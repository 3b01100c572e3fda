// Stand-in for Unity's UnityEngine.EventSystems (UIBehaviour, EventSystem, the raycaster and input-module base classes); no input polling, engine not available here.

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }

    /// <summary>
    /// Empty here, unlike Unity's, which dispatches input events.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
    }

    public abstract class BaseInputModule : UIBehaviour
    {
    }

    public abstract class PointerInputModule : BaseInputModule
    {
    }

    public class StandaloneInputModule : PointerInputModule
    {
    }
}
