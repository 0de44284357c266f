// Stand-in for the Unity engine, not the engine: the objects, components and transforms the
// scripts use, written from the scripts' calls.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool removido;

        public static implicit operator bool(Object o) => o is not null && !o.removido;

        /// <summary>
        /// Copies the GameObject (or the component's GameObject) into the scene at once; fields that
        /// point at the original or one of its components point at the copy's.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var mapa = new Dictionary<Object, Object>();
            new GameObject(original as GameObject ?? ((Component)(Object)original).gameObject, mapa);
            return (T)mapa[original];
        }

        /// <summary>
        /// Only a GameObject is marked, and it leaves the scene at the end of the frame. A
        /// component passed here is ignored, unlike Unity, which destroys it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.destruir = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Motor.Vivos<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        /// <summary>
        /// Any string is taken as a tag here; Unity throws when a tag is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal bool activo = true, destruir;
        internal List<Component> componentes = new List<Component>();

        public GameObject(string nombre)
        {
            name = nombre;
            transform = AddComponent<Transform>();
            Motor.objetos.Add(this);
        }

        internal GameObject(GameObject original, Dictionary<Object, Object> mapa)
        {
            name = original.name;
            tag = original.tag;
            activo = original.activo;
            mapa[original] = this;
            foreach (var c in original.componentes)
            {
                var copia = c.Clona();
                mapa[c] = copia;
                componentes.Add(copia);
            }
            foreach (var c in componentes)
            {
                foreach (var campo in Campos(c.GetType()))
                    if (campo.GetValue(c) is Object o && mapa.TryGetValue(o, out var nuevo)) campo.SetValue(c, nuevo);
                c.AlCopiar();
            }
            transform = (Transform)mapa[original.transform];
            Motor.objetos.Add(this);
        }

        static readonly Dictionary<System.Type, List<FieldInfo>> campos = new Dictionary<System.Type, List<FieldInfo>>();

        static List<FieldInfo> Campos(System.Type tipo)
        {
            if (campos.TryGetValue(tipo, out var lista)) return lista;
            lista = new List<FieldInfo>();
            for (var t = tipo; t != null; t = t.BaseType)
                lista.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => typeof(Object).IsAssignableFrom(f.FieldType)));
            return campos[tipo] = lista;
        }

        public GameObject gameObject => this;
        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool valor) => activo = valor;
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            componentes.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);

        /// <summary>
        /// A missing method is skipped in silence here; by default, Unity logs an error when no
        /// receiver has it.
        /// </summary>
        public void SendMessage(string metodo)
        {
            foreach (var b in gameObject.componentes.OfType<MonoBehaviour>().ToList()) Motor.Llama(b, metodo);
        }

        internal Component Clona() => (Component)MemberwiseClone();
        internal virtual void AlCopiar() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;

        public void Invoke(string metodo, float segundos) => Motor.invocaciones.Add(new Motor.Invocacion(this, metodo, Time.tiempo + segundos));
        public void CancelInvoke() => Motor.invocaciones.RemoveAll(i => i.quien == this);
        internal override void AlCopiar() => iniciado = false;
    }

    /// <summary>Position, z rotation and scale; a child keeps its offset from its parent's position.</summary>
    public class Transform : Component
    {
        Vector3 local;
        Transform padre;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => padre;
            set { var p = position; padre = value; position = p; }
        }

        public Vector3 position
        {
            // Only the parent's position is added here, unlike Unity, which also applies the
            // parent's rotation and scale.
            get => padre == null ? local : padre.position + local;
            set => local = padre == null ? value : value - padre.position;
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void Translate(Vector3 v) => position += rotation * v;
    }
}
