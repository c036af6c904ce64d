// The host's part: the heart surgery scene "5_HeartTransplant".
using UnityEngine;
using static Play.Layout;

namespace Play
{
	public static class HeartScene
	{
		public static void Build ()
		{
		}
	}
}
