// Stand-in for Unity's UI packages (no Unity code): UnityEngine.UI, EventSystems, Events and TMPro.
// Controls keep their state and fire their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => calls.Add(a);
        public void RemoveListener(UnityAction a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
    }
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void RemoveListener(UnityAction<T0> a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 v) { foreach (var c in calls.ToList()) c(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public GameObject pointerEnter;
    }
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
    }
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class VertexHelper
    {
        readonly List<UIVertex> stream = new List<UIVertex>();
        public void GetUIVertexStream(List<UIVertex> output) { output.Clear(); output.AddRange(stream); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) => stream.AddRange(verts);
        public void Clear() => stream.Clear();
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public Graphic graphic => GetComponent<Graphic>();
        public abstract void ModifyMesh(VertexHelper vh);
        protected virtual void OnEnable() { graphic?.SetVerticesDirty(); }
    }

    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget = true;
        public Material material;
        /// <summary>最後に作られた頂点 (1 文字 6 頂点の三角形列)</summary>
        public List<UIVertex> vertices { get; } = new List<UIVertex>();
        protected virtual void Populate(List<UIVertex> verts) { }
        public void SetAllDirty() => SetVerticesDirty();
        // 頂点を作り直し、メッシュ効果に渡す
        public void SetVerticesDirty()
        {
            // Rebuilds the vertex list at once and passes it to every enabled mesh effect, in
            // component order. Unity's Graphic only marks the mesh dirty here and rebuilds it
            // later, in the canvas update.
            var verts = new List<UIVertex>();
            Populate(verts);
            var vh = new VertexHelper();
            vh.AddUIVertexTriangleStream(verts);
            foreach (var e in GetComponents<BaseMeshEffect>()) if (e.enabled) e.ModifyMesh(vh);
            vh.GetUIVertexStream(vertices);
        }
    }
    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        public float fillAmount = 1;
        public bool preserveAspect;
    }
    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class Font : Object { }
    public class Text : MaskableGraphic
    {
        string _text = "";
        /// <summary>
        /// Unlike Unity's Text, which marks the mesh dirty whenever the value changes, this stub
        /// rebuilds vertices only when a mesh effect is attached, and it does so even when the text
        /// is unchanged.
        /// </summary>
        public virtual string text { get => _text; set { _text = value ?? ""; if (gameObject != null && GetComponents<BaseMeshEffect>().Length > 0) SetVerticesDirty(); } }
        public int fontSize = 14;
        public TextAnchor alignment;
        public Font font;
        // 1 文字を四角形 (三角形 2 つ、6 頂点) として並べる
        protected override void Populate(List<UIVertex> verts)
        {
            // Each glyph is a fixed box, 0.6 of fontSize wide and fontSize tall, placed at its
            // index times that width, so "ab" at size 10 spans x 0–6 and 6–12. Unity lays out real
            // font glyphs instead. A whitespace character keeps its slot but gets no quad.
            float w = fontSize * 0.6f;
            for (int i = 0; i < _text.Length; i++)
            {
                if (char.IsWhiteSpace(_text[i])) continue;
                Vector3 a = new Vector3(i * w, 0), b = a + new Vector3(w, 0), c = a + new Vector3(w, fontSize), d = a + new Vector3(0, fontSize);
                foreach (var p in new[] { a, d, c, c, b, a }) verts.Add(new UIVertex { position = p, color = color });
            }
        }
    }

    public class ColorBlock { public Color normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.gray; }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public ColorBlock colors = new ColorBlock();
        public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData e) { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float _min, _max = 1, _value;
        bool _whole;
        public RectTransform fillRect, handleRect;
        public float minValue { get => _min; set { _min = value; Set(_value); } }
        public float maxValue { get => _max; set { _max = value; Set(_value); } }
        public bool wholeNumbers { get => _whole; set { _whole = value; Set(_value); } }
        public float value { get => _value; set => Set(value); }
        void Set(float v, bool notify = true)
        {
            v = Mathf.Clamp(v, _min, _max);
            if (_whole) v = Mathf.Round(v);
            if (v == _value) return;
            _value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        bool _on = true;
        public bool isOn { get => _on; set { if (_on == value) return; _on = value; onValueChanged.Invoke(value); } }
        public void OnPointerClick(PointerEventData e) { if (interactable && isActiveAndEnabled) isOn = !isOn; }
    }

    /// <summary>選択肢の文字と絵 (Dropdown と TMP_Dropdown の OptionData の元)</summary>
    public class DropdownOption
    {
        public string text; public Sprite image;
    }

    /// <summary>Dropdown と TMP_Dropdown に共通の部分: 値は選択肢の範囲に収まり、変わったときだけ知らせる</summary>
    public abstract class DropdownBase<TOption> : Selectable where TOption : DropdownOption, new()
    {
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<TOption> options = new List<TOption>();
        /// <summary>
        /// Unity leaves captionImage null until one is assigned. Here each dropdown starts with its
        /// own Image, so RefreshShownValue sets a sprite unless the field is later set to null.
        /// </summary>
        public Image captionImage = new Image();
        int _value;
        public int value
        {
            get => _value;
            set { int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1)); if (v == _value) return; _value = v; RefreshShownValue(); onValueChanged.Invoke(v); }
        }
        protected abstract void SetCaption(string text);
        public void RefreshShownValue()
        {
            var o = _value < options.Count ? options[_value] : null;
            SetCaption(o?.text ?? "");
            if (captionImage != null) captionImage.sprite = o?.image;
        }
        public void AddOptions(List<TOption> o) { options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<string> o) => AddOptions(o.Select(s => new TOption { text = s }).ToList());
        public void ClearOptions() { options.Clear(); _value = 0; RefreshShownValue(); }
    }

    public class Dropdown : DropdownBase<Dropdown.OptionData>
    {
        public class OptionData : DropdownOption
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        public Text captionText = new Text();
        protected override void SetCaption(string text) { if (captionText != null) captionText.text = text; }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;

    public class TMP_Text : MaskableGraphic
    {
        /// <summary>
        /// The stub only stores the string, and no vertices are made. Unity's TMP_Text rebuilds its
        /// mesh when the text changes.
        /// </summary>
        public virtual string text { get; set; } = "";
        public float fontSize = 36;
    }
    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : DropdownBase<TMP_Dropdown.OptionData>
    {
        public class OptionData : DropdownOption
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        public TMP_Text captionText = new TextMeshProUGUI();
        protected override void SetCaption(string text) { if (captionText != null) captionText.text = text; }
    }
}
