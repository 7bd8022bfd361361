// Stand-in for the Unity engine's Material: a shader and its named properties, kept as set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Vector2 m_MainTextureOffset;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, float> p in source.m_Floats) m_Floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, Color> p in source.m_Colors) m_Colors[p.Key] = p.Value;
			foreach (KeyValuePair<string, Texture> p in source.m_Textures) m_Textures[p.Key] = p.Value;
			m_MainTextureOffset = source.m_MainTextureOffset;
		}

		public Shader shader { get; set; }

		public Color color
		{
			get
			{
				Color value;
				return m_Colors.TryGetValue("_Color", out value) ? value : Color.white;
			}
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get
			{
				Texture value;
				return m_Textures.TryGetValue("_MainTex", out value) ? value : null;
			}
			set { SetTexture("_MainTex", value); }
		}

		/// <summary>
		/// Unity keeps this offset as part of the _MainTex texture property; here it is a separate
		/// field that the Material(Material) constructor copies and that HasProperty never sees.
		/// </summary>
		public Vector2 mainTextureOffset { get { return m_MainTextureOffset; } set { m_MainTextureOffset = value; } }

		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public float GetFloat(string propertyName)
		{
			float value;
			return m_Floats.TryGetValue(propertyName, out value) ? value : 0f;
		}

		public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
		public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }

		// No shader source is here, so a material has the properties that were set on it.
		public bool HasProperty(string propertyName)
		{
			return m_Floats.ContainsKey(propertyName) || m_Colors.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
		}
	}
}
