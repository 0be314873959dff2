using UnityEngine;

namespace Solmeren
{
    /// <summary>
    /// One item of a SolmerenHudScrollGroup; focused when it is the selected one or dragged.
    /// </summary>
    public class SolmerenHudScrollItemBase : MonoBehaviour
    {
        public string id;

        public bool Focused { get; set; }
        public RectTransform RectTransform => (RectTransform)transform;
        public Vector2 CurPos => RectTransform.localPosition;

        public virtual void InitItem(string selectedId)
        {
            Focused = id == selectedId;
        }

        public virtual void Dragged()
        {
            Focused = true;
        }
    }

    /// <summary>
    /// Holds the selection the scroll groups start from.
    /// </summary>
    public class SolmerenHudScrollSnap : MonoBehaviour
    {
        public string CurSelectedEquipmentId { get; set; }
    }
}
