// Stand-in for the Unity engine (UI): Slider and Scrollbar. Setting value clamps it (Slider: to minValue..maxValue,
// rounded when wholeNumbers; Scrollbar: to 0..1 in numberOfSteps steps), moves the fill and handle rects' anchors
// as Unity does, and fires onValueChanged when the value changes.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Slider, this one handles no move events, so arrow keys or a gamepad acting
    /// through the EventSystem never change its value. Only the value setters and left-button
    /// presses and drags do.
    /// </summary>
    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        private enum Axis { Horizontal = 0, Vertical = 1 }

        [SerializeField] private RectTransform m_FillRect;
        [SerializeField] private RectTransform m_HandleRect;
        [SerializeField] private Direction m_Direction = Direction.LeftToRight;
        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] protected float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        private Image m_FillImage;

        public RectTransform fillRect
        {
            get { return m_FillRect; }
            set { if (m_FillRect != value) { m_FillRect = value; UpdateCachedReferences(); UpdateVisuals(); } }
        }

        public RectTransform handleRect
        {
            get { return m_HandleRect; }
            set { if (m_HandleRect != value) { m_HandleRect = value; UpdateVisuals(); } }
        }

        public Direction direction
        {
            get { return m_Direction; }
            set { if (m_Direction != value) { m_Direction = value; UpdateVisuals(); } }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); UpdateVisuals(); } }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); UpdateVisuals(); } }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set { if (m_WholeNumbers != value) { m_WholeNumbers = value; Set(m_Value); UpdateVisuals(); } }
        }

        public virtual float value
        {
            get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

        public float normalizedValue
        {
            get
            {
                if (Mathf.Approximately(minValue, maxValue)) return 0;
                return Mathf.InverseLerp(minValue, maxValue, value);
            }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }


        private Axis axis { get { return (m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft) ? Axis.Horizontal : Axis.Vertical; } }

        private bool reverseValue { get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateCachedReferences();
            Set(m_Value, false);
            UpdateVisuals();
        }

        private void UpdateCachedReferences()
        {
            m_FillImage = m_FillRect != null ? m_FillRect.GetComponent<Image>() : null;
        }

        private float ClampValue(float input)
        {
            float newValue = Mathf.Clamp(input, minValue, maxValue);
            if (wholeNumbers) newValue = Mathf.Round(newValue);
            return newValue;
        }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue) return;
            m_Value = newValue;
            UpdateVisuals();
            if (sendCallback) m_OnValueChanged.Invoke(newValue);
        }

        // The fill spans 0..value along the axis (or fills a Filled image); the handle sits at value.
        private void UpdateVisuals()
        {
            int a = (int)axis;
            if (m_FillRect != null)
            {
                Vector2 anchorMin = Vector2.zero;
                Vector2 anchorMax = Vector2.one;
                if (m_FillImage != null && m_FillImage.type == Image.Type.Filled)
                {
                    m_FillImage.fillAmount = normalizedValue;
                }
                else if (reverseValue)
                {
                    anchorMin[a] = 1 - normalizedValue;
                }
                else
                {
                    anchorMax[a] = normalizedValue;
                }
                m_FillRect.anchorMin = anchorMin;
                m_FillRect.anchorMax = anchorMax;
            }
            if (m_HandleRect != null)
            {
                Vector2 anchorMin = Vector2.zero;
                Vector2 anchorMax = Vector2.one;
                anchorMin[a] = anchorMax[a] = (reverseValue ? (1 - normalizedValue) : normalizedValue);
                m_HandleRect.anchorMin = anchorMin;
                m_HandleRect.anchorMax = anchorMax;
            }
        }

        // Moves the value to where the pointer is along the slider's own rect.
        private void UpdateDrag(PointerEventData eventData, Camera cam)
        {
            RectTransform clickRect = m_HandleRect != null && m_HandleRect.parent != null ? m_HandleRect.parent as RectTransform : transform as RectTransform;
            if (clickRect == null || clickRect.rect.size[(int)axis] <= 0) return;
            Vector2 localCursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(clickRect, eventData.position, cam, out localCursor)) return;
            localCursor -= clickRect.rect.position;
            float val = Mathf.Clamp01(localCursor[(int)axis] / clickRect.rect.size[(int)axis]);
            normalizedValue = reverseValue ? 1f - val : val;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            base.OnPointerDown(eventData);
            // Unity first checks whether the press lands on the handle. If it does, Unity only
            // records the offset so the handle keeps its grab point. This stub always moves the
            // value to the pointer, even for a press on the handle.
            UpdateDrag(eventData, eventData.pressEventCamera);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            UpdateDrag(eventData, eventData.pressEventCamera);
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
    }

    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        private enum Axis { Horizontal = 0, Vertical = 1 }

        [SerializeField] private RectTransform m_HandleRect;
        [SerializeField] private Direction m_Direction = Direction.LeftToRight;
        [Range(0f, 1f)] [SerializeField] private float m_Value;
        [Range(0f, 1f)] [SerializeField] private float m_Size = 0.2f;
        [Range(0, 11)] [SerializeField] private int m_NumberOfSteps;
        [SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public RectTransform handleRect
        {
            get { return m_HandleRect; }
            set { if (m_HandleRect != value) { m_HandleRect = value; UpdateVisuals(); } }
        }

        public Direction direction
        {
            get { return m_Direction; }
            set { if (m_Direction != value) { m_Direction = value; UpdateVisuals(); } }
        }

        public float value
        {
            get
            {
                float val = m_Value;
                if (m_NumberOfSteps > 1) val = Mathf.Round(val * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return val;
            }
            set { Set(value); }
        }

        public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

        public float size
        {
            get { return m_Size; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_Size != v) { m_Size = v; UpdateVisuals(); }
            }
        }

        public int numberOfSteps
        {
            get { return m_NumberOfSteps; }
            set { if (m_NumberOfSteps != value) { m_NumberOfSteps = value; Set(m_Value); UpdateVisuals(); } }
        }

        public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }


        private Axis axis { get { return (m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft) ? Axis.Horizontal : Axis.Vertical; } }

        private bool reverseValue { get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(m_Value, false);
            UpdateVisuals();
        }

        private void Set(float input, bool sendCallback = true)
        {
            float currentValue = m_Value;
            m_Value = Mathf.Clamp01(input);
            if (currentValue == value) return;
            UpdateVisuals();
            if (sendCallback) m_OnValueChanged.Invoke(value);
        }

        // The handle covers size of the track, placed by value.
        private void UpdateVisuals()
        {
            if (m_HandleRect == null) return;
            Vector2 anchorMin = Vector2.zero;
            Vector2 anchorMax = Vector2.one;
            float movement = Mathf.Clamp01(value) * (1 - size);
            int a = (int)axis;
            if (reverseValue)
            {
                anchorMin[a] = 1 - movement - size;
                anchorMax[a] = 1 - movement;
            }
            else
            {
                anchorMin[a] = movement;
                anchorMax[a] = movement + size;
            }
            m_HandleRect.anchorMin = anchorMin;
            m_HandleRect.anchorMax = anchorMax;
        }

        private void UpdateDrag(PointerEventData eventData)
        {
            RectTransform track = m_HandleRect != null && m_HandleRect.parent != null ? m_HandleRect.parent as RectTransform : transform as RectTransform;
            if (track == null) return;
            Vector2 localCursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(track, eventData.position, eventData.pressEventCamera, out localCursor)) return;
            Vector2 handleCorner = localCursor - track.rect.position - (track.rect.size * size) * 0.5f;
            float parentSize = axis == Axis.Horizontal ? track.rect.width : track.rect.height;
            float remainingSize = parentSize * (1 - size);
            if (remainingSize <= 0) return;
            float pos = (axis == Axis.Horizontal ? handleCorner.x : handleCorner.y) / remainingSize;
            Set(reverseValue ? 1f - pos : pos);
        }

        /// <summary>
        /// The body is empty here. Unity's Scrollbar records the pointer's offset within the handle
        /// when a drag begins, so the handle keeps its grab point. This stub's UpdateDrag centres
        /// the handle on the pointer instead.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData) { }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            UpdateDrag(eventData);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            base.OnPointerDown(eventData);
            // Unity's Scrollbar does not jump on a press. While the button is held and the pointer
            // is off the handle, it repeatedly steps the value by size toward the pointer. This
            // stub sets the value from the pointer at once.
            UpdateDrag(eventData);
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
    }
}
