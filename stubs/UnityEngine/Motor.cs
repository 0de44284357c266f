// Stand-in for the Unity engine, not the engine: the scene and the frame loop that the host
// (example/) drives. One call of Frame runs one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        internal record Invocacion(MonoBehaviour quien, string metodo, double hora);

        internal static readonly List<GameObject> objetos = new List<GameObject>();
        internal static readonly List<Invocacion> invocaciones = new List<Invocacion>();
        static HashSet<(Collider2D, Collider2D)> contactos = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The scene that LoadLevel or LoadScene asked for; the host builds it and clears this.</summary>
        public static string EscenaPedida;
        /// <summary>Set by Application.Quit.</summary>
        public static bool Salir;

        /// <summary>Takes the object out of the scene: a prefab, only there to be copied.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objetos.Remove(go);
            return go;
        }

        /// <summary>Holds these keys from the next frame on; the others are let go.</summary>
        public static void Teclas(params KeyCode[] teclas) => Input.ahora = new HashSet<KeyCode>(teclas);

        /// <summary>Removes every object of the scene.</summary>
        public static void Limpia()
        {
            foreach (var go in objetos.ToList()) Quita(go);
        }

        internal static IEnumerable<T> Vivos<T>() =>
            objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<T>()).ToList();

        internal static void Llama(MonoBehaviour b, string metodo, Collider2D otro = null)
        {
            var clave = (b.GetType(), metodo);
            if (!metodos.TryGetValue(clave, out var m))
                metodos[clave] = m = b.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    otro == null ? Type.EmptyTypes : new[] { typeof(Collider2D) });
            // As in the engine, an exception in a script is logged and the frame goes on.
            try { m?.Invoke(b, otro == null ? null : new object[] { otro }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        /// <summary>Only a started, enabled behaviour on an active object gets messages.</summary>
        static bool Recibe(MonoBehaviour b) => b.iniciado && b.enabled && b.gameObject.activeInHierarchy;

        static void Envia(GameObject go, string metodo, Collider2D otro = null)
        {
            foreach (var b in go.componentes.OfType<MonoBehaviour>().ToList())
                if (Recibe(b)) Llama(b, metodo, otro);
        }

        static void EnviaATodos(string metodo)
        {
            foreach (var b in Vivos<MonoBehaviour>())
                if (Recibe(b)) Llama(b, metodo);
        }

        public static void Frame()
        {
            // Starts, also of what the Starts create.
            List<MonoBehaviour> nuevos;
            while ((nuevos = Vivos<MonoBehaviour>().Where(b => b.enabled && !b.iniciado).ToList()).Count > 0)
                foreach (var b in nuevos)
                {
                    b.iniciado = true;
                    Llama(b, "Start");
                }
            Time.deltaTime = Time.timeScale / 60f;

            EnviaATodos("FixedUpdate");
            Fisica();
            EnviaATodos("Update");

            var debidas = invocaciones.Where(i => i.hora <= Time.tiempo + 1e-6).OrderBy(i => i.hora).ToList();
            foreach (var i in debidas)
                if (invocaciones.Remove(i)) Llama(i.quien, i.metodo);

            foreach (var a in Vivos<Animator>()) if (a.enabled) a.Avanza();

            var camaras = Vivos<Camera>().Where(c => c.enabled).ToList();
            foreach (var sr in Vivos<SpriteRenderer>())
            {
                if (camaras.Any(c => c.Ve(sr.transform.position))) sr.visto = true;
                else if (sr.visto)
                {
                    sr.visto = false;
                    Envia(sr.gameObject, "OnBecameInvisible");
                }
            }

            foreach (var go in objetos.Where(o => o.destruir).ToList()) Quita(go);
            Time.tiempo += Time.deltaTime;
            Input.antes = new HashSet<KeyCode>(Input.ahora);
            if (EscenaPedida != null) Limpia();
        }

        /// <summary>Sends OnTriggerEnter2D for each pair of boxes that overlap now and did not at the step before,
        /// where one of the two objects has a Rigidbody2D.</summary>
        static void Fisica()
        {
            var cajas = Vivos<Collider2D>().Where(c => c.enabled).ToList();
            var cuerpos = cajas.Select(c => c.GetComponent<Rigidbody2D>() != null).ToList();
            var ahora = new HashSet<(Collider2D, Collider2D)>();
            var entradas = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cajas.Count; i++)
                for (int j = i + 1; j < cajas.Count; j++)
                {
                    Collider2D a = cajas[i], b = cajas[j];
                    if (a.gameObject == b.gameObject || !cuerpos[i] && !cuerpos[j] || !a.Solapa(b)) continue;
                    ahora.Add((a, b));
                    if (!contactos.Contains((a, b))) entradas.Add((a, b));
                }
            contactos = ahora;
            foreach (var (a, b) in entradas)
            {
                Envia(a.gameObject, "OnTriggerEnter2D", b);
                Envia(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        static void Quita(GameObject go)
        {
            objetos.Remove(go);
            go.removido = true;
            foreach (var c in go.componentes) c.removido = true;
            invocaciones.RemoveAll(i => i.quien.gameObject == go);
            contactos.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go);
        }
    }
}
