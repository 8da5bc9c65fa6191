// Stand-in for the Unity engine (not Unity's code): Object, with cloning, destruction at the end of
// the frame, and the searches of the live world.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>A destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = (object)a == null || a.destroyed;
            bool bGone = (object)b == null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object exists) => exists != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>
        /// Clones the whole GameObject hierarchy of original: each component is made new and its
        /// public fields copied, references inside the hierarchy pointing at the clones.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = Root(original);
            var clones = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, clones);
            copy.name = source.name + "(Clone)";
            copy.transform.SetPositionAndRotation(source.transform.position, source.transform.rotation);
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyPublicFields(pair.Key, pair.Value, clones);
                }
            }
            return (T)clones[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            Root(clone).transform.SetPositionAndRotation(position, rotation);
            return clone;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T clone = Instantiate(original);
            // The clone keeps the original's world position once parented, whereas Unity's
            // Instantiate with a parent by default treats that position as local to the new
            // parent.
            Root(clone).transform.parent = parent;
            return clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj != null)
            {
                Engine.doomed.Add(obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Components of live, active objects in the loaded scenes, enabled or not.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(go => go.components).OfType<T>().ToArray();
        }

        static GameObject Root(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

        static GameObject Clone(GameObject source, Dictionary<Object, Object> clones)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            clones[source] = copy;
            clones[source.transform] = copy.transform;
            foreach (Component part in source.components.Where(part => !(part is Transform)))
            {
                clones[part] = copy.Add((Component)Activator.CreateInstance(part.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = Clone(child.gameObject, clones).transform;
                childCopy.Attach(copy.transform);
                childCopy.localPosition = child.localPosition;
                childCopy.localRotation = child.localRotation;
            }
            return copy;
        }

        static void CopyPublicFields(Object from, Object to, Dictionary<Object, Object> clones)
        {
            // Copies every public field and only those, and gives the clone the same list or array
            // instance; Unity copies serialized fields, including private ones marked
            // SerializeField, and gives the clone its own copies of serialized lists and arrays.
            foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(from);
                if (value is Object reference && clones.TryGetValue(reference, out Object clone))
                {
                    value = clone;
                }
                field.SetValue(to, value);
            }
        }
    }
}
