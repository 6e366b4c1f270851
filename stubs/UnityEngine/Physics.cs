// Stand-in for the Unity engine: box colliders, the camera, rays and layers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Mathf.Abs(d.x) * 2 < size.x + other.size.x && Mathf.Abs(d.y) * 2 < size.y + other.size.y
                && Mathf.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    /// <summary>Looks along +z; orthographicSize is half the height it shows, in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                return Host.Components().OfType<Camera>()
                    .FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy);
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            var offset = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, 0);
            return new Ray { origin = transform.position + offset, direction = Vector3.forward };
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest active box ahead of the ray's origin that the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // ray.direction is ignored: every ray runs toward +z from its origin, whereas Unity
            // follows the given direction.
            var found = Host.Components().OfType<Collider>()
                .Where(c => c.gameObject.activeInHierarchy && c.transform.position.z + c.size.z / 2 >= ray.origin.z)
                .Where(c => Mathf.Abs(c.transform.position.x - ray.origin.x) * 2 <= c.size.x && Mathf.Abs(c.transform.position.y - ray.origin.y) * 2 <= c.size.y)
                .OrderBy(c => c.transform.position.z - c.size.z / 2).FirstOrDefault();
            hit = new RaycastHit { transform = found == null ? null : found.transform };
            return found != null;
        }
    }

    public static class LayerMask
    {
        private static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public static int NameToLayer(string layerName)
        {
            // An unknown name is added under a new index, whereas Unity returns -1 for it.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }
}
