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

		internal bool Overlaps (BoxCollider2D other)
		{
			Vector3 a = transform.position + offset, b = other.transform.position + other.offset;
			return System.Math.Abs (a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs (a.y - b.y) * 2 < size.y + other.size.y;
		}
	}
}
