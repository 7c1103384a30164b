// Stand-in for the Unity engine, not Unity itself: the engine services and built-in components
// that this project calls. Physics is not simulated: StandInHost sends the contacts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string a_sMenuName) { }
	}

	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_rType;
		public RequireComponent(Type a_rType) { m_rType = a_rType; }
	}

	public static class Time
	{
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>Each frame lasts one fixed step.</summary>
		public static float deltaTime { get { return fixedDeltaTime; } }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return StandInHost.deviceType; } }
	}

	public static class Input
	{
		public static int touchCount { get { return StandInHost.touchCount; } }
		/// <summary>
		/// A button name that is not set up reads as released here, unlike Unity, which throws an
		/// ArgumentException for a button missing from the input settings.
		/// </summary>
		public static bool GetButton(string a_sButtonName) { return StandInHost.m_rHeldButtons.Contains(a_sButtonName); }
	}

	public static class Debug
	{
		public static void LogError(object a_rMessage) { StandInHost.loggedErrors.Add(a_rMessage.ToString()); }
		/// <summary>
		/// The context object is dropped and the message is only recorded in
		/// StandInHost.loggedErrors, unlike Unity, whose console links the message to the context.
		/// </summary>
		public static void LogError(object a_rMessage, Object a_rContext) { LogError(a_rMessage); }
	}

	public sealed class AsyncOperation
	{
	}

	public static class Application
	{
		public static bool isPlaying { get; internal set; }

		/// <summary>The stand-in never has a Unity Pro licence.</summary>
		public static bool HasProLicense() { return false; }

		/// <summary>
		/// Only records the name, unlike Unity, which loads the level's objects into the current
		/// scene.
		/// </summary>
		public static void LoadLevelAdditive(string a_sName) { StandInHost.levelsLoadedAdditive.Add(a_sName); }

		public static AsyncOperation LoadLevelAdditiveAsync(string a_sName)
		{
			StandInHost.levelsLoadedAdditiveAsync.Add(a_sName);
			return new AsyncOperation();
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 16f / 9f;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return StandInHost.Find<Camera>().Find(a_rCamera => a_rCamera.enabled && a_rCamera.tag == "MainCamera"); }
		}

		/// <summary>Orthographic: (0, 0) at the bottom left of the view, (1, 1) at the top right.</summary>
		public Vector3 WorldToViewportPoint(Vector3 a_f3Position)
		{
			// Always computes an orthographic view, whatever the camera's projection, unlike
			// Unity, whose result follows the projection.
			Vector3 loLocal = Quaternion.Inverse(transform.rotation) * (a_f3Position - transform.position);
			return new Vector3(loLocal.x / (2 * orthographicSize * aspect) + 0.5f, loLocal.y / (2 * orthographicSize) + 0.5f, loLocal.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool isTrigger;

		/// <summary>The rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform loTransform = transform; loTransform != null; loTransform = loTransform.parent) {
					Rigidbody loRigidbody = loTransform.GetComponent<Rigidbody>();
					if (loRigidbody != null) {
						return loRigidbody;
					}
				}
				return null;
			}
		}
	}

	public class MeshCollider : Collider
	{
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	/// <summary>A linear curve between two keys, held before the first and after the last.</summary>
	public class AnimationCurve
	{
		private float m_fTimeStart, m_fValueStart, m_fTimeEnd, m_fValueEnd;

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve { m_fTimeStart = timeStart, m_fValueStart = valueStart, m_fTimeEnd = timeEnd, m_fValueEnd = valueEnd };
		}

		internal float EndTime { get { return m_fTimeEnd; } }

		public float Evaluate(float time)
		{
			return Mathf.Lerp(m_fValueStart, m_fValueEnd, (time - m_fTimeStart) / (m_fTimeEnd - m_fTimeStart));
		}
	}

	public class AnimationClip : Object
	{
		private readonly Dictionary<string, AnimationCurve> m_rCurves = new Dictionary<string, AnimationCurve>();

		public float length { get; set; }

		/// <summary>Only curves on the clip's own object's "localPosition.x", ".y" or ".z" are applied.</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			m_rCurves[propertyName] = curve;
			length = Mathf.Max(length, curve.EndTime);
		}

		internal void SampleAnimation(GameObject a_rObject, float a_fTime)
		{
			Vector3 loPosition = a_rObject.transform.localPosition;
			foreach (KeyValuePair<string, AnimationCurve> loCurve in m_rCurves) {
				float loValue = loCurve.Value.Evaluate(a_fTime);
				switch (loCurve.Key) {
				case "localPosition.x": loPosition.x = loValue; break;
				case "localPosition.y": loPosition.y = loValue; break;
				case "localPosition.z": loPosition.z = loValue; break;
				}
			}
			a_rObject.transform.localPosition = loPosition;
		}
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		/// <summary>True while the state plays.</summary>
		public bool enabled { get; set; }
		public float speed { get; set; } = 1;
		public float weight { get; set; }
		public float time { get; set; }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	/// <summary>Legacy animation: the states play once, each frame after Update.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		private readonly List<AnimationState> m_rStates = new List<AnimationState>();

		public AnimationClip clip { get; set; }

		public bool isPlaying { get { return m_rStates.Exists(a_rState => a_rState.enabled); } }

		public AnimationState this[string a_sName] { get { return m_rStates.Find(a_rState => a_rState.name == a_sName); } }

		public void AddClip(AnimationClip a_rClip, string a_sNewName)
		{
			m_rStates.Add(new AnimationState { clip = a_rClip, name = a_sNewName });
		}

		public bool Play() { return Play(clip.name); }

		/// <summary>Stops the other states; a state not yet playing starts from its beginning.</summary>
		public bool Play(string a_sName)
		{
			AnimationState loState = this[a_sName];
			if (loState == null) {
				return false;
			}
			foreach (AnimationState loOther in m_rStates) {
				loOther.enabled &= loOther == loState;
			}
			if (!loState.enabled) {
				loState.time = 0;
			}
			loState.enabled = true;
			return true;
		}

		/// <summary>Poses the object from the enabled states at their current times.</summary>
		public void Sample()
		{
			foreach (AnimationState loState in m_rStates) {
				if (loState.enabled) {
					loState.clip.SampleAnimation(gameObject, loState.time);
				}
			}
		}

		public IEnumerator GetEnumerator() { return m_rStates.GetEnumerator(); }

		internal void Advance(float a_fDeltaTime)
		{
			foreach (AnimationState loState in m_rStates) {
				if (loState.enabled) {
					loState.time = Mathf.Min(loState.time + a_fDeltaTime * loState.speed, loState.length);
					loState.clip.SampleAnimation(gameObject, loState.time);
					if (loState.time >= loState.length) {
						loState.enabled = false;
						loState.time = 0;
					}
				}
			}
		}
	}
}
