// Stand-in for the Unity engine: the UI (UnityEngine.UI, UnityEngine.EventSystems) and the canvas
// types. Widgets hold their values; setters fire onValueChanged as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100), anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
        /// <summary>The local position less the anchors' reference point in the parent's rect.</summary>
        public Vector2 anchoredPosition { get => (Vector2)localPosition - AnchorRef(); set { Vector2 a = value + AnchorRef(); localPosition = new Vector3(a.x, a.y, localPosition.z); } }
        Vector2 AnchorRef()
        {
            if (!(parent is RectTransform p)) return Vector2.zero;
            Rect r = p.rect; Vector2 a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
            return new Vector2(r.x + a.x * r.width, r.y + a.y * r.height);
        }
        /// <summary>
        /// The setter drops z, so localPosition.z is kept.
        /// </summary>
        public Vector3 anchoredPosition3D { get => new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z); set => anchoredPosition = value; }
        /// <summary>
        /// Both offset setters ignore the value, where Unity moves and resizes the rect to match.
        /// </summary>
        public Vector2 offsetMin { get => anchoredPosition - Vector2.Scale(sizeDelta, pivot); set { } }
        public Vector2 offsetMax { get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); set { } }
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        public enum Axis { Horizontal, Vertical }
        public void SetSizeWithCurrentAnchors(Axis a, float size) { if (a == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size; }
        public void GetWorldCorners(Vector3[] c)
        {
            Rect r = rect;
            c[0] = TransformPoint(new Vector3(r.xMin, r.yMin)); c[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            c[2] = TransformPoint(new Vector3(r.xMax, r.yMax)); c[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
    }


    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
        public bool overrideSorting, pixelPerfect;
        public Camera worldCamera;
        public float scaleFactor = 1;
        /// <summary>
        /// Does nothing here.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }
    /// <summary>
    /// SetAlpha does nothing in this stub, unlike Unity, which fades the rendered graphic.
    /// </summary>
    public class CanvasRenderer : Component { public void SetAlpha(float a) { } }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public class Font : Object { }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData { public GameObject selectedObject; public void Use() { used = true; } public bool used { get; private set; } }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
        public Vector2 position, delta, pressPosition;
        public GameObject pointerEnter, pointerPress, pointerDrag;
        public int clickCount = 1;
        public PointerEventData(EventSystem es) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData e); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData e); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData e); }

    public class EventSystem : UIBehaviour
    {
        /// <summary>
        /// Found by search on each read, so it is null when no EventSystem exists.
        /// </summary>
        public static EventSystem current => FindObjectOfType<EventSystem>();
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject g) { currentSelectedGameObject = g; }
        /// <summary>
        /// Always false in this stub, unlike Unity, which tests the pointer against the UI.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }
    /// <summary>
    /// Only six handlers are wired, so entries for drop, scroll, select, begin or end drag and the
    /// other types never fire here.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable] public class Entry { public EventTriggerType eventID = EventTriggerType.PointerClick; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();
        void Fire(EventTriggerType t, BaseEventData e) { foreach (Entry en in triggers.ToList()) if (en.eventID == t) en.callback.Invoke(e); }
        public virtual void OnPointerClick(PointerEventData e) => Fire(EventTriggerType.PointerClick, e);
        public virtual void OnPointerEnter(PointerEventData e) => Fire(EventTriggerType.PointerEnter, e);
        public virtual void OnPointerExit(PointerEventData e) => Fire(EventTriggerType.PointerExit, e);
        public virtual void OnPointerDown(PointerEventData e) => Fire(EventTriggerType.PointerDown, e);
        public virtual void OnPointerUp(PointerEventData e) => Fire(EventTriggerType.PointerUp, e);
        public virtual void OnDrag(PointerEventData e) => Fire(EventTriggerType.Drag, e);
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public virtual Texture mainTexture => null;
        /// <summary>
        /// The alpha is set at once and the duration is ignored, where Unity fades the
        /// CanvasRenderer's alpha over time and leaves color alone.
        /// </summary>
        public void CrossFadeAlpha(float a, float d, bool ignoreTimeScale) { color.a = a; }
        /// <summary>
        /// The color is taken at once, including alpha even when useAlpha is false, with no fade.
        /// </summary>
        public void CrossFadeColor(Color c, float d, bool ignoreTimeScale, bool useAlpha) { color = c; }
        public void SetAllDirty() { }
    }
    public class MaskableGraphic : Graphic { public bool maskable = true; }

    public class Text : MaskableGraphic
    {
        string value = "";
        public virtual string text { get => value; set => this.value = value ?? ""; }
        public int fontSize = 14;
        public Font font;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool resizeTextForBestFit, supportRichText = true;
        public float lineSpacing = 1;
        /// <summary>
        /// An estimate from the character count, not font metrics; 10 characters at size 14 give
        /// 70.
        /// </summary>
        public float preferredWidth => value.Length * fontSize * 0.5f;
        public float preferredHeight => (value.Count(c => c == '\n') + 1) * fontSize * 1.2f;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite, overrideSprite;
        public float fillAmount = 1;
        public Type type;
        public FillMethod fillMethod;
        public bool preserveAspect, fillClockwise = true;
        public override Texture mainTexture => sprite?.texture;
        /// <summary>
        /// Does nothing here.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
        public override Texture mainTexture => texture;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
            selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f
        };
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Transition transition = Transition.ColorTint;
        public Graphic targetGraphic;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public virtual void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
        public bool IsInteractable() => interactable && enabled;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Any button fires here, where Unity reacts only to the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData e) { if (IsActive() && IsInteractable()) onClick.Invoke(); }
    }

    public class ToggleGroup : UIBehaviour { public bool allowSwitchOff; }
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        /// <summary>
        /// Stored only; toggles in a group do not turn one another off in this stub.
        /// </summary>
        public ToggleGroup group;
        public Graphic graphic;
        bool on = true;
        public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
        public void SetIsOnWithoutNotify(bool v) { on = v; }
        /// <summary>
        /// Any button flips the toggle here, where Unity reacts only to the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData e) { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public Direction direction;
        public RectTransform fillRect, handleRect;
        float min, max = 1, val;
        bool whole;
        public float minValue { get => min; set { min = value; Set(val, true); } }
        public float maxValue { get => max; set { max = value; Set(val, true); } }
        public bool wholeNumbers { get => whole; set { whole = value; Set(val, true); } }
        public float value { get => val; set => Set(value, true); }
        public float normalizedValue { get => max == min ? 0 : (val - min) / (max - min); set => value = min + (max - min) * value; }
        public void SetValueWithoutNotify(float v) => Set(v, false);
        void Set(float v, bool notify)
        {
            v = Mathf.Clamp(v, Math.Min(min, max), Math.Max(min, max));
            if (whole) v = Mathf.Round(v);
            if (v == val) return;
            val = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        float v;
        public float size = 0.2f;
        public float value { get => v; set { value = Mathf.Clamp01(value); if (v == value) return; v = value; onValueChanged.Invoke(v); } }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true;
        public float scrollSensitivity = 1;
        public Scrollbar verticalScrollbar, horizontalScrollbar;
        /// <summary>
        /// Plain fields that neither move content nor drive the scrollbars.
        /// </summary>
        public float verticalNormalizedPosition = 1, horizontalNormalizedPosition;
        public Vector2 normalizedPosition { get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class OptionData { public string text; public Sprite image; public OptionData() { } public OptionData(string t) { text = t; } public OptionData(Sprite s) { image = s; } }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        public Text captionText, itemText;
        int v;
        public int value
        {
            get => v;
            set
            {
                value = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (v == value) return;
                v = value; RefreshShownValue(); onValueChanged.Invoke(v);
            }
        }
        /// <summary>
        /// No clamp here, unlike the value setter and unlike Unity, so an index past the options
        /// leaves the caption empty.
        /// </summary>
        public void SetValueWithoutNotify(int x) { v = x; RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); v = 0; RefreshShownValue(); }
        public void AddOptions(List<string> o) { options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void AddOptions(List<OptionData> o) { options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<Sprite> o) { options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText != null) captionText.text = options.Count > v ? options[v].text : ""; }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public Text textComponent;
        public Graphic placeholder;
        public int characterLimit;
        public bool readOnly;
        string v = "";
        public bool isFocused { get; private set; }
        public string text
        {
            get => v;
            set
            {
                value ??= "";
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
                if (v == value) return;
                v = value;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        /// <summary>
        /// characterLimit is not applied on this path.
        /// </summary>
        public void SetTextWithoutNotify(string t) { v = t ?? ""; if (textComponent != null) textComponent.text = v; }
        public override void Select() { base.Select(); isFocused = true; }
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; onEndEdit.Invoke(v); }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }
    public class RectOffset { public int left, right, top, bottom; }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize = new Vector2(100, 100), spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }
    public class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing; public bool childControlWidth, childControlHeight, childForceExpandWidth, childForceExpandHeight; }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class ContentSizeFitter : UIBehaviour { }
    public class LayoutElement : UIBehaviour { public float minWidth, minHeight, preferredWidth, preferredHeight, flexibleWidth, flexibleHeight; }
    /// <summary>
    /// Both do nothing, and none of the layout groups lays out children.
    /// </summary>
    public static class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform r) { } public static void MarkLayoutForRebuild(RectTransform r) { } }
    public class CanvasScaler : UIBehaviour { public Vector2 referenceResolution = new Vector2(800, 600); }
    public class GraphicRaycaster : UIBehaviour { }
    public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
    public class RectMask2D : UIBehaviour { }
    public abstract class BaseMeshEffect : UIBehaviour { }
    public class Shadow : BaseMeshEffect { public Color effectColor = new Color(0, 0, 0, 0.5f); public Vector2 effectDistance = new Vector2(1, -1); public bool useGraphicAlpha = true; }
    public class Outline : Shadow { }
}
