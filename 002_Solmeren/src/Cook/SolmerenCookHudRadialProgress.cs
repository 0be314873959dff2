using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// A round progress sprite scaled by its fill, shown at the given alpha.
    /// </summary>
    public class SolmerenCookHudRadialProgress : MonoBehaviour
    {
        public SpriteRenderer srFill;

        public float Fill { get; private set; }

        public void Show(float fill, float alpha)
        {
            Fill = fill;
            srFill.transform.localScale = new Vector3(fill, fill, 1f);
            var c = srFill.color;
            c.a = alpha;
            srFill.color = c;
        }
    }
}
