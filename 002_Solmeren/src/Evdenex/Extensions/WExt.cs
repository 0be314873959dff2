/*
 * Extension methods over Unity components, GameObjects, colours, buttons and particles, plus a
 * null check that logs an error. Most wrap one engine call. The component lookups either add a
 * missing component, running onAdd only when a new one is made, or report through a bool whether
 * one was found.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Evdenex.UI;

namespace Evdenex
{
    public static class WExt
    {
        public static T NewGO<T>(this Transform parent, T prefab) where T : Component
        {
            return UnityEngine.Object.Instantiate(prefab, parent);
        }

        public static void Show(this GameObject go)
        {
            go.SetActive(true);
        }

        public static void Hide(this GameObject go)
        {
            go.SetActive(false);
        }

        public static Color SetAlpha(this Color c, float a)
        {
            // Color is a struct, so c is a copy; the caller's colour only changes if the returned
            // value is assigned back.
            c.a = a;
            return c;
        }

        public static T GetOrAddComponent<T>(this GameObject go, Action<T> onAdd = null) where T : Component
        {
            var c = go.GetComponent<T>();
            if (c != null)
                return c;
            c = go.AddComponent<T>();
            // onAdd runs only for a component created here, so setup is not repeated on one that
            // already existed.
            onAdd?.Invoke(c);
            return c;
        }

        public static T GetOrAddComponent<T>(this Component owner, Action<T> onAdd = null) where T : Component
        {
            return owner.gameObject.GetOrAddComponent(onAdd);
        }

        public static bool SafeGetComponent<T>(this Component owner, out T c) where T : Component
        {
            // Unity's == also treats a destroyed owner as null, so a destroyed owner gives false
            // instead of calling GetComponent on it.
            c = owner == null ? null : owner.GetComponent<T>();
            return c != null;
        }

        public static T As<T>(this Component owner) where T : Component
        {
            // The cast avoids a lookup when owner already is a T; otherwise the first T on owner's
            // GameObject is returned, or null.
            return owner as T ?? owner.GetComponent<T>();
        }

        /// <summary>
        /// Replaces the button's tap listeners with onTap.
        /// </summary>
        public static void OnTap(this Button btn, Action onTap)
        {
            btn.onClick.RemoveAllListeners();
            // Only listeners added from code are removed this way; ones set in the inspector stay
            // and still fire alongside onTap.
            btn.onClick.AddListener(() => onTap());
        }

        /// <summary>
        /// Sets the click action of the object's tappable, replacing the one before.
        /// </summary>
        public static void SetActionClick(this Component c, Action onClick)
        {
            // The argument the tappable passes is dropped; onClick takes none.
            c.GetComponent<WTappableUI>().OnClickAction = _ => onClick();
        }

        public static bool IsEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// Destroys every child.
        /// </summary>
        public static void Clear(this Transform t)
        {
            // Destroy takes effect at the end of the frame, so the children still count in
            // childCount until then.
            for (var i = t.childCount - 1; i >= 0; i--)
                UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
        }

        /// <summary>
        /// The rect's screen-space bounds as seen by cam.
        /// </summary>
        public static Rect GetWorldRect(this RectTransform rt, Camera cam)
        {
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            // Corner 0 is bottom-left and corner 2 top-right, so max - min gives the width and
            // height in screen pixels.
            Vector2 min = cam.WorldToScreenPoint(corners[0]), max = cam.WorldToScreenPoint(corners[2]);
            return new Rect(min, max - min);
        }

        public static void Destroy(this Component c)
        {
            UnityEngine.Object.Destroy(c.gameObject);
        }

        /// <summary>
        /// A copy under the same parent.
        /// </summary>
        public static T Clone<T>(this T c) where T : Component
        {
            return UnityEngine.Object.Instantiate(c, c.transform.parent);
        }

        public static void Replay(this ParticleSystem p, bool withChildren)
        {
            // Stopping first makes Play start the system over even when it is already playing.
            p.Stop(withChildren);
            p.Play(withChildren);
        }

        /// <summary>
        /// Height of the bounds of the SpriteRenderer on t, 0 without one.
        /// </summary>
        public static float GetSpriteHeight(this Transform t)
        {
            var sr = t.GetComponent<SpriteRenderer>();
            return sr != null ? sr.bounds.size.y : 0f;
        }

        public static void ForEach<T>(this T[] items, Action<T> act)
        {
            Array.ForEach(items, act);
        }
    }

    public static class WValidate
    {
        public static void IsNotNull(object obj)
        {
            // A destroyed Unity object is not C# null but equals null through Unity's operator, so
            // the second test catches it.
            if (obj == null || obj is UnityEngine.Object o && o == null)
                Debug.LogError("WValidate: value is null");
        }
    }
}
