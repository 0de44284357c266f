// Stand-in for the Unity engine, not the engine: the engine's components that the scripts use,
// with the plain work each does here (no renderer, no real physics engine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        internal abstract (Vector3 min, Vector3 max) Caja();

        internal bool Solapa(Collider2D otro)
        {
            var (a, b) = (Caja(), otro.Caja());
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }
    }

    /// <summary>An axis-aligned box: size and offset, scaled by localScale, at the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override (Vector3 min, Vector3 max) Caja()
        {
            var e = transform.localScale;
            var centro = transform.position + new Vector3(offset.x * e.x, offset.y * e.y);
            var medio = new Vector3(Math.Abs(size.x * e.x) / 2, Math.Abs(size.y * e.y) / 2);
            return (centro - medio, centro + medio);
        }
    }

    public class Rigidbody2D : Component { }

    public static class Physics2D
    {
        /// <summary>The enabled colliders whose box lies within radio of the point.</summary>
        public static Collider2D[] OverlapCircleAll(Vector3 punto, float radio) =>
            Motor.Vivos<Collider2D>().Where(c => c.enabled).Where(c =>
            {
                var (min, max) = c.Caja();
                float dx = Math.Max(Math.Max(min.x - punto.x, punto.x - max.x), 0);
                float dy = Math.Max(Math.Max(min.y - punto.y, punto.y - max.y), 0);
                return dx * dx + dy * dy <= radio * radio;
            }).ToArray();
    }

    /// <summary>
    /// Keeps its parameters and plays the clips the host gives it: a clip plays while its bool holds
    /// (always, with none), repeats, and sends each event as SendMessage does when its time passes.
    /// </summary>
    public class Animator : Behaviour
    {
        class Clip
        {
            public string parametro;
            public float duracion, t;
            public (float tiempo, string metodo)[] eventos;
        }

        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, int> enteros = new Dictionary<string, int>();
        List<Clip> clips = new List<Clip>();

        public void SetBool(string nombre, bool valor) => bools[nombre] = valor;
        public bool GetBool(string nombre) => bools.TryGetValue(nombre, out var v) && v;
        public void SetInteger(string nombre, int valor) => enteros[nombre] = valor;

        public void AgregaClip(string parametro, float duracion, params (float tiempo, string metodo)[] eventos) =>
            clips.Add(new Clip { parametro = parametro, duracion = duracion, eventos = eventos });

        internal void Avanza()
        {
            foreach (var c in clips)
            {
                if (c.parametro != null && !GetBool(c.parametro))
                {
                    c.t = 0;
                    continue;
                }
                float antes = c.t;
                c.t += Time.deltaTime;
                bool fin = c.t >= c.duracion;
                foreach (var (tiempo, metodo) in c.eventos)
                    if (tiempo >= antes && (tiempo < c.t || fin && tiempo <= c.duracion)) SendMessage(metodo);
                if (fin) c.t = 0;
            }
        }

        internal override void AlCopiar()
        {
            bools = new Dictionary<string, bool>(bools);
            enteros = new Dictionary<string, int>(enteros);
            clips = clips.Select(c => new Clip { parametro = c.parametro, duracion = c.duracion, eventos = c.eventos }).ToList();
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("♪ " + gameObject.name);
    }

    public class SpriteRenderer : Behaviour
    {
        public bool flipY;
        public Color color = Color.white;
        internal bool visto;

        internal override void AlCopiar() => visto = false;
    }

    /// <summary>Sees an orthographic rectangle round its object's position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 16 / 9f;

        internal bool Ve(Vector3 p) =>
            Math.Abs(p.x - transform.position.x) <= orthographicSize * aspect && Math.Abs(p.y - transform.position.y) <= orthographicSize;
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
