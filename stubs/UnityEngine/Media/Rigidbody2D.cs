// Stand-in for UnityEngine.Rigidbody2D (velocity moves the object each frame; no forces or collisions).
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        void Update()
        {
            if (velocity != Vector2.zero) transform.position += (Vector3)(velocity * Time.deltaTime);
        }
    }
}
