// Stand-in for the Unity engine, not Unity's own code: the built-in components and assets that the
// game's scripts use. Nothing is drawn or simulated: bodies keep their values, contacts come from
// the host, sounds and animations only report and time themselves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using StbImageSharp;

namespace UnityEngine
{
	/// <summary>
	/// Orthographic: one world unit a screen pixel, centred on the camera's position.
	/// </summary>
	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			return new Vector3(at.x + position.x - Screen.width / 2f, at.y + position.y - Screen.height / 2f, position.z);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float mass = 1f;

		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
				velocity += force / mass;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public PhysicMaterial material;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
	}

	public class SphereCollider : Collider { }

	public class PhysicMaterial : Object
	{
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { materials = new Material[] { value }; }
		}
	}

	public class Material : Object
	{
		public readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(string name) { this.name = name; }

		public Texture2D mainTexture
		{
			get { object texture; return properties.TryGetValue("_MainTex", out texture) ? (Texture2D)texture : null; }
			set { properties["_MainTex"] = value; }
		}

		public void SetColor(string property, Color color) { properties[property] = color; }

		public void SetTexture(string property, Texture2D texture) { properties[property] = texture; }
	}

	public enum TextureFormat { ARGB32 }

	public enum FilterMode { Point }

	public enum TextureWrapMode { Clamp }

	public class Texture2D : Object
	{
		public int width;
		public int height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>
		/// Decodes a PNG or JPEG (or BMP) image and takes its size; false when it can't.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			try
			{
				ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
				width = image.Width;
				height = image.Height;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void Apply() { }

		public override string ToString() { return name + " " + width + "x" + height; }
	}

	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes) { this.bytes = bytes; }

		public byte[] bytes { get; private set; }
	}

	/// <summary>
	/// Plays a clip of a set length; isPlaying until it has run that long in game time.
	/// </summary>
	public class Animation : Behaviour
	{
		public float length = 1f;
		double endTime = -1;

		public void Play()
		{
			endTime = Time.scaledTime + length;
			Debug.Log("Animation: " + name + " plays");
		}

		public bool isPlaying { get { return Time.scaledTime < endTime; } }
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Debug.Log("Sound: " + name); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	/// <summary>
	/// Reads a file:// or http://localhost address at once.
	/// </summary>
	public class WWW : YieldInstruction
	{
		public WWW(string url)
		{
			Uri uri = new Uri(url);
			try
			{
				if (uri.IsFile)
					bytes = File.ReadAllBytes(uri.LocalPath);
				else if (uri.IsLoopback)
					using (HttpClient client = new HttpClient())
						bytes = client.GetByteArrayAsync(uri).Result;
				else
					Debug.Log("WWW: no network here for " + url);
			}
			catch (Exception e)
			{
				Debug.Log("WWW: " + url + ": " + e.Message);
			}
		}

		readonly byte[] bytes;

		public Texture2D texture
		{
			get
			{
				Texture2D loaded = new Texture2D(2, 2);
				loaded.name = "www";
				if (bytes != null)
					loaded.LoadImage(bytes);
				return loaded;
			}
		}
	}
}
