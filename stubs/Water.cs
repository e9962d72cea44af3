/*
 * Stand-in for Unity's Standard Assets water: only the mode that waterqual picks.
 */
using UnityEngine;

namespace UnityStandardAssets.Water {
	public class Water : MonoBehaviour {
		public enum WaterMode { Simple, Reflective, Refractive }
		public WaterMode waterMode;
	}
}
