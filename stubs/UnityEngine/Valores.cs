// Stand-in for the Unity engine, not the engine: the value types and static services the scripts
// call, written from the scripts' calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public record struct Vector2(float x, float y);

    /// <summary>
    /// Equality here is exact, field by field; Unity's == on Vector3 counts nearly equal vectors as
    /// equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public static Vector3 operator *(float k, Vector3 a) => a * k;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    /// <summary>A rotation about z only, the one axis a 2D game turns on.</summary>
    public struct Quaternion
    {
        float grados;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { grados = z };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double r = q.grados * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color cyan => new Color(0, 1, 1, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color yellow => new Color(1, 1, 0, 1);
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    /// <summary>Starts from a fixed seed, so that a run repeats.</summary>
    public static class Random
    {
        static System.Random azar = new System.Random(0);

        public static void InitState(int semilla) => azar = new System.Random(semilla);
        /// <summary>max is left out.</summary>
        public static int Range(int min, int max) => max <= min ? min : azar.Next(min, max);
        public static float Range(float min, float max) => min + (float)azar.NextDouble() * (max - min);
    }

    /// <summary>A frame is 1/60 s of game time, times timeScale.</summary>
    public static class Time
    {
        internal static double tiempo;
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; } = 1 / 60f;
        public static float time => (float)tiempo;
    }

    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, Space, Return, Escape, E, F, L }

    public static class Input
    {
        internal static HashSet<KeyCode> ahora = new HashSet<KeyCode>(), antes = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode tecla) => ahora.Contains(tecla);
        /// <summary>True only in the first frame the key is held.</summary>
        public static bool GetKeyDown(KeyCode tecla) => ahora.Contains(tecla) && !antes.Contains(tecla);
    }

    public static class Debug
    {
        public static void Log(object mensaje) => Console.WriteLine(mensaje);
        /// <summary>
        /// Draws nothing here; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 desde, Vector3 hasta, Color color, float duracion) { }
    }

    public static class Application
    {
        /// <summary>
        /// Only records the name, and the host builds the scene, where Unity loads it itself.
        /// </summary>
        public static void LoadLevel(string nombre) => Motor.EscenaPedida = nombre;
        public static void Quit() => Motor.Salir = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string nombre) => Motor.EscenaPedida = nombre;
    }
}
