// Stand-in for Unity's Camera: keeps its settings; Camera.main is the first active camera tagged "MainCamera" or marked isMain. Nothing renders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();

        /// <summary>
        /// Unity needs the MainCamera tag, but setting this flag also qualifies a camera here.
        /// </summary>
        public bool isMain;
        public float aspect { get; set; } = 1080f / 1920f;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; }

        public Camera() { all.Add(this); }

        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                foreach (Camera c in all)
                    if ((c.isMain || c.CompareTag("MainCamera")) && c.enabled && c.gameObject.activeInHierarchy) return c;
                return null;
            }
        }

        float HalfHeight(float depth) => orthographic ? orthographicSize : depth * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);

        /// <summary>
        /// Uses only the camera position, not its rotation, unlike Unity; the camera is treated as
        /// facing world +z.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            float h = HalfHeight(p.z);
            return new Vector3((p.x / (h * aspect) * 0.5f + 0.5f) * Screen.width, (p.y / h * 0.5f + 0.5f) * Screen.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            return transform.position + new Vector3((position.x / Screen.width - 0.5f) * 2f * h * aspect, (position.y / Screen.height - 0.5f) * 2f * h, position.z);
        }
    }
}
