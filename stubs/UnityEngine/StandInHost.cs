// Stand-in for the Unity engine, not Unity itself: the host's part that the Unity player or editor
// would play. Examples and tests drive the game through it: the scene, the frames, the input, the
// contacts, the editor's selection, the levels loaded and the errors logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandInHost
	{
		internal static readonly List<GameObject> m_rRoots = new List<GameObject>();
		internal static readonly List<Object> m_rPendingDestroys = new List<Object>();
		internal static readonly HashSet<string> m_rHeldButtons = new HashSet<string>();
		private static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> m_rNextFrameRoutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		private static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> m_rEndOfFrameRoutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

		public static int touchCount;
		public static DeviceType deviceType = DeviceType.Desktop;
		/// <summary>The editor's selected object, drawn with OnDrawGizmosSelected each frame.</summary>
		public static GameObject selection;
		public static readonly List<string> levelsLoadedAdditive = new List<string>();
		public static readonly List<string> levelsLoadedAdditiveAsync = new List<string>();
		public static readonly List<string> loggedErrors = new List<string>();

		/// <summary>Starts from an empty scene, in play mode or in edit mode.</summary>
		public static void NewScene(bool a_bIsPlaying)
		{
			m_rRoots.Clear();
			m_rPendingDestroys.Clear();
			m_rHeldButtons.Clear();
			m_rNextFrameRoutines.Clear();
			m_rEndOfFrameRoutines.Clear();
			levelsLoadedAdditive.Clear();
			levelsLoadedAdditiveAsync.Clear();
			loggedErrors.Clear();
			touchCount = 0;
			deviceType = DeviceType.Desktop;
			selection = null;
			Application.isPlaying = a_bIsPlaying;
		}

		/// <summary>Restores a serialized field, as loading a scene does before Awake.</summary>
		public static void Restore(Object a_rTarget, string a_sField, object a_rValue)
		{
			for (Type loType = a_rTarget.GetType(); loType != null; loType = loType.BaseType) {
				FieldInfo loField = loType.GetField(a_sField, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (loField != null) {
					loField.SetValue(a_rTarget, a_rValue);
					return;
				}
			}
			throw new ArgumentException("No field " + a_sField + " in " + a_rTarget.GetType());
		}

		public static void SetButton(string a_sButtonName, bool a_bIsHeld)
		{
			if (a_bIsHeld) {
				m_rHeldButtons.Add(a_sButtonName);
			} else {
				m_rHeldButtons.Remove(a_sButtonName);
			}
		}

		/// <summary>Physics found the two colliders touching, one of them a trigger: each object hears of the other.</summary>
		public static void SendTriggerEnter(Collider a_rFirst, Collider a_rSecond)
		{
			// Sent whether or not either collider has a Rigidbody, unlike Unity, which reports a
			// trigger contact only when one side has a Rigidbody.
			SendToAll(a_rFirst.gameObject, "OnTriggerEnter", a_rSecond);
			SendToAll(a_rSecond.gameObject, "OnTriggerEnter", a_rFirst);
		}

		public static void SendCollisionEnter(Collider a_rFirst, Collider a_rSecond)
		{
			SendToAll(a_rFirst.gameObject, "OnCollisionEnter", new Collision { collider = a_rSecond });
			SendToAll(a_rSecond.gameObject, "OnCollisionEnter", new Collision { collider = a_rFirst });
		}

		/// <summary>Plays frames of Time.fixedDeltaTime each.</summary>
		public static void Step(int a_iFrames)
		{
			for (int loFrame = 0; loFrame < a_iFrames; loFrame++) {
				foreach (MonoBehaviour loBehaviour in Live()) {
					if (!loBehaviour.m_bHasStarted) {
						loBehaviour.m_bHasStarted = true;
						Send(loBehaviour, "Start", null);
					}
				}
				// Exactly one FixedUpdate runs per frame, since each frame lasts one fixed step;
				// Unity may run none or several in a frame.
				SendToLive("FixedUpdate");
				SendToLive("Update");
				ResumeAll(m_rNextFrameRoutines);
				foreach (Animation loAnimation in Find<Animation>()) {
					if (loAnimation.enabled) {
						loAnimation.Advance(Time.deltaTime);
					}
				}
				SendToLive("LateUpdate");
				if (selection != null) {
					SendToAll(selection, "OnDrawGizmosSelected", null);
				}
				ResumeAll(m_rEndOfFrameRoutines);
				DestroyPending();
			}
		}

		internal static void Awake(Component a_rComponent)
		{
			MonoBehaviour loBehaviour = a_rComponent as MonoBehaviour;
			if (loBehaviour != null && !loBehaviour.m_bIsAwake && Runs(loBehaviour)) {
				loBehaviour.m_bIsAwake = true;
				Send(loBehaviour, "Awake", null);
			}
		}

		/// <summary>Awakes what an activation made active for the first time.</summary>
		internal static void AwakeHierarchy(GameObject a_rObject)
		{
			if (a_rObject.activeInHierarchy) {
				foreach (Component loComponent in a_rObject.m_rComponents.ToArray()) {
					Awake(loComponent);
				}
				foreach (Transform loChild in a_rObject.transform.m_rChildren.ToArray()) {
					AwakeHierarchy(loChild.gameObject);
				}
			}
		}

		internal static void Resume(MonoBehaviour a_rOwner, IEnumerator a_rRoutine)
		{
			// Any yielded value other than WaitForEndOfFrame, WaitForSeconds included, resumes on
			// the next frame, unlike Unity, which waits out the time.
			if (a_rRoutine.MoveNext()) {
				(a_rRoutine.Current is WaitForEndOfFrame ? m_rEndOfFrameRoutines : m_rNextFrameRoutines).Add(new KeyValuePair<MonoBehaviour, IEnumerator>(a_rOwner, a_rRoutine));
			}
		}

		/// <summary>Calls the named method, private ones of base classes included; false when there is none.</summary>
		internal static bool Send(Component a_rComponent, string a_sMethodName, object a_rValue)
		{
			for (Type loType = a_rComponent.GetType(); loType != typeof(Component); loType = loType.BaseType) {
				MethodInfo loMethod = loType.GetMethod(a_sMethodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (loMethod != null) {
					loMethod.Invoke(a_rComponent, BindingFlags.DoNotWrapExceptions, null, loMethod.GetParameters().Length == 0 ? null : new object[] { a_rValue }, null);
					return true;
				}
			}
			return false;
		}

		/// <summary>The components of a type on active objects, depth first.</summary>
		internal static List<T> Find<T>()
		{
			List<T> loFound = new List<T>();
			foreach (GameObject loRoot in m_rRoots.ToArray()) {
				if (loRoot.activeSelf) {
					Collect(loRoot, loFound);
				}
			}
			return loFound;
		}

		internal static void Collect<T>(GameObject a_rObject, List<T> a_rFound)
		{
			foreach (Component loComponent in a_rObject.m_rComponents) {
				if (loComponent is T) {
					a_rFound.Add((T)(object)loComponent);
				}
			}
			foreach (Transform loChild in a_rObject.transform.m_rChildren) {
				if (loChild.gameObject.activeSelf) {
					Collect(loChild.gameObject, a_rFound);
				}
			}
		}

		/// <summary>In edit mode only [ExecuteInEditMode] behaviours get messages.</summary>
		private static bool Runs(MonoBehaviour a_rBehaviour)
		{
			return Application.isPlaying || a_rBehaviour.GetType().IsDefined(typeof(ExecuteInEditMode), false);
		}

		private static List<MonoBehaviour> Live()
		{
			return Find<MonoBehaviour>().FindAll(a_rBehaviour => a_rBehaviour.enabled && a_rBehaviour.m_bIsAwake && !a_rBehaviour.m_bIsDestroyed);
		}

		private static void SendToLive(string a_sMethodName)
		{
			foreach (MonoBehaviour loBehaviour in Live()) {
				Send(loBehaviour, a_sMethodName, null);
			}
		}

		private static void SendToAll(GameObject a_rObject, string a_sMethodName, object a_rValue)
		{
			foreach (Component loComponent in a_rObject.m_rComponents.ToArray()) {
				if (loComponent is MonoBehaviour && Runs((MonoBehaviour)loComponent)) {
					Send(loComponent, a_sMethodName, a_rValue);
				}
			}
		}

		private static void ResumeAll(List<KeyValuePair<MonoBehaviour, IEnumerator>> a_rRoutines)
		{
			KeyValuePair<MonoBehaviour, IEnumerator>[] loRoutines = a_rRoutines.ToArray();
			a_rRoutines.Clear();
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> loRoutine in loRoutines) {
				if (!loRoutine.Key.m_bIsDestroyed && loRoutine.Key.gameObject.activeInHierarchy) {
					Resume(loRoutine.Key, loRoutine.Value);
				}
			}
		}

		private static void DestroyPending()
		{
			Object[] loPending = m_rPendingDestroys.ToArray();
			m_rPendingDestroys.Clear();
			foreach (Object loObject in loPending) {
				GameObject loObjectToDestroy = loObject as GameObject;
				if (loObjectToDestroy != null) {
					DestroyHierarchy(loObjectToDestroy);
					Transform loParent = loObjectToDestroy.transform.parent;
					if (loParent == null) {
						m_rRoots.Remove(loObjectToDestroy);
					} else {
						loParent.m_rChildren.Remove(loObjectToDestroy.transform);
					}
				} else {
					DestroyComponent((Component)loObject);
					((Component)loObject).gameObject.m_rComponents.Remove((Component)loObject);
				}
			}
		}

		private static void DestroyHierarchy(GameObject a_rObject)
		{
			foreach (Transform loChild in a_rObject.transform.m_rChildren.ToArray()) {
				DestroyHierarchy(loChild.gameObject);
			}
			foreach (Component loComponent in a_rObject.m_rComponents) {
				DestroyComponent(loComponent);
			}
			a_rObject.m_bIsDestroyed = true;
		}

		/// <summary>OnDestroy reaches only behaviours that were awoken.</summary>
		private static void DestroyComponent(Component a_rComponent)
		{
			// OnDisable is not sent before OnDestroy, unlike Unity, which disables an enabled
			// behaviour first.
			if (!a_rComponent.m_bIsDestroyed && a_rComponent is MonoBehaviour && ((MonoBehaviour)a_rComponent).m_bIsAwake) {
				Send(a_rComponent, "OnDestroy", null);
			}
			a_rComponent.m_bIsDestroyed = true;
		}
	}
}
