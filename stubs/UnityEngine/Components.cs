// Stand-in for the Unity engine's built-in components that the scripts read and write: Camera,
// Renderer/SpriteRenderer with a Material, ParticleSystem, box colliders (checked by Engine's plain
// trigger test), and the Sprite and AudioClip assets (blank placeholders with a name).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, Vector2> _textureOffsets = new Dictionary<string, Vector2>();

		public Color color { get; set; } = new Color(1, 1, 1, 1);

		/// <summary>Every placeholder material has a colour and a main texture.</summary>
		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex";
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			_textureOffsets[propertyName] = offset;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial { get; set; } = new Material();

		public Material material
		{
			get { return sharedMaterial; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public class ParticleSystem : Component
	{
		public float startSpeed { get; set; }
		public float emissionRate { get; set; }
		public float startLifetime { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);

		internal bool Overlaps(BoxCollider other)
		{
			Vector3 a = transform.position + center, b = other.transform.position + other.center;
			return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
				&& System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
				&& System.Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}
}
