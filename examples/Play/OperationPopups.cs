// The host's part: the three operation popups of "5_HeartTransplant" that HS_PopupManager opens.
using UnityEngine;
using static Play.Layout;

namespace Play
{
	public static class OperationPopups
	{
		/// <summary>Level 2's heart-block popup (HB_*), inactive until HS_PopupManager opens it.</summary>
		public static GameObject HeartBlock (Transform canvas)
		{
			return Make ("HeartBlockPopup", canvas, active: false);
		}

		/// <summary>Level 3's valve popup (VALVE_*), inactive until opened.</summary>
		public static GameObject Valve (Transform canvas)
		{
			return Make ("ValvePopup", canvas, active: false);
		}

		/// <summary>Level 4's repair popups (HER_*): three parts, inactive until opened.</summary>
		public static GameObject[] Repair (Transform canvas)
		{
			return new [] { Make ("HeartRepair1", canvas, active: false), Make ("HeartRepair2", canvas, active: false), Make ("HeartRepair3", canvas, active: false) };
		}
	}
}
