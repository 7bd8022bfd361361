// Stand-in for the Unity engine's Camera: its settings, kept as set, and the projection between
// the world and the screen, worked out from its transform (nothing is rendered).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The engine's default vertical field of view, in degrees.
		const float FieldOfView = 60f;

		Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		public float depth { get; set; }
		public float near { get; set; } = 0.3f;
		public float far { get; set; } = 1000f;

		// The viewport rectangle, in parts of the screen.
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

		// The viewport rectangle, in pixels.
		public Rect pixelRect
		{
			get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
			set { m_Rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}

		// Half the width and height of the view at one unit in front.
		void HalfExtents(out float halfWidth, out float halfHeight)
		{
			Rect r = pixelRect;
			halfHeight = (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
			halfWidth = halfHeight * (r.height > 0f ? r.width / r.height : 1f);
		}

		// Pixels from the screen's bottom left, z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfWidth, halfHeight;
			HalfExtents(out halfWidth, out halfHeight);
			float scale = local.z == 0f ? 1f : local.z;
			float vx = (local.x / (scale * halfWidth) + 1f) * 0.5f;
			float vy = (local.y / (scale * halfHeight) + 1f) * 0.5f;
			Rect r = pixelRect;
			return new Vector3(r.x + vx * r.width, r.y + vy * r.height, local.z);
		}

		// The point z units in front of the camera, seen at the given pixel.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float vx = r.width != 0f ? (position.x - r.x) / r.width : 0f;
			float vy = r.height != 0f ? (position.y - r.y) / r.height : 0f;
			float halfWidth, halfHeight;
			HalfExtents(out halfWidth, out halfHeight);
			float scale = position.z;
			Vector3 local = new Vector3((vx * 2f - 1f) * halfWidth * scale, (vy * 2f - 1f) * halfHeight * scale, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
