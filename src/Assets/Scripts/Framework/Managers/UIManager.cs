/*
 * Builds and runs the UGUI panel stack. Init finds a scene UIRoot or instantiates the Resources
 * "UI" prefab to get one. Add<T> instantiates a panel prefab, taken from the cache or from
 * resources, under UIRoot, gives it its own override-sorting Canvas with a rising sorting order,
 * and records it in m_currentUI. Close<T> plays any configured out-tween, then hides or removes
 * the panel after ANIM_SEC. One shared dimming mask sits just under the last panel in maskUIs and
 * is destroyed when that list empties. Init must run before any Add, because AddToRoot parents to
 * uiRoot.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CFramework
{
    public class UIManager : IUIManager
    {
        private IAssetManager assetMgr;
        /// <summary>
        /// Checked first, by lowercased name, before falling back to the asset manager in Add(name,
        /// layer).
        /// </summary>
        private ICacheManager cacheMgr;
        /// <summary>
        /// The instantiated "UI" prefab; set only when Init has to build the root itself.
        /// </summary>
        public GameObject root;
        public GameObject uiRoot;
        /// <summary>
        /// The single shared dimming mask; null until CreateMask runs, and null again once
        /// CloseMask empties maskUIs.
        /// </summary>
        public GameObject mask;

        /// <summary>
        /// Open and hidden panels; Add&lt;T&gt; keeps at most one per exact type by returning the
        /// existing entry.
        /// </summary>
        public List<UIObject> m_currentUI = new List<UIObject>();
        /// <summary>
        /// Panels that asked for the mask, in the order they asked; the mask sits under the last
        /// entry.
        /// </summary>
        public List<UIObject> maskUIs = new List<UIObject>();

        public eUIType uiType;
        public eUIMatchType matchType;
        public Camera uiCam;
        /// <summary>
        /// Last auto-assigned sorting order. Each auto panel takes it plus 2, which leaves order
        /// minus 1 free for the mask; closing a panel never lowers it.
        /// </summary>
        private int currentUILayer;

        /// <summary>
        /// Length of the in and out tweens, and the delay before a tweened panel is really closed.
        /// </summary>
        public const float ANIM_SEC = 0.3f;

        public UIManager(IAssetManager _assetMgr, ICacheManager _cacheMgr, eUIType _uiType, eUIMatchType _matchType)
        {
            assetMgr = _assetMgr;
            cacheMgr = _cacheMgr;
            uiType = _uiType;
            matchType = _matchType;
        }
        public void Init()
        {
            // An existing UIRoot in the scene is reused. Only UGUI builds one, so other types
            // leave uiRoot null and IsInited false.
            uiRoot = GameObject.Find("UIRoot");
            if (uiRoot == null)
            {
                switch (uiType)
                {
                    case eUIType.UGUI:
                        CreateUGUIRoot();
                        break;
                }
            }
        }

        public bool IsInited() => assetMgr.IsInited() && uiRoot != null;
        public bool CanSkip() => false;

        public void Dispose()
        {
       
        }

        public Camera GetUICam() => uiCam;

        public GameObject GetUIRoot() => uiRoot;

        /// <summary>
        /// Expects the "UI" prefab to contain an object named UIRoot, which is found by name after
        /// instantiation. The camera kept is the last one met while walking the hierarchy.
        /// </summary>
        private void CreateUGUIRoot()
        {
            root = Object.Instantiate(Resources.Load("UI")) as GameObject;
            root.AddComponent<DontDestroyCom>();
            uiRoot = GameObject.Find("UIRoot");
            root.IterateGameObject((g) =>
            {
                if (g.GetComponent<Camera>() != null)
                {
                    uiCam = g.GetComponent<Camera>();
                }
            });
        }

        private Canvas CreateCanvas(GameObject r)
        {
            var c = r.AddComponent<Canvas>();
            c.renderMode = RenderMode.ScreenSpaceCamera;
            c.worldCamera = CreateUGUICamera(r);
            c.planeDistance = 100;
            c.sortingOrder = 0;
            
            r.layer = LayerMask.NameToLayer("UI");
            c.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
            return c;
        }

        private Camera CreateUGUICamera(GameObject r)
        {
            var cam = new GameObject("UICamera");
            cam.transform.SetParent(r.transform, false);
            cam.Reset();
            cam.tag = "MainCamera";
            cam.transform.localPosition = new Vector3(0, 0, -1000);
            uiCam = cam.AddComponent<Camera>();
            uiCam.cullingMask = LayerMask.GetMask("UI", "Game");
            uiCam.clearFlags = CameraClearFlags.Depth;
            uiCam.backgroundColor = Color.black;
            
            uiCam.orthographic = true;
            uiCam.orthographicSize = 5;
            uiCam.depth = 100;
            return uiCam;
        }

        private void CreateCanvasScaler(GameObject root)
        {
            var scaler = root.AddComponent<CanvasScaler>();
            scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            scaler.referenceResolution = new Vector2(720, 1280);
            scaler.matchWidthOrHeight = 0f;
            scaler.scaleFactor = 1;
            scaler.referencePixelsPerUnit = 100;
        }

        private void CreateRoot(GameObject r)
        {
            uiRoot = new GameObject("UIRoot");
            uiRoot.layer = LayerMask.NameToLayer("UI");
            var rt = uiRoot.AddComponent<RectTransform>();
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            uiRoot.transform.SetParent(r.transform);
            uiRoot.Reset();
                
        }
    
        private void CreateGraphicRay(GameObject r)
        {
            var g = r.AddComponent<GraphicRaycaster>();
            g.ignoreReversedGraphics = true;
            g.blockingObjects = GraphicRaycaster.BlockingObjects.None;
        }

        private void CreateEventSystem(GameObject r)
        {
            var e = new GameObject("EventSystem");
            e.AddComponent<UnityEngine.EventSystems.EventSystem>();
            e.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
            e.transform.SetParent(r.transform);
        }
        
        public virtual T Add<T>(bool isCache = true) where T : UIObject, new()
        {
            for (var i = 0; i < m_currentUI.Count; i++)
            {
                // Exact type match, so a subclass of T is not reused; an existing panel is shown
                // again rather than duplicated.
                if (m_currentUI[i].GetType() == typeof(T))
                {
                    m_currentUI[i].Show();
                    return (T)m_currentUI[i];
                }
            }

            var ui = new T();
            var go = Add(ui.GetType().ToString());
            
            // A preset layer is kept, while -1 means auto. For example, with currentUILayer at 4
            // the panel gets 6 and the counter becomes 6.
            var canvasLayer = ui.GetCurrentSortLayer();
            if (ui.GetCurrentSortLayer() == -1)
            {
                canvasLayer = currentUILayer + 2;
                currentUILayer = canvasLayer;
                ui.SetCurrentSortLayer(canvasLayer);
            }

            AddCanvas(go, canvasLayer);
            
            ui.m_go = go;
            ui.Init();
            m_currentUI.Add(ui);

            // The in-tween runs only when the panel type has a config that lists in-effects.
            var config = UIConfig.GetUIConfig<T>();
            if (config != null && config.m_inEffects.Count > 0)
            {
                UIPanelTweenCtrl.PushTweenInHandler(go, config.m_inEffects, ANIM_SEC, ui.neediOSScreenFix);
            }
            return ui;
        }

        /// <summary>
        /// overrideSorting lets this nested Canvas draw by its own sortingOrder on the UI camera
        /// instead of by hierarchy order. The raycaster only hits the UI layer.
        /// </summary>
        private void AddCanvas(GameObject go, int layer)
        {
            var canvas = go.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = uiCam;
            canvas.sortingOrder = layer;
            var mask = new LayerMask();
            mask.value = LayerMask.GetMask("UI");
            go.GetMissingComponent<UIGraphicRaycaster>().SetLayerMask(mask);
            go.GetMissingComponent<UIGraphicRaycaster>().ignoreReversedGraphics = false;
        }

        public GameObject CreateMask(int layer)
        {
            // The mask is shared: if it already exists, only its sorting order changes and its
            // sibling position stays as it was.
            if (mask != null)
            {
                mask.GetMissingComponent<Canvas>().sortingOrder = layer;
                return mask;
            }

            mask = new GameObject("Mask");
            var bg = new GameObject("BG");
            bg.transform.SetParent(mask.transform);
            bg.transform.localPosition = Vector3.zero;
            bg.transform.localScale = Vector3.one;
            var image = bg.AddComponent<Image>();
            // Fades from clear to 0.52 alpha over 0.5 s. raycastTarget makes it catch clicks aimed
            // at panels underneath.
            image.color = new Color(0, 0, 0, 0);
            image.DOColor(new Color(0, 0, 0, 0.52f), 0.5f);
            image.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
            image.raycastTarget = true;
            
            // Parented under UIRoot before its Canvas is added; afterwards both rects are
            // stretched to fill.
            AddToRoot(mask, GetLayer());
        
            AddCanvas(mask, layer);
            SetRectFullScreen(mask.GetComponent<RectTransform>());
            SetRectFullScreen(bg.GetComponent<RectTransform>());
            return mask;
        }

        /// <summary>
        /// Zero insets followed by full 0..1 anchors make the rect stretch over its whole parent.
        /// </summary>
        private void SetRectFullScreen(RectTransform rectTrans)
        {
            rectTrans.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
            rectTrans.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
            rectTrans.anchorMin = Vector2.zero;
            rectTrans.anchorMax = Vector2.one;
        }
        
        /// <summary>
        /// Returns the first panel of exactly type T, or null.
        /// </summary>
        public T Get<T>() where T : UIObject
        {
            for (var i = 0; i < m_currentUI.Count; i++)
            {
                if (m_currentUI[i].GetType() == typeof(T))
                {
                    return (T)m_currentUI[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Nothing happens if no panel of T is open. With out-effects, the panel tweens out, Button
        /// components become non-interactable, UIMultiClickButton gets SetActive(false), the mask
        /// moves or fades, and the real close waits ANIM_SEC. Without out-effects it closes at
        /// once. maskUIs itself changes only in CloseMask.
        /// </summary>
        public virtual void Close<T>(bool playSound = true, bool force = false) where T : UIObject
        {
            var ui = Get<T>();
            if (ui != null)
            {
                var go = ui.m_go;
                var config = UIConfig.GetUIConfig<T>();
                if (config != null && config.m_outEffects.Count > 0)
                {
                    UIPanelTweenCtrl.PopTweenOutHandler(go, config.m_outEffects, ANIM_SEC, ui.neediOSScreenFix);
                    go.IterateGameObject((g) =>
                    {
                        if (g.GetComponent<Button>() != null)
                        {
                            g.GetComponent<Button>().interactable = false;
                        }

                        if (g.GetComponent<UIMultiClickButton>() != null)
                        {
                            g.GetComponent<UIMultiClickButton>().SetActive(false);
                        }
                    });


                    if (mask != null)
                    {
                        // With two or more masked panels, the mask moves to the second-last entry;
                        // otherwise it fades to clear.
                        if (maskUIs.Count > 1)
                        {
                            var ui2 = maskUIs[maskUIs.Count - 2];
                            if (mask.GetComponent<Canvas>() != null)
                            {
                                MoveMaskToUI(ui2);
                            }
                        }
                        else
                        {
                            var image = mask.GetComponentInChildren<Image>();
                            if (image != null)
                            {
                                image.DOColor(new Color(0, 0, 0, 0), ANIM_SEC);
                            }
                        }
                    }

                    // The delayed close is scheduled only when SupportBehavior.inst exists.
                    if (SupportBehavior.inst != null)
                    {
                        SupportBehavior.inst.AddCbAfter(ANIM_SEC, () => { Close(ui, force); });
                    }
                }
                else
                {
                    Close(ui, force);
                }
            }
        }

        /// <summary>
        /// System UIs are only hidden unless forced, so they stay in m_currentUI and Add&lt;T&gt;
        /// shows them again. Other panels are removed from the list and closed.
        /// </summary>
        private void Close(UIObject ui, bool force = false)
        {
            if (ui.isSystemUI && !force)
            {
                ui.Hide();
			}
			else
			{
                m_currentUI.Remove(ui);
				ui.Close();
            }
        }
        public GameObject Add(string name)
        {
            return Add(name, GetLayer());
        }

        /// <summary>
        /// The prefab is looked up by lowercased name in the cache first, or else loaded as a UI
        /// asset. The instance keeps the caller's casing as its name.
        /// </summary>
        public GameObject Add(string name, int layer)
        {
            GameObject ui = null;
            if (cacheMgr.GetResource(name.ToLower()) != null)
            {
                ui = Object.Instantiate((GameObject)cacheMgr.GetResource(name.ToLower()));
            }
            else
            {
                ui = Object.Instantiate(assetMgr.LoadFromResource<GameObject>(eAssetType.UI, name.ToLower()));
            }

            ui.name = name;
            AddToRoot(ui, layer);
            return ui;
        }

        /// <summary>
        /// SetParent keeps world position, which changes the RectTransform offsets, so they are
        /// saved and restored to keep the prefab's layout.
        /// </summary>
        private void AddToRoot(GameObject ui, int layer)
        {
            var oldRect = ui.transform.GetComponent<RectTransform>();
            Vector2 oldOffsetMax = Vector2.zero;
            Vector2 oldOffsetMin = Vector2.zero;
            if (oldRect != null)
            {
                oldOffsetMax = oldRect.offsetMax;
                oldOffsetMin = oldRect.offsetMin;
            }
            
            ui.transform.SetParent(uiRoot.transform);
            if (oldRect != null)
            {
                oldRect.offsetMax = oldOffsetMax;
                oldRect.offsetMin = oldOffsetMin;
            }
            
            ui.transform.localPosition = Vector3.zero;
            ui.transform.localScale = Vector3.one;
            
            // Only objects still on the Default layer move to the target layer; children already
            // on another layer keep it.
            ui.IterateGameObject((go) =>
            {
                if (go.layer == LayerMask.NameToLayer("Default"))
                {
                    go.layer = layer;
                }
            });
        }

        private int GetLayer()
        {
            return LayerMask.NameToLayer("UI");
        }

        /// <summary>
        /// The mask goes one sorting order below the panel, e.g. a panel at 6 gives a mask at 5.
        /// Moving it to the end and then to the panel's sibling index places it directly before the
        /// panel.
        /// </summary>
        public void AddMask(UIObject uiObj)
        {
            var go = CreateMask(uiObj.GetCurrentSortLayer() - 1);
            go.transform.SetAsLastSibling();
            int parentIndex = uiObj.m_go.transform.GetSiblingIndex();
            go.transform.SetSiblingIndex(parentIndex);
            maskUIs.Add(uiObj);
        }

        /// <summary>
        /// Same placement as AddMask, but for a panel already listed; the mask then fades toward
        /// 0.7 alpha.
        /// </summary>
        private void MoveMaskToUI(UIObject _ui)
        {
            int parentIndex = _ui.m_go.transform.GetSiblingIndex();
            mask.transform.SetSiblingIndex(parentIndex);

            if (_ui.m_go.GetComponent<Canvas>() != null)
            {
                int canvasLayer = _ui.m_go.GetComponent<Canvas>().sortingOrder;
                mask.GetComponent<Canvas>().sortingOrder = canvasLayer - 1;
            }

            if (mask.GetComponentInChildren<Image>() != null)
            {
                mask.GetComponentInChildren<Image>().DOColor(new Color(0, 0, 0, 0.7f), 0.5f);
            }
        }

        /// <summary>
        /// Ignored for panels not in maskUIs. Otherwise the mask follows the new last entry, or is
        /// destroyed and cleared when no entries remain.
        /// </summary>
        public void CloseMask(UIObject uiObj)
        {
            if (maskUIs.Count > 0 && maskUIs.Contains(uiObj))
            {
                maskUIs.Remove(uiObj);
                if (maskUIs.Count > 0)
                {
                    UIObject ui = maskUIs[maskUIs.Count - 1];
                    MoveMaskToUI(ui);
                }
                else
                {
                    Object.Destroy(mask);
                    mask = null;
                }
            }
        }

        public void ClearAll()
        {
            // Walks backward because Close removes entries; system UIs are only hidden here, so
            // they remain in the list.
            for (int i=m_currentUI.Count-1;i>-1;i--)
            {
                Close(m_currentUI[i]);
            }
        }
    }
}
