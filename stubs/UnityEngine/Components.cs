// Stand-in for the game engine (not the engine itself): the built-in components, materials and UI
// that the game's scripts use, with only the members that they call.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
	}

	// A sphere of a host-set radius.
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	// Keeps its object at the offset to connectedBody that it had when joined.
	public class FixedJoint : Component
	{
		Rigidbody body;
		internal Vector3 offset;

		public Rigidbody connectedBody
		{
			get => body;
			set
			{
				body = value;
				offset = transform.position - value.transform.position;
			}
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public Bounds bounds;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color;
	}

	public class Material
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();
		public Color color;

		public void SetFloat(int nameID, float value) => floats[nameID] = value;

		public void SetVector(int nameID, Vector4 value) => vectors[nameID] = value;

		public float GetFloat(string name) => floats.GetValueOrDefault(Shader.PropertyToID(name));

		public Vector4 GetVector(string name) => vectors.GetValueOrDefault(Shader.PropertyToID(name));
	}

	public static class Shader
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		public static int PropertyToID(string name) => ids.TryGetValue(name, out var id) ? id : ids[name] = ids.Count + 1;
	}

	public class Camera : Component
	{
		public float fov;
		public float aspect;
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color;
	}

	public class Text : Component
	{
		public string text;
	}
}
