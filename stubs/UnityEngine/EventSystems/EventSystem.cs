// Stand-in for the Unity engine (UI): UnityEngine.EventSystems.EventSystem and BaseRaycaster. The event system
// keeps the selected object and raycasts the screen through the enabled raycasters (a GraphicRaycaster per
// canvas); IsPointerOverGameObject raycasts at Input.mousePosition. Nothing reads devices by itself: code and
// tests hand events to the handlers.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();
        private static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        public static EventSystem current
        {
            get { return m_EventSystems.Count > 0 ? m_EventSystems[0] : null; }
            set
            {
                int index = m_EventSystems.IndexOf(value);
                if (index >= 0)
                {
                    m_EventSystems.RemoveAt(index);
                    m_EventSystems.Insert(0, value);
                }
            }
        }

        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        public bool alreadySelecting { get { return m_SelectionGuard; } }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            // Only the reference is stored: no OnDeselect or OnSelect events go to the old or new
            // object, unlike Unity, and selecting the object already selected is not skipped.
            m_SelectionGuard = true;
            m_CurrentSelected = selected;
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, null);
        }

        internal static void AddRaycaster(BaseRaycaster raycaster)
        {
            if (!s_Raycasters.Contains(raycaster)) s_Raycasters.Add(raycaster);
        }

        internal static void RemoveRaycaster(BaseRaycaster raycaster)
        {
            s_Raycasters.Remove(raycaster);
        }

        // Topmost first: the raycaster's sort order, then the hit's depth (drawn later is on top), then nearer.
        private static int RaycastComparer(RaycastResult lhs, RaycastResult rhs)
        {
            // Unlike Unity's comparer, camera depths of two raycasters and the hits' sorting
            // layers are never compared; ordering starts from sortOrderPriority.
            if (lhs.module != rhs.module)
            {
                if (lhs.module.sortOrderPriority != rhs.module.sortOrderPriority)
                    return rhs.module.sortOrderPriority.CompareTo(lhs.module.sortOrderPriority);
                if (lhs.module.renderOrderPriority != rhs.module.renderOrderPriority)
                    return rhs.module.renderOrderPriority.CompareTo(lhs.module.renderOrderPriority);
            }
            if (lhs.sortingOrder != rhs.sortingOrder) return rhs.sortingOrder.CompareTo(lhs.sortingOrder);
            if (lhs.depth != rhs.depth && lhs.module.rootRaycaster == rhs.module.rootRaycaster) return rhs.depth.CompareTo(lhs.depth);
            if (lhs.distance != rhs.distance) return lhs.distance.CompareTo(rhs.distance);
            return lhs.index.CompareTo(rhs.index);
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (BaseRaycaster module in new List<BaseRaycaster>(s_Raycasters))
            {
                if (module == null || !module.IsActive()) continue;
                module.Raycast(eventData, raycastResults);
            }
            raycastResults.Sort(RaycastComparer);
        }

        // With no input module, the pointer is the mouse: it is over a GameObject when a raycast hits one there.
        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            var eventData = new PointerEventData(this);
            eventData.pointerId = pointerId;
            // Every pointerId is tested at the mouse position, while Unity asks the current input
            // module, which looks up that pointer's last raycast and gives false when there is no
            // module.
            eventData.position = Input.mousePosition;
            var results = new List<RaycastResult>();
            RaycastAll(eventData, results);
            return results.Count > 0;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            m_EventSystems.Remove(this);
            base.OnDisable();
        }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        private BaseRaycaster m_RootRaycaster;

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        public abstract Camera eventCamera { get; }

        public virtual int sortOrderPriority { get { return int.MinValue; } }

        public virtual int renderOrderPriority { get { return int.MinValue; } }

        public BaseRaycaster rootRaycaster
        {
            get
            {
                if (m_RootRaycaster == null)
                {
                    var baseRaycasters = GetComponentsInParent<BaseRaycaster>();
                    if (baseRaycasters.Length != 0) m_RootRaycaster = baseRaycasters[baseRaycasters.Length - 1];
                }
                return m_RootRaycaster;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            EventSystem.AddRaycaster(this);
        }

        protected override void OnDisable()
        {
            EventSystem.RemoveRaycaster(this);
            base.OnDisable();
        }
    }
}
