// The host's part: level 1 ("Angina_CharN") and the surgery preparation of levels 2-5 ("SurgeryPreperation_N").
using UnityEngine;
using static Play.Layout;

namespace Play
{
	public static class PreparationScenes
	{
		public static void Build (int character, bool angina)
		{
		}
	}
}
