// What the Unity player does around the game's code: the scene's root objects, the lifecycle
// calls (Awake once, OnEnable, OnDisable, Update, by name as Unity does), frames, coroutines,
// and a tap as the event system's raycast gives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<KeyValuePair<IEnumerator, double>> routines = new List<KeyValuePair<IEnumerator, double>>();
        private static double clock;
        private static Thread mainThread;

        /// <summary>
        /// Runs one frame of the given length: Update on every active behaviour of the scene, then
        /// the coroutines whose wait is over, the tweens and the ad service's pending events.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            mainThread = Thread.CurrentThread;
            Time.deltaTime = seconds;
            clock += seconds;
            foreach (GameObject root in roots.ToArray())
            {
                UpdateTree(root);
            }
            foreach (KeyValuePair<IEnumerator, double> routine in routines.ToArray())
            {
                if (routine.Value <= clock)
                {
                    routines.Remove(routine);
                    StartCoroutine(routine.Key);
                }
            }
            DG.Tweening.Tweener.Step(seconds);
            GoogleMobileAds.Api.StandInAd.Step();
        }

        /// <summary>
        /// Invokes the button's onClick only when it is active in the hierarchy and its Image takes
        /// raycasts; returns whether it did.
        /// </summary>
        public static bool Tap(Button button)
        {
            Image image = button.GetComponent<Image>();
            // Only active state and raycastTarget are checked here; Unity's event system also
            // ignores a Button that is disabled or not interactable, and gives the click to the
            // topmost raycast target.
            if (!button.gameObject.activeInHierarchy || image == null || !image.raycastTarget)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        private static void UpdateTree(GameObject go)
        {
            // Unity calls Start once before a behaviour's first Update; this stub never calls
            // Start, nor LateUpdate.
            if (!go.active)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (behaviour.enabled)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                UpdateTree(child.gameObject);
            }
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            if (mainThread != null && mainThread != Thread.CurrentThread)
            {
                throw new InvalidOperationException("StartCoroutine can only be called from the main thread.");
            }
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                routines.Add(new KeyValuePair<IEnumerator, double>(routine, clock + (wait == null ? 0 : wait.seconds)));
            }
        }

        /// <summary>
        /// Applies a change of active state or parent, then calls OnEnable or OnDisable on each
        /// object whose activeInHierarchy it changed.
        /// </summary>
        internal static void Change(GameObject go, Action change)
        {
            List<GameObject> tree = Subtree(go);
            bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (!tree[i].inScene || now == before[i])
                {
                    continue;
                }
                foreach (MonoBehaviour behaviour in tree[i].components.OfType<MonoBehaviour>().ToArray())
                {
                    if (now)
                    {
                        Enable(behaviour);
                    }
                    else if (behaviour.awoken && behaviour.enabled)
                    {
                        Call(behaviour, "OnDisable");
                    }
                }
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable");
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = CopyTree(source);
            copy.name = source.name + "(Clone)";
            copy.transform.Attach(parent);
            foreach (GameObject go in Subtree(copy).Where(g => g.activeInHierarchy))
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    Enable(behaviour);
                }
            }
            return copy;
        }

        /// <summary>
        /// Field values are copied; listeners added at run time are not, as in Unity.
        /// </summary>
        private static GameObject CopyTree(GameObject source)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.active = source.active;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Skip(1))
            {
                Component fresh = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!typeof(UnityEvent).IsAssignableFrom(field.FieldType))
                        {
                            // References are copied as they stand, so a field pointing into the
                            // source hierarchy still points there and a list is shared; Unity's
                            // Instantiate copies only serialized fields and remaps such references
                            // to the clone.
                            field.SetValue(fresh, field.GetValue(component));
                        }
                    }
                }
                fresh.gameObject = copy;
                copy.components.Add(fresh);
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject).transform.Attach(copy.transform);
            }
            return copy;
        }

        private static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> tree = new List<GameObject> { go };
            for (int i = 0; i < tree.Count; i++)
            {
                tree.AddRange(tree[i].transform.children.Select(c => c.gameObject));
            }
            return tree;
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info != null)
            {
                // An exception thrown here propagates to whoever ran the frame or made the change,
                // where Unity logs it and goes on with the other behaviours.
                info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
