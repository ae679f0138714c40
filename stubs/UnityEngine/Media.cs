// Stand-in for the Unity engine (UnityEngine): sound, particles, renderers and cameras. Sources
// play their clip for its length on the frame clock; nothing is heard or drawn.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        float started = -1, paused = -1;

        public bool isPlaying
        {
            get { return started >= 0 && paused < 0 && (loop || clip == null || Time.time - started < clip.length); }
        }
        public void Play() { started = Time.time; paused = -1; }
        public void Stop() { started = -1; paused = -1; }
        public void Pause() { if (isPlaying) paused = Time.time; }
        public void UnPause() { if (paused >= 0) { started += Time.time - paused; paused = -1; } }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying { get { return playing; } }
        /// <summary>
        /// Playing stays true until Stop is called; in Unity, a non-looping system stops reporting
        /// isPlaying once its duration has run out and its last particles are gone.
        /// </summary>
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material m_Material;
        bool instanced;
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instanced = false; } }
        /// <summary>As in Unity, the first read gives this renderer its own copy.</summary>
        public Material material
        {
            get
            {
                if (!instanced && m_Material != null) { m_Material = Instantiate(m_Material); instanced = true; }
                return m_Material;
            }
            set { m_Material = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Color backgroundColor;
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Live<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>A pinhole projection through the camera's transform.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), z = Math.Abs(p.z) < 1e-4f ? 1e-4f : p.z;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(0.5f + p.x / (z * tan * aspect) / 2, 0.5f + p.y / (z * tan) / 2, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static Material skybox;
    }
}
