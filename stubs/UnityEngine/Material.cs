// Stand-in for UnityEngine.Material (Unity 4 API): a shader and the property values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		Dictionary<string, object> properties = new Dictionary<string, object>();

		internal Material()
		{
			properties["_Color"] = Color.white;
			properties["_MainTex"] = Vector2.zero;
		}

		public Material(Shader shader) : this()
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Color color
		{
			get { return (Color)properties["_Color"]; }
			set { properties["_Color"] = value; }
		}

		/// <summary>
		/// Answers from the values stored on this material, where _Color and _MainTex are always
		/// present, not from the shader's properties as Unity does.
		/// </summary>
		public bool HasProperty(string propertyName)
		{
			return properties.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color color)
		{
			properties[propertyName] = color;
		}

		public void SetFloat(string propertyName, float value)
		{
			properties[propertyName] = value;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			object v;
			return properties.TryGetValue(propertyName, out v) && v is Vector2 ? (Vector2)v : Vector2.zero;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			properties[propertyName] = offset;
		}
	}
}
