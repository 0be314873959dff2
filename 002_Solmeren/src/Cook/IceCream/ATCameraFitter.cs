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

        /// <summary>
        /// Sizes the orthographic view so refWidth world units fit across the screen, kept between
        /// the two limits.
        /// </summary>
        public void Fit()
        {
            _camera.orthographicSize = Mathf.Clamp(refWidth / _camera.aspect / 2f, minOrthoSize, maxOrthoSize);
        }

        /// <summary>
        /// With ExecuteInEditMode, Awake also runs in the editor, not only in play mode.
        /// </summary>
        private void Awake()
        {
            _camera = GetComponent<Camera>();
            Fit();
        }
    }
}
