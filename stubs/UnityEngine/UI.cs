// Stand-in for Unity's UI (UnityEngine.UI components, Canvas, RectTransform) and asset types (Sprite, Texture, Material ...); no rendering, engine not available here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// UI and asset types here hold data only. RectTransform turns anchors, pivot and size delta
    /// into a local position and a rect relative to its parent's rect. LayoutUtility picks each
    /// size from the highest-priority enabled ILayoutElement on a rect. Layout groups add their
    /// children's sizes plus padding and spacing along the main axis. ContentSizeFitter writes such
    /// a size back through SetSizeWithCurrentAnchors, and CanvasScaler copies a computed scale
    /// factor onto its root canvas each Update.
    /// </summary>
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset()
        {
        }

        public int horizontal => left + right;
        public int vertical => top + bottom;

        public override string ToString() => string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", left, right, top, bottom);
    }

    public class RectTransform : Transform
    {
        public enum Edge
        {
            Left = 0, Right = 1, Top = 2, Bottom = 3
        }

        public enum Axis
        {
            Horizontal = 0, Vertical = 1
        }

        [SerializeField]
        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField]
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField]
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField]
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        /// <summary>
        /// No parent, or a parent that is not a RectTransform, counts as size zero, so stretched
        /// anchors add nothing; in Unity a screen-space root canvas is sized to the screen.
        /// </summary>
        private Vector2 ParentSize()
        {
            RectTransform p = parent as RectTransform;
            return p == null ? Vector2.zero : p.rect.size;
        }

        private Vector2 AnchorReference()
        {
            RectTransform p = parent as RectTransform;
            if (p == null)
            {
                return Vector2.zero;
            }
            Rect r = p.rect;
            Vector2 a = new Vector2(Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
            return new Vector2(r.x + r.width * a.x, r.y + r.height * a.y);
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector3 p = localPosition;
                return new Vector2(p.x, p.y) - AnchorReference();
            }
            set
            {
                Vector2 r = AnchorReference();
                localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z);
            }
        }

        public Vector2 anchorMin
        {
            get => m_AnchorMin;
            set => KeepAnchoredPosition(() => m_AnchorMin = value);
        }

        public Vector2 anchorMax
        {
            get => m_AnchorMax;
            set => KeepAnchoredPosition(() => m_AnchorMax = value);
        }

        public Vector2 pivot
        {
            get => m_Pivot;
            set => KeepAnchoredPosition(() => m_Pivot = value);
        }

        public Vector2 sizeDelta
        {
            get => m_SizeDelta;
            set => m_SizeDelta = value;
        }

        private void KeepAnchoredPosition(Action change)
        {
            Vector2 a = anchoredPosition;
            change();
            anchoredPosition = a;
        }

        public Rect rect
        {
            get
            {
                Vector2 ps = ParentSize();
                Vector2 size = m_SizeDelta + Vector2.Scale(ps, m_AnchorMax - m_AnchorMin);
                return new Rect(0f - m_Pivot.x * size.x, 0f - m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
            set
            {
                Vector2 offset = value - offsetMin;
                Vector2 a = anchoredPosition;
                m_SizeDelta -= offset;
                anchoredPosition = a + Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
            set
            {
                Vector2 offset = value - offsetMax;
                Vector2 a = anchoredPosition;
                m_SizeDelta += offset;
                anchoredPosition = a + Vector2.Scale(offset, m_Pivot);
            }
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            Vector2 a = anchoredPosition;
            Vector2 min = m_AnchorMin;
            Vector2 max = m_AnchorMax;
            min[axis] = end ? 1f : 0f;
            max[axis] = end ? 1f : 0f;
            m_AnchorMin = min;
            m_AnchorMax = max;
            Vector2 s = m_SizeDelta;
            s[axis] = size;
            m_SizeDelta = s;
            a[axis] = end ? -inset - size * (1f - m_Pivot[axis]) : inset + size * m_Pivot[axis];
            anchoredPosition = a;
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 s = m_SizeDelta;
            s[i] = size - ParentSize()[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            m_SizeDelta = s;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public float planeDistance = 100f;
        public int sortingOrder;
        public bool overrideSorting;
        public float scaleFactor = 1f;
        public float referencePixelsPerUnit = 100f;

        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        /// <summary>
        /// Only a PNG header is read: width and height come from the big-endian header fields at
        /// bytes 16 to 23, and no pixels are stored; JPEG data, which Unity's LoadImage also
        /// decodes, returns false here with an 8 by 8 size.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            m_Width = png ? (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19] : 8;
            m_Height = png ? (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23] : 8;
            return png;
        }
    }

    public sealed class Sprite : Object
    {
        /// <summary>
        /// rect is never assigned, so every Sprite here has a zero rect and Image reports a
        /// preferred size of 0, while Unity's Sprite.rect gives the sprite's area in its texture.
        /// </summary>
        public Rect rect { get; private set; }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name yields a shader, created and cached on first request; Unity returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!s_Shaders.TryGetValue(name, out Shader shader))
            {
                shader = new Shader { name = name };
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        private readonly HashSet<string> m_Keywords = new HashSet<string>();

        public Shader shader;
        public int renderQueue = -1;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
            m_Properties["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            CopyPropertiesFromMaterial(source);
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            foreach (KeyValuePair<string, object> pair in mat.m_Properties)
            {
                m_Properties[pair.Key] = pair.Value;
            }
            m_Keywords.UnionWith(mat.m_Keywords);
        }

        private T Get<T>(string name, T fallback) => m_Properties.TryGetValue(name, out object v) && v is T t ? t : fallback;
        public void SetColor(string name, Color value) => m_Properties[name] = value;
        public Color GetColor(string name) => Get(name, Color.clear);
    }

    public sealed class Font : Object
    {
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AssetBundle : Object
    {
        /// <summary>
        /// Always logs an error and returns null, so no bundle can be loaded, unlike Unity, which
        /// reads the archive.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            Debug.LogError(File.Exists(path) ? "Failed to read data for the AssetBundle '" + Path.GetFileName(path) + "'." : "Unable to open archive file: " + path);
            return null;
        }
    }
}

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        float minWidth { get; }
        float preferredWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        int layoutPriority { get; }
    }

    public static class LayoutUtility
    {
        public static float GetMinWidth(RectTransform rect) => GetLayoutProperty(rect, e => e.minWidth, 0f);
        public static float GetPreferredWidth(RectTransform rect) => Math.Max(GetMinWidth(rect), GetLayoutProperty(rect, e => e.preferredWidth, 0f));
        public static float GetMinHeight(RectTransform rect) => GetLayoutProperty(rect, e => e.minHeight, 0f);
        public static float GetPreferredHeight(RectTransform rect) => Math.Max(GetMinHeight(rect), GetLayoutProperty(rect, e => e.preferredHeight, 0f));

        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
        {
            if (rect == null)
            {
                return 0f;
            }
            float result = defaultValue;
            int priority = int.MinValue;
            foreach (Component component in rect.GetComponents<Component>())
            {
                if (!(component is ILayoutElement element) || (component is Behaviour b && !b.enabled))
                {
                    continue;
                }
                float value = property(element);
                if (value < 0f)
                {
                    continue;
                }
                if (element.layoutPriority > priority)
                {
                    priority = element.layoutPriority;
                    result = value;
                }
                else if (element.layoutPriority == priority && value > result)
                {
                    result = value;
                }
            }
            return result;
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Only ContentSizeFitter components in the subtree are resized, in reverse of the order
        /// GetComponentsInChildren returns them; layout groups never place or size children here,
        /// unlike Unity's rebuild, which runs every layout controller.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null)
            {
                return;
            }
            ContentSizeFitter[] fitters = layoutRoot.GetComponentsInChildren<ContentSizeFitter>();
            for (int i = fitters.Length - 1; i >= 0; i--)
            {
                fitters[i].SetLayoutHorizontal();
                fitters[i].SetLayoutVertical();
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic, ILayoutElement
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        [SerializeField]
        private float m_FillAmount = 1f;

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }

        private Sprite activeSprite => overrideSprite != null ? overrideSprite : sprite;

        public float minWidth => 0f;
        public float preferredWidth => activeSprite == null ? 0f : activeSprite.rect.width;
        public float minHeight => 0f;
        public float preferredHeight => activeSprite == null ? 0f : activeSprite.rect.height;
        public int layoutPriority => 0;
    }

    public class RawImage : MaskableGraphic
    {
    }

    public class Text : MaskableGraphic, ILayoutElement
    {
        private static readonly Regex s_RichTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

        public string text = "";
        public int fontSize = 14;
        public float lineSpacing = 1f;
        public bool supportRichText = true;

        private string[] Lines()
        {
            string s = text ?? "";
            if (supportRichText)
            {
                s = s_RichTextTag.Replace(s, "");
            }
            return s.Split('\n');
        }

        /// <summary>
        /// Sizes are an estimate, not font metrics as in Unity: a character code at or above 0x2E80
        /// or within 0x1100 to 0x115F counts as fontSize wide and any other as half, so "ab" at
        /// size 14 gives 14; height is lines times fontSize times lineSpacing times 1.15.
        /// </summary>
        private static float CharWidth(char c) => c >= 0x2E80 || (c >= 0x1100 && c <= 0x115F) ? 1f : 0.5f;

        public float minWidth => 0f;

        public float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (string line in Lines())
                {
                    float w = 0f;
                    foreach (char c in line)
                    {
                        w += CharWidth(c) * fontSize;
                    }
                    widest = Math.Max(widest, w);
                }
                return widest;
            }
        }

        public float flexibleWidth => -1f;
        public float minHeight => 0f;

        public float preferredHeight => Lines().Length * fontSize * lineSpacing * 1.15f;
        public int layoutPriority => 0;
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable
        {
            get => m_Interactable;
            set => m_Interactable = value;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get => m_OnClick ?? (m_OnClick = new ButtonClickedEvent());
            set => m_OnClick = value;
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public Text textComponent;
        public int characterLimit;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        [SerializeField]
        private string m_Text = "";

        public string text
        {
            get => m_Text;
            set
            {
                value = value ?? "";
                value = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
                if (m_Text != value)
                {
                    m_Text = value;
                    if (textComponent != null)
                    {
                        textComponent.text = value;
                    }
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour, ILayoutElement
    {
        public bool ignoreLayout { get; set; }
        public float minWidth { get; set; } = -1f;
        public float minHeight { get; set; } = -1f;
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
        public int layoutPriority { get; set; } = 1;
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement
    {
        public RectOffset padding = new RectOffset();

        protected List<RectTransform> rectChildren
        {
            get
            {
                List<RectTransform> list = new List<RectTransform>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    RectTransform child = transform.GetChild(i) as RectTransform;
                    if (child == null || !child.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    LayoutElement ignorer = child.GetComponent<LayoutElement>();
                    if (ignorer == null || !ignorer.ignoreLayout)
                    {
                        list.Add(child);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Minimum sizes are padding only here; Unity's horizontal and vertical groups also add
        /// their children's minimum sizes.
        /// </summary>
        public virtual float minWidth => padding.horizontal;
        public abstract float preferredWidth { get; }
        public virtual float minHeight => padding.vertical;
        public abstract float preferredHeight { get; }
        public virtual int layoutPriority => 0;
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childControlWidth = true;
        public bool childControlHeight = true;

        protected float ChildSize(RectTransform child, int axis)
        {
            bool control = axis == 0 ? childControlWidth : childControlHeight;
            return !control ? child.sizeDelta[axis] : axis == 0 ? LayoutUtility.GetPreferredWidth(child) : LayoutUtility.GetPreferredHeight(child);
        }

        protected float PreferredAlong(int axis, bool isVertical)
        {
            List<RectTransform> children = rectChildren;
            float total = axis == 0 ? padding.horizontal : padding.vertical;
            bool alongMain = (axis == 1) == isVertical;
            float sum = 0f;
            float max = 0f;
            foreach (RectTransform child in children)
            {
                float s = ChildSize(child, axis);
                sum += s;
                max = Math.Max(max, s);
            }
            if (alongMain)
            {
                return total + sum + spacing * Math.Max(0, children.Count - 1);
            }
            return total + max;
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override float preferredWidth => PreferredAlong(0, false);
        public override float preferredHeight => PreferredAlong(1, false);
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override float preferredWidth => PreferredAlong(0, true);
        public override float preferredHeight => PreferredAlong(1, true);
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible, FixedColumnCount, FixedRowCount
        }
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing = Vector2.zero;
        public Constraint constraint = Constraint.Flexible;
        public int constraintCount = 2;

        private (int x, int y) CellCount()
        {
            int count = rectChildren.Count;
            int columns = constraint == Constraint.FixedColumnCount ? constraintCount
                : constraint == Constraint.FixedRowCount ? Mathf.CeilToInt(count / (float)constraintCount - 0.001f)
                : Mathf.CeilToInt(Mathf.Sqrt(count));
            int rows = constraint == Constraint.FixedRowCount ? constraintCount : Mathf.CeilToInt(count / (float)Math.Max(1, columns) - 0.001f);
            return (columns, rows);
        }

        public override float preferredWidth => padding.horizontal + (cellSize.x + spacing.x) * CellCount().x - spacing.x;
        public override float preferredHeight => padding.vertical + (cellSize.y + spacing.y) * CellCount().y - spacing.y;
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained, MinSize, PreferredSize
        }

        [SerializeField]
        private FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField]
        private FitMode m_VerticalFit = FitMode.Unconstrained;

        public FitMode horizontalFit
        {
            get => m_HorizontalFit;
            set
            {
                m_HorizontalFit = value;
                SetLayoutHorizontal();
            }
        }

        public FitMode verticalFit
        {
            get => m_VerticalFit;
            set
            {
                m_VerticalFit = value;
                SetLayoutVertical();
            }
        }

        private void Fit(FitMode mode, RectTransform.Axis axis)
        {
            RectTransform rt = transform as RectTransform;
            if (mode == FitMode.Unconstrained || rt == null)
            {
                return;
            }
            bool h = axis == RectTransform.Axis.Horizontal;
            rt.SetSizeWithCurrentAnchors(axis, mode == FitMode.MinSize
                ? (h ? LayoutUtility.GetMinWidth(rt) : LayoutUtility.GetMinHeight(rt))
                : (h ? LayoutUtility.GetPreferredWidth(rt) : LayoutUtility.GetPreferredHeight(rt)));
        }

        public virtual void SetLayoutHorizontal() => Fit(m_HorizontalFit, RectTransform.Axis.Horizontal);
        public virtual void SetLayoutVertical() => Fit(m_VerticalFit, RectTransform.Axis.Vertical);

        private void LateUpdate()
        {
            SetLayoutHorizontal();
            SetLayoutVertical();
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize, ScaleWithScreenSize
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight, Expand, Shrink
        }

        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
        public Vector2 referenceResolution = new Vector2(800f, 600f);
        public ScreenMatchMode screenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        public float matchWidthOrHeight;
        public float scaleFactor = 1f;
        public float referencePixelsPerUnit = 100f;

        protected virtual void Update()
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null || !canvas.isRootCanvas || canvas.renderMode == RenderMode.WorldSpace)
            {
                return;
            }
            float factor = scaleFactor;
            if (uiScaleMode == ScaleMode.ScaleWithScreenSize && referenceResolution.x > 0f && referenceResolution.y > 0f)
            {
                float w = Screen.width / referenceResolution.x;
                float h = Screen.height / referenceResolution.y;
                factor = screenMatchMode == ScreenMatchMode.Expand ? Math.Min(w, h)
                    : screenMatchMode == ScreenMatchMode.Shrink ? Math.Max(w, h)
                    : Mathf.Pow(2f, Mathf.Lerp(Mathf.Log(w, 2f), Mathf.Log(h, 2f), matchWidthOrHeight));
            }
            canvas.scaleFactor = factor;
            canvas.referencePixelsPerUnit = referencePixelsPerUnit;
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects
        {
            None = 0
        }

        public bool ignoreReversedGraphics = true;
        public BlockingObjects blockingObjects = BlockingObjects.None;
        [SerializeField]
        protected LayerMask m_BlockingMask = -1;
    }
}
