// Stands in for the Unity engine (UnityEngine), which can't be had here: physics, camera, sound,
// sprites, animation and UI as plain state. Sounds are blank: a play writes a line to the log.
using System;

namespace UnityEngine
{
    // Mass 1, no gravity; the engine moves the body by its velocity each frame.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // A force acts for one of Unity's fixed steps of 0.02 s.
        public void AddForce(Vector2 force)
        {
            velocity = (Vector3)velocity + (Vector3)force * 0.02f;
        }
    }

    // A box of this size around its object.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    // An orthographic view of size 5 on a 1920 x 1080 screen.
    public class Camera : Behaviour
    {
        const float width = 1920;
        const float height = 1080;
        const float orthographicSize = 5;

        public static Camera main
        {
            // Any enabled, active camera counts, unlike Unity, which takes a camera tagged
            // MainCamera.
            get { return Engine.Active<Camera>().Find(camera => camera.enabled); }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x * height / width / orthographicSize / 2 + 0.5f, offset.y / orthographicSize / 2 + 0.5f, offset.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / width, position.y / height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * width, viewport.y * height, viewport.z);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + clip + (loop ? " (loop)" : " (once)"));
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("Sound: " + clip + " at " + position);
        }
    }

    public class SpriteRenderer : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    // The host wires a click to a script method, as a scene does.
    public class Button : Behaviour
    {
        public bool interactable = true;

        public Action onClick { get; set; }

        public void Click()
        {
            if (interactable)
            {
                onClick();
            }
        }
    }
}
