// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// graphics, selectables and their events, with the members src/ calls and no drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected static void Run(Action call)
        {
            try { call(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToList()) Run(() => c()); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg) { foreach (var c in calls.ToList()) Run(() => c(arg)); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        /// <summary>
        /// ignoreTimeScale is ignored in this stub, unlike Unity, where true makes the fade run on
        /// unscaled time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.FadeTo(alpha, duration);
    }

    public class MaskableGraphic : Graphic { }

    public struct UILineInfo
    {
        public int startCharIdx;
    }

    /// <summary>Lines of a Text: a new line starts after each line break.</summary>
    public class TextGenerator
    {
        readonly Text owner;
        internal TextGenerator(Text owner) { this.owner = owner; }
        /// <summary>
        /// Lines start only after '\n' in this stub, unlike Unity, whose generated lines also break
        /// where text wraps to the rect width.
        /// </summary>
        public IList<UILineInfo> lines
        {
            get
            {
                var list = new List<UILineInfo> { new UILineInfo() };
                string s = owner.text ?? "";
                for (int i = 0; i < s.Length; i++)
                    if (s[i] == '\n') list.Add(new UILineInfo { startCharIdx = i + 1 });
                return list;
            }
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextGenerator cachedTextGenerator => new TextGenerator(this);
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor;
        public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white };
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent clicked = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => clicked; set => clicked = value; }

        /// <summary>
        /// Any click invokes onClick here, unlike Unity, which reacts only to the left pointer
        /// button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff;

        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool was = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var t in toggles.ToList()) t.Set(false, sendCallback);
            allowSwitchOff = was;
        }

        internal void NotifyToggleOn(Toggle on, bool sendCallback)
        {
            foreach (var t in toggles.ToList())
                if (t != on) t.Set(false, sendCallback);
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        ToggleGroup toggleGroup;

        public ToggleGroup group
        {
            get => toggleGroup;
            set
            {
                toggleGroup?.toggles.Remove(this);
                toggleGroup = value;
                value?.toggles.Add(this);
                if (on) value?.NotifyToggleOn(this, true);
            }
        }

        public bool isOn { get => on; set => Set(value, true); }

        /// <summary>
        /// Turning a grouped toggle off always sticks here, unlike Unity, which forces it back on
        /// when the group disallows switching off and no other toggle is on.
        /// </summary>
        internal void Set(bool value, bool sendCallback)
        {
            if (on == value) return;
            on = value;
            if (value) toggleGroup?.NotifyToggleOn(this, sendCallback);
            if (sendCallback) onValueChanged.Invoke(on);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable) return;
            if (on && toggleGroup != null && !toggleGroup.allowSwitchOff) return;
            isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float current;

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float size = 0.2f;
        float current;

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, 0, 1);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        OnChangeEvent changed = new OnChangeEvent();
        public Text textComponent;
        string current = "";

        public OnChangeEvent onValueChanged { get => changed; set => changed = value; }
        [Obsolete("onValueChange has been renamed to onValueChanged")]
        public OnChangeEvent onValueChange { get => changed; set => changed = value; }

        public string text
        {
            get => current;
            set
            {
                string v = value ?? "";
                if (textComponent != null) textComponent.text = v;
                if (v == current) return;
                current = v;
                changed.Invoke(v);
            }
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where Select makes the field the event system's
        /// selected object.
        /// </summary>
        public void Select() { }
    }

    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth }
        public AspectMode aspectMode;
        public float aspectRatio = 1;
    }

    public class Shadow : UIBehaviour
    {
        public Vector2 effectDistance = new Vector2(1, -1);
    }

    public class Outline : Shadow { }
}
