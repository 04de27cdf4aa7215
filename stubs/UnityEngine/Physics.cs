// Stand-in for the Unity engine (no Unity runs here): vectors, rotations, sphere colliders, the gaze
// raycast, the camera and the screen. The maths is handed to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
        public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return N.Quaternion.Identity; } }

        /// <summary>Degrees about z, then x, then y, as Unity turns.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point) { return N.Vector3.Transform(point, rotation); }
        public static implicit operator N.Quaternion(Quaternion q) { return new N.Quaternion(q.x, q.y, q.z, q.w); }
        public static implicit operator Quaternion(N.Quaternion q) { return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W }; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = N.Vector3.Normalize(direction);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    /// <summary>A sphere around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public static class Physics
    {
        /// <summary>The nearest collider of an active object along the ray; one that holds the origin is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider c in Engine.Live<Collider>())
            {
                N.Vector3 from = (N.Vector3)ray.origin - c.transform.position;
                float along = N.Vector3.Dot(from, ray.direction), outside = from.LengthSquared() - c.radius * c.radius;
                float reach = along * along - outside;
                if (outside <= 0 || reach < 0) continue;
                float distance = -along - MathF.Sqrt(reach);
                if (distance < 0 || distance > nearest) continue;
                nearest = distance;
                hit.point = ray.origin + (N.Vector3)ray.direction * distance;
                hit.transform = c.transform;
            }
            return hit.transform != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>From the camera's position through that screen point; the centre gives its forward.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float half = MathF.Tan(fieldOfView * MathF.PI / 360) / (pixelHeight / 2f);
            Vector3 local = new Vector3((position.x - pixelWidth / 2f) * half, (position.y - pixelHeight / 2f) * half, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }
}
