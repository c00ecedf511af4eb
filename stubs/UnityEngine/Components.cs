// A plain stand-in for the Unity engine's components and assets, written from the scripts' calls.
// No physics, drawing or sound: each keeps what the scripts set, for the host to read.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
    }

    public class Collider : Component
    {
    }

    public struct WheelHit
    {
    }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque;

        /// <summary>
        /// Whether the wheel touches the ground is the host's to set.
        /// </summary>
        public bool isGrounded = true;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            return isGrounded;
        }

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Texture : Object
    {
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays nothing: a played clip counts as playing until stopped; oneShot keeps the last clip
    /// played over it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip, oneShot;
        public bool loop, isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            oneShot = clip;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// CrossFadeAlpha sets the alpha at once, for the host to read.
    /// </summary>
    public class Graphic : Behaviour
    {
        public float alpha = 1;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            this.alpha = alpha;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }
}
