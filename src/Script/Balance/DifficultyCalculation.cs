/*
 * Plain data holders for balance: per-path lengths and range-zone bounds, weapon damage rates, and
 * a scene's list of paths.
 */
using UnityEngine;

namespace Balance
{
	[System.Serializable]
	public class PathData
	{
		public float length;
		public float totalLength;
		public float rangeZoneStart;
		public float rangeZoneEnd;
	};
	
	
	
	public class WeaponData
	{
		public int dps = 0;
		public float dpsTime = 0.0f;
	}
	
	[System.Serializable]
	public class ScenePathData
	{
		public PathData [] pathData;
	}
}
