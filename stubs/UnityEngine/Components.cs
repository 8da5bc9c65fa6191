// Stand-in for the Unity engine (not Unity's code): renderers, camera, particles, audio and the
// animator. They draw and sound nothing: they keep what is set and give it back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Vector2 mainTextureOffset;

        public override string ToString() => "offset " + mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public class LineRenderer : Renderer
    {
        public int positionCount;
        public Vector3[] positions = new Vector3[0];

        /// <summary>Keeps at most positionCount points.</summary>
        public void SetPositions(Vector3[] positions) => this.positions = positions.Take(positionCount).ToArray();
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(camera => camera.tag == "MainCamera");

        /// <summary>Screen units are world units, from the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position;
    }

    /// <summary>While it emits and isn't paused, each frame hits every object that has a collider once.</summary>
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPaused;

        public void Pause() => isPaused = true;

        public void Play() => isPaused = false;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        /// <summary>The length of the clip that plays, as the scene gives it.</summary>
        public float clipLength;
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = clipLength };
    }
}
