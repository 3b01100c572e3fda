// Stand-in for Unity's Camera, Animator, Renderer/SkinnedMeshRenderer and ParticleSystem (state only, no rendering or animation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1, Depth = 3
    }

    public class Camera : Behaviour
    {
        private float m_aspect = -1f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    foreach (Camera cam in go.GetComponents<Camera>())
                    {
                        if (cam.isActiveAndEnabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        public float depth { get; set; }

        public int cullingMask { get; set; } = -1;

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public float aspect
        {
            get => m_aspect > 0f ? m_aspect : (float)pixelWidth / pixelHeight;
            set => m_aspect = value;
        }

        public int pixelWidth => Mathf.Max(1, (int)(Screen.width * rect.width));

        public int pixelHeight => Mathf.Max(1, (int)(Screen.height * rect.height));

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (h == 0f)
            {
                return new Vector3(0.5f, 0.5f, p.z);
            }
            return new Vector3(p.x / (h * aspect) * 0.5f + 0.5f, p.y / h * 0.5f + 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = orthographic ? orthographicSize : position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_name;

        internal AnimatorStateInfo(string name)
        {
            m_name = name ?? "";
        }

        public bool IsName(string name)
        {
            return name == m_name || m_name.EndsWith("." + name) || name.EndsWith("." + m_name) && m_name.Length > 0;
        }
    }

    public class Animator : Behaviour
    {
        private string m_state = "";
        private readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        private readonly HashSet<string> m_triggers = new HashSet<string>();

        public bool keepAnimatorStateOnDisable { get; set; }

        /// <summary>
        /// Switches the stored state name at once and ignores layer and normalizedTime, which Unity
        /// uses to pick the layer and start point.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => m_state = stateName ?? "";

        /// <summary>
        /// Triggers are only stored, and Rebind clears them; unlike Unity, they never fire
        /// state-machine transitions.
        /// </summary>
        public void SetTrigger(string name) => m_triggers.Add(name);

        public void SetBool(string name, bool value) => m_bools[name] = value;

        /// <summary>
        /// Does nothing here; Unity advances the animation by deltaTime.
        /// </summary>
        public void Update(float deltaTime)
        {
        }

        public void Rebind()
        {
            m_state = "";
            m_triggers.Clear();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_state);

        internal override void EngineDisable()
        {
            if (!keepAnimatorStateOnDisable)
            {
                Rebind();
            }
        }
    }

    public class Renderer : Component
    {
        private static Material s_default;
        private Material[] m_materials;
        [NonSerialized]
        private bool m_instanced;

        public bool enabled { get; set; } = true;

        private Material[] Shared => m_materials ?? (m_materials = new[] { s_default ?? (s_default = new Material(Shader.Find("Standard")) { name = "Default-Material" }) });

        public Material sharedMaterial
        {
            get => Shared.Length > 0 ? Shared[0] : null;
            set => sharedMaterials = new[] { value };
        }

        public Material[] sharedMaterials
        {
            get => (Material[])Shared.Clone();
            set
            {
                m_materials = (Material[])value.Clone();
                m_instanced = false;
            }
        }

        public Material material
        {
            get => materials.Length > 0 ? materials[0] : null;
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                if (!m_instanced)
                {
                    m_materials = Array.ConvertAll(Shared, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
                    m_instanced = true;
                }
                return (Material[])m_materials.Clone();
            }
            set => sharedMaterials = value;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmitting = 1
    }

    public class ParticleSystem : Component
    {
        private bool m_playing;
        private bool m_paused;
        /// <summary>
        /// Always true, with no way to change it, whereas Unity lets main.playOnAwake be turned
        /// off.
        /// </summary>
        private bool m_playOnAwake = true;

        /// <summary>
        /// Stays true until Stop is called, because duration and looping are not modelled; in Unity
        /// a non-looping system stops playing once its duration ends and its particles die.
        /// </summary>
        public bool isPlaying => m_playing && !m_paused;

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_playing = true;
                ps.m_paused = false;
            }
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_playing = false;
                ps.m_paused = false;
            }
        }

        private ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        internal override void EngineAwake()
        {
            if (m_playOnAwake)
            {
                Play(false);
            }
        }
    }
}
