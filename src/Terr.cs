/*
 * Sits on a terrain and tells which texture layer weighs most at a world point, so a wheel knows
 * the surface under it.
 */
using UnityEngine;

public class Terr : MonoBehaviour {
	
	public int GetMaterialIndex (Vector3 point) {
		TerrainData data = GetComponent<Terrain>().terrainData;
		Vector3 pos = transform.position;
		int x = (int)((point.x - pos.x) / data.size.x * data.alphamapWidth);
		int z = (int)((point.z - pos.z) / data.size.z * data.alphamapHeight);
		float[,,] map = data.GetAlphamaps(x, z, 1, 1);
		int ind = 0;
		for (int i = 1; i < data.alphamapLayers; i++) {
			if (map[0, 0, i] > map[0, 0, ind]) {
				ind = i;
			}
		}
		return ind;
	}
}
