/*
 * Stand-in for the Unity engine's rendering, sound and terrain parts: they only hold values.
 * Material, Renderer, MeshRenderer, MeshFilter, Mesh, ParticleSystem, AudioSource, AudioClip,
 * Light, LensFlare, Camera, Terrain and TerrainData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering {
	public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material(string name) { this.name = name; }
		public Material(Material source) {
			name = source.name;
			color = source.color;
			floats = new Dictionary<string, float>(source.floats);
		}
		public void SetFloat(string n, float value) { floats[n] = value; }
		public float GetFloat(string n) { float v; return floats.TryGetValue(n, out v) ? v : 0; }
		public override string ToString() { return name + " " + color + string.Concat(floats.Select(f => " " + f.Key + " " + f.Value)); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		public bool useLightProbes = true;
		bool instanced;
		// the first read of material or materials gives this renderer its own copies
		void Instance() {
			if (instanced) return;
			sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
			instanced = true;
		}
		public Material material {
			get { Instance(); return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new Material[] { value }; instanced = true; }
		}
		public Material[] materials { get { Instance(); return (Material[])sharedMaterials.Clone(); } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Mesh : Object {
		public Vector3[] vertices, normals;
		public Vector2[] uv;
		public int[] triangles;
		public void RecalculateNormals() {
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				Vector3 a = vertices[triangles[i]], n = Vector3.Cross(vertices[triangles[i + 1]] - a, vertices[triangles[i + 2]] - a);
				for (int k = 0; k < 3; k++) normals[triangles[i + k]] += n;
			}
			for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
		}
	}

	public class ParticleSystem : Component {
		public float emissionRate, startSize = 1, startSpeed = 5;
		public Color startColor = Color.white;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public float volume = 1, pitch = 1;
		public AudioClip oneShot;
		/// <summary>
		/// This only records the clip: nothing plays and volumeScale is ignored, whereas Unity
		/// plays the clip once at the source's volume times volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShot = clip; }
	}

	public class Light : Component {
		public float intensity = 1;
	}

	public class LensFlare : Component {
		public float brightness = 1;
	}

	public class Camera : Component {
		public float fieldOfView = 60;
	}

	public class Terrain : Component {
		public TerrainData terrainData;
	}

	public class TerrainData : Object {
		public Vector3 size;
		float[,,] maps = new float[0, 0, 0];
		public int alphamapWidth { get { return maps.GetLength(1); } }
		public int alphamapHeight { get { return maps.GetLength(0); } }
		public int alphamapLayers { get { return maps.GetLength(2); } }
		// weights as [y, x, layer]
		public float[,,] GetAlphamaps(int x, int y, int width, int height) {
			float[,,] m = new float[height, width, alphamapLayers];
			for (int j = 0; j < height; j++) for (int i = 0; i < width; i++) for (int l = 0; l < alphamapLayers; l++) m[j, i, l] = maps[y + j, x + i, l];
			return m;
		}
		public void SetAlphamaps(int x, int y, float[,,] m) {
			// A block that runs past the map's edge replaces the map with one sized to that
			// block's far corner and layer count, dropping all earlier weights; in Unity the map's
			// size is fixed by alphamapResolution.
			if (maps.GetLength(0) < y + m.GetLength(0) || maps.GetLength(1) < x + m.GetLength(1)) maps = new float[y + m.GetLength(0), x + m.GetLength(1), m.GetLength(2)];
			for (int j = 0; j < m.GetLength(0); j++) for (int i = 0; i < m.GetLength(1); i++) for (int l = 0; l < m.GetLength(2); l++) maps[y + j, x + i, l] = m[j, i, l];
		}
	}
}
