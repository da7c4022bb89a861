// Stand-in for Unity's engine: the values, input, time and log that the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 zero => new Vector3(0, 0);

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        /// <summary>
        /// Uses the exact exponential with no speed cap and no overshoot check, whereas Unity
        /// approximates the exponential and clamps both.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            return new Vector3(Damp(current.x, target.x, ref currentVelocity.x, smoothTime),
                Damp(current.y, target.y, ref currentVelocity.y, smoothTime),
                Damp(current.z, target.z, ref currentVelocity.z, smoothTime));
        }

        // One step of a critically damped spring whose rate 2 / smoothTime brings it most of the way in smoothTime:
        // the offset moves as (offset0 + (velocity0 + rate * offset0) * t) * e^(-rate * t).
        private static float Damp(float current, float target, ref float velocity, float smoothTime)
        {
            float rate = 2f / smoothTime;
            float offset = current - target;
            float push = (velocity + rate * offset) * Time.deltaTime;
            float decay = MathF.Exp(-rate * Time.deltaTime);
            velocity = (velocity - rate * push) * decay;
            return target + (offset + push) * decay;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    /// <summary>
    /// Unity's deltaTime is the frame time in Update and 0.02 by default only in FixedUpdate; here
    /// it is 0.02 everywhere.
    /// </summary>
    public static class Time
    {
        // Every step is one fixed step.
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { E, LeftArrow, RightArrow, Space }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        // The host's part: the keys held from the next step on.
        public static void Hold(params KeyCode[] keys) { held = new HashSet<KeyCode>(keys); }

        internal static void EndStep() { heldBefore = held; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal") return 0;
            // Gives -1, 0 or 1 at once, like GetAxisRaw, whereas Unity's Horizontal axis eases
            // between these values.
            return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Jump" && held.Contains(KeyCode.Space) && !heldBefore.Contains(KeyCode.Space);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
