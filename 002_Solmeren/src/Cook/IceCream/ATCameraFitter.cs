namespace Solmeren.Cook.IceCream
{
    using UnityEngine;

    /// <summary>
    /// RequireComponent makes Unity add a Camera alongside this component, so one is always present
    /// on the object.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    [ExecuteInEditMode]
    public class ATCameraFitter : MonoBehaviour
    {
        /// <summary>
        /// The three values are set in the Inspector.
        /// </summary>
        public float refWidth;
        public float maxOrthoSize;
        public float minOrthoSize;

        private Camera _camera;

        public void Fit()
        {

        }

        /// <summary>
        /// With ExecuteInEditMode, Awake also runs in the editor, not only in play mode.
        /// </summary>
        private void Awake()
        {

        }
    }
}
