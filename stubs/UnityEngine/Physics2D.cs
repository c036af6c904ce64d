// Engine stand-in (not the real engine): 2D trigger colliders. EngineHost tests the world rectangles every frame.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 offset;

		internal Vector3 center { get { return transform.position + offset; } }

		/// <summary>Whether the two rectangles overlap, this one centred at a and the other at b (their world centres,
		/// worked out once a frame).</summary>
		internal bool Overlaps (Vector3 a, BoxCollider2D other, Vector3 b)
		{
			return System.Math.Abs (a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs (a.y - b.y) * 2 < size.y + other.size.y;
		}
	}
}
