// Stand-in for the Unity engine, not Unity: what draws, plays or animates. Nothing is drawn or
// heard; each keeps the state the scripts set, for the host to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Color backgroundColor;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        /// <summary>A pinhole camera at the transform, looking along its forward.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 d = new Vector3((pos.x / Screen.width * 2 - 1) * t * Screen.width / Screen.height, (pos.y / Screen.height * 2 - 1) * t, 1);
            // In this stub the ray starts at the camera's position, whereas Unity's
            // ScreenPointToRay starts it on the camera's near clip plane.
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            color = source.color;
            name = source.name;
        }
    }

    public class Mesh : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Renderer : Component
    {
        Material shared;
        bool own;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset;

        /// <summary>As in Unity, the first read gives the renderer a copy of its own.</summary>
        public Material material
        {
            get
            {
                if (!own && shared != null)
                    shared = new Material(shared);
                own = true;
                return shared;
            }
            set
            {
                shared = value;
                own = true;
            }
        }

        internal override void onCloned()
        {
            own = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class LightmapData
    {
        public Texture2D lightmapDir, lightmapLight;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps;
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[2];
        public Color startColor = Color.white, endColor = Color.white;

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        internal override void onCloned()
        {
            positions = (Vector3[])positions.Clone();
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>The stand-in's record of every clip this source played, for the host to read.</summary>
        public List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }

        internal override void onCloned()
        {
            played = new List<AudioClip>();
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool b) && b;
        }

        public void SetBool(string name, bool value)
        {
            // Any name is stored in this stub, whereas Unity's Animator only has the parameters
            // its controller declares and warns on any other name, so a later GetBool of that name
            // there still gives false.
            bools[name] = value;
        }

        internal override void onCloned()
        {
            bools = new Dictionary<string, bool>(bools);
        }
    }

    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshObstacle : Behaviour
    {
    }
}
