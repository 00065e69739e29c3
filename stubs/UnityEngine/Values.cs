// Stand-in for the Unity engine: vectors, colours and what is drawn. Not a renderer: it keeps
// positions, sizes, colours and texts for the host to show.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
			xMin = x;
			yMin = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get; }

		public float yMin { get; }

		public float width { get; }

		public float height { get; }

		public float xMax
		{
			get { return xMin + width; }
		}

		public float yMax
		{
			get { return yMin + height; }
		}
	}

	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 center { get; }

		public Vector3 size { get; }
	}

	public class Material
	{
		public Color color { get; set; } = new Color(1, 1, 1);
	}

	public class Renderer : Component
	{
		public Material material { get; private set; } = new Material();

		public bool enabled { get; set; } = true;

		/// <summary>
		/// A copied renderer gets a Material of its own, as the engine gives each renderer one.
		/// </summary>
		internal override Component Clone()
		{
			Renderer copy = (Renderer)base.Clone();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	/// <summary>
	/// A sprite one unit wide and high, so its bounds are its scale.
	/// </summary>
	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = new Color(1, 1, 1);

		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.localScale); }
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class RectTransform : Component
	{
		public Rect rect { get; set; }
	}
}
