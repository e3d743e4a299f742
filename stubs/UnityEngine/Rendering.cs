// Stand-in for the Unity engine, written for this project's calls; not the engine.
// Cameras, materials, renderers, particles and sound keep their state; nothing is drawn or heard.

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class ParticleRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; internal set; }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
