// Stand-in for Chartboost (ad network plug-in): CBBinding.init only logs; no ads are shown.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init() { Debug.Log("Chartboost: init"); }
	}
}
