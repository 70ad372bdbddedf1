// Stand-in for the projection part of UnityEngine.Camera (Unity 4 API): a perspective view from the camera's transform (field of view 60, the screen's aspect).
using System;

namespace UnityEngine
{
	public partial class Camera
	{
		public float farClipPlane = 1000f;
		/// <summary>
		/// Unity exposes nearClipPlane and fieldOfView as settable; here they stay at Unity's
		/// defaults, 0.3 and 60.
		/// </summary>
		const float NearClip = 0.3f;
		const double FieldOfView = 60.0;
		bool customProjection;
		Matrix4x4 projection;

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (customProjection)
				{
					return projection;
				}
				float aspect = (float)Screen.width / Screen.height;
				float f = 1f / (float)Math.Tan(FieldOfView * Math.PI / 360.0);
				Matrix4x4 m = new Matrix4x4();
				m.m00 = f / aspect;
				m.m11 = f;
				m.m22 = -(farClipPlane + NearClip) / (farClipPlane - NearClip);
				m.m23 = -2f * farClipPlane * NearClip / (farClipPlane - NearClip);
				m.m32 = -1f;
				return m;
			}
			set
			{
				projection = value;
				customProjection = true;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			float tan = (float)Math.Tan(FieldOfView * Math.PI / 360.0);
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
			Vector3 direction = transform.rotation * local;
			return new Ray(transform.position + direction * NearClip, direction);
		}
	}
}
