// Stand-in for Unity's built-in components and assets (audio, animator, physics bodies and colliders,
// renderers, materials, lights, particles, textures, sprites). Art is blank: an asset is a named object.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Audio " + name + ": play " + (clip == null ? "nothing" : clip.name));
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("Audio " + name + ": stop");
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            Debug.Log("Audio " + name + ": one shot " + (oneShot == null ? "nothing" : oneShot.name));
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored here, whereas Unity warns when the parameter does not exist.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }

        public Transform transform { get { return gameObject.transform; } }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        Material current;

        /// <summary>
        /// Both properties share one field, so setting material also changes sharedMaterial.
        /// Unity's material getter instead gives the renderer its own copy of the shared material.
        /// </summary>
        public Material material { get { return current; } set { current = value; } }

        public Material sharedMaterial { get { return current; } set { current = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
    }

    public enum TextureFormat { ARGB32, RGB24, RGBA32 }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            name = "Texture " + width + "x" + height;
        }

        /// <summary>
        /// Copies no pixels, whereas Unity's reads a rectangle of the render target into the
        /// texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
