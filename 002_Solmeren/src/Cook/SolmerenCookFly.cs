using System;
using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// Flies a copy of a sprite to a point and removes it there.
    /// </summary>
    public static class SolmerenCookFly
    {
        public static void Fly(SpriteRenderer sr, Vector3 to, float duration, Action onDone = null)
        {
            var copy = UnityEngine.Object.Instantiate(sr);
            var from = sr.transform.position;
            copy.transform.position = from;
            LeanTween.value(copy.gameObject, t => copy.transform.position = Vector3.Lerp(from, to, t), 0f, 1f, duration).setOnComplete(() => {
                UnityEngine.Object.Destroy(copy.gameObject);
                onDone?.Invoke();
            });
        }
    }
}
