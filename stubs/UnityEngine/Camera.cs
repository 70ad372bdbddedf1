// Stand-in for UnityEngine.Camera (Unity 4 API): the main camera and its replacement shader state.
namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		public Shader ReplacementShader { get; private set; }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					foreach (Camera c in go.GetComponents<Camera>())
					{
						if (c.enabled)
						{
							return c;
						}
					}
				}
				return null;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		/// <summary>
		/// Only stores the shader, ignoring the tag; Unity renders with it.
		/// </summary>
		public void SetReplacementShader(Shader shader, string replacementTag)
		{
			ReplacementShader = shader;
		}

		public void ResetReplacementShader()
		{
			ReplacementShader = null;
		}
	}
}
