// Stand-in for the Unity engine (UI): UnityEngine.EventSystems.UIBehaviour, the base of every uGUI component.
// The engine stand-in calls these lifecycle methods as Unity does; subclasses override them.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }

        protected virtual void OnEnable() { }

        protected virtual void Start() { }

        protected virtual void OnDisable() { }

        protected virtual void OnDestroy() { }

        public virtual bool IsActive() { return isActiveAndEnabled; }

        public bool IsDestroyed() { return this == null; }

        protected virtual void OnRectTransformDimensionsChange() { }

        protected virtual void OnTransformParentChanged() { }

        protected virtual void OnCanvasGroupChanged() { }

        protected virtual void OnCanvasHierarchyChanged() { }
    }
}
