// A stand-in for the Unity engine: the components, assets and values that the game's scripts use.
// Nothing is drawn or heard: each keeps what it is given, for the host to show.
using System;

namespace UnityEngine {

	public class SerializeField : Attribute {
	}

	public class RequireComponent : Attribute {

		public RequireComponent(Type type) {
		}
	}

	public class Renderer : Behaviour {

		public Material sharedMaterial;
		bool ownMaterial;

		/// <summary>The first read gives this renderer its own copy of the shared material.</summary>
		public Material material {
			get {
				if (!ownMaterial && sharedMaterial is not null) {
					sharedMaterial = new Material(sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				ownMaterial = false;
			}
		}
	}

	public class LineRenderer : Renderer {

		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public Color startColor, endColor;

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}

		public void SetWidth(float start, float end) {
			startWidth = start;
			endWidth = end;
		}

		public void SetColors(Color start, Color end) {
			startColor = start;
			endColor = end;
		}
	}

	public class ParticleEmitter : Behaviour {

		public float maxEmission, maxEnergy;

		// No particles are simulated, so there are none to clear.
		public void ClearParticles() {
		}
	}

	public class ParticleRenderer : Renderer {
	}

	public class Camera : Behaviour {
	}

	/// <summary>There is no sound device: a track only records that it plays.</summary>
	public class AudioSource : Behaviour {

		public AudioClip clip;
		public float volume = 1.0f;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = clip != null;
		}
	}

	public class AudioClip : Object {
	}

	public class Material : Object {

		public Color color = Color.white;

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			color = source.color;
		}
	}

	/// <summary>Components run from 0 to 1 and are not clamped.</summary>
	public struct Color {

		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1.0f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color(0, 0, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color cyan => new Color(0, 1, 1);
		public static Color white => new Color(1, 1, 1);

		public static Color operator *(Color c, float f) => new Color(c.r * f, c.g * f, c.b * f, c.a * f);
		public static Color operator /(Color c, float f) => new Color(c.r / f, c.g / f, c.b / f, c.a / f);

		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static float Distance(Vector3 a, Vector3 b) {
			var d = a - b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0.0f, 1.0f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion {

		public static Quaternion identity => new Quaternion();
	}
}
