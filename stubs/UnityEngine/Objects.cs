// Stand-in for the Unity engine (no Unity runs here): the scene objects and their components, as
// the scripts use them. Messages go by name, as Unity sends them, through Engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Puts a copy of a GameObject, its tag and copies of its components into the running scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            foreach (Component c in source.components.Skip(1))
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(new[] { copy });
            return copy;
        }

        /// <summary>The components of that type on the active objects of the running scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Live<T>();
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            Engine.kept.Add(obj as GameObject ?? ((Component)obj).gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>Turning an object of the running scene on sends OnEnable to its enabled scripts at once.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && live && activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
                    Engine.Send(b, "OnEnable");
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>An active object of the loaded scene by name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.live && o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>Only for activity: an object is active in the hierarchy when its parents are.</summary>
        public Transform parent;
    }

    public class Behaviour : Component
    {
        bool on = true;

        /// <summary>Turning it on in an active object of the running scene sends OnEnable at once.</summary>
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (value && gameObject.live && gameObject.activeInHierarchy) Engine.Send(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<IEnumerator> routines = new List<IEnumerator>();

        /// <summary>Runs the named IEnumerator method up to its first yield now; the loop steps it on.</summary>
        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Engine.Method(this, methodName).Invoke(this, null);
            if (routine.MoveNext()) routines.Add(routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            copy.routines = new List<IEnumerator>();
            return copy;
        }
    }
}
