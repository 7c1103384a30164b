// Stand-in for the Unity engine, not Unity itself: the scene objects and components that this
// project calls, behaving as Unity documents them. StandInHost runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bIsDestroyed;
		private string m_sName;

		/// <summary>A component's name is its GameObject's.</summary>
		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.name : m_sName; }
			set { if (this is Component) ((Component)this).gameObject.name = value; else m_sName = value; }
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object a_rObject)
		{
			StandInHost.m_rPendingDestroys.Add(a_rObject);
		}

		/// <summary>Clones the whole GameObject of a component or GameObject, its serialized fields pointed at the clones.</summary>
		public static Object Instantiate(Object a_rOriginal)
		{
			GameObject loSource = a_rOriginal is Component ? ((Component)a_rOriginal).gameObject : (GameObject)a_rOriginal;
			Dictionary<Object, Object> loMap = new Dictionary<Object, Object>();
			GameObject loClone = loSource.CloneHierarchy(loMap);
			foreach (KeyValuePair<Object, Object> loPair in loMap) {
				if (loPair.Key is Component && !(loPair.Key is Transform)) {
					CopySerializedFields(loPair.Key, loPair.Value, loMap);
				}
			}
			loClone.name = loSource.name + "(Clone)";
			StandInHost.m_rRoots.Add(loClone);
			StandInHost.AwakeHierarchy(loClone);
			return loMap[a_rOriginal];
		}

		private static void CopySerializedFields(Object a_rSource, Object a_rClone, Dictionary<Object, Object> a_rMap)
		{
			// The walk stops at Component, and Behaviour.enabled lives in a private field, so a
			// disabled behaviour comes back enabled in its clone; Unity keeps the clone disabled.
			for (Type loType = a_rSource.GetType(); loType != typeof(Component); loType = loType.BaseType) {
				foreach (FieldInfo loField in loType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					// A public field is copied even when marked System.NonSerialized, unlike
					// Unity, which leaves such a field at its default in the clone.
					if (!loField.IsPublic && !loField.IsDefined(typeof(SerializeField), false)) {
						continue;
					}
					object loValue = loField.GetValue(a_rSource);
					// Arrays and values that are not Objects, such as serializable class
					// instances, reach the clone as the same instances; Unity gives the clone its
					// own copies, with references into the cloned hierarchy remapped.
					if (loValue is IList && !(loValue is Array)) {
						IList loList = (IList)Activator.CreateInstance(loValue.GetType());
						foreach (object loItem in (IList)loValue) {
							loList.Add(Remap(loItem, a_rMap));
						}
						loValue = loList;
					}
					loField.SetValue(a_rClone, Remap(loValue, a_rMap));
				}
			}
		}

		private static object Remap(object a_rValue, Dictionary<Object, Object> a_rMap)
		{
			Object loClone;
			return a_rValue is Object && a_rMap.TryGetValue((Object)a_rValue, out loClone) ? loClone : a_rValue;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_rComponents = new List<Component>();
		private bool m_bActiveSelf = true;

		public GameObject(string a_sName) : this(a_sName, true)
		{
		}

		private GameObject(string a_sName, bool a_bIsRoot)
		{
			name = a_sName;
			transform = new Transform();
			Attach(transform);
			if (a_bIsRoot) {
				StandInHost.m_rRoots.Add(this);
			}
		}

		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return m_bActiveSelf; } }
		public bool activeInHierarchy { get { return m_bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool a_bValue)
		{
			// No OnEnable or OnDisable is sent when the state changes, unlike Unity; activation
			// only awakes behaviours that had not yet awoken.
			m_bActiveSelf = a_bValue;
			StandInHost.AwakeHierarchy(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the components it requires first; Awake follows on an active object, Reset in edit mode.</summary>
		public Component AddComponent(Type a_rType)
		{
			foreach (RequireComponent loRequire in a_rType.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(loRequire.m_rType) == null) {
					AddComponent(loRequire.m_rType);
				}
			}
			Component loComponent = (Component)Activator.CreateInstance(a_rType, true);
			Attach(loComponent);
			if (activeInHierarchy) {
				StandInHost.Awake(loComponent);
			}
			if (!Application.isPlaying && loComponent is MonoBehaviour) {
				StandInHost.Send(loComponent, "Reset", null);
			}
			return loComponent;
		}

		private void Attach(Component a_rComponent)
		{
			a_rComponent.gameObject = this;
			m_rComponents.Add(a_rComponent);
		}

		public Component GetComponent(Type a_rType)
		{
			return m_rComponents.Find(a_rType.IsInstanceOfType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>()
		{
			T[] loFound = GetComponentsInChildren<T>();
			return loFound.Length > 0 ? loFound[0] : default(T);
		}

		/// <summary>Depth first, this object first, active objects only.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> loFound = new List<T>();
			if (activeInHierarchy) {
				StandInHost.Collect(this, loFound);
			}
			return loFound.ToArray();
		}

		public void SendMessage(string a_sMethodName, object a_rValue)
		{
			bool loReceived = false;
			foreach (Component loComponent in m_rComponents.ToArray()) {
				loReceived |= StandInHost.Send(loComponent, a_sMethodName, a_rValue);
			}
			if (!loReceived) {
				Debug.LogError("SendMessage " + a_sMethodName + " has no receiver!", this);
			}
		}

		internal GameObject CloneHierarchy(Dictionary<Object, Object> a_rMap)
		{
			GameObject loClone = new GameObject(name, false);
			loClone.tag = tag;
			loClone.m_bActiveSelf = m_bActiveSelf;
			loClone.transform.localPosition = transform.localPosition;
			loClone.transform.localRotation = transform.localRotation;
			loClone.transform.localScale = transform.localScale;
			a_rMap[this] = loClone;
			a_rMap[transform] = loClone.transform;
			foreach (Component loComponent in m_rComponents) {
				if (loComponent != transform) {
					Component loCopy = (Component)Activator.CreateInstance(loComponent.GetType(), true);
					loClone.Attach(loCopy);
					a_rMap[loComponent] = loCopy;
				}
			}
			foreach (Transform loChild in transform.m_rChildren) {
				loChild.gameObject.CloneHierarchy(a_rMap).transform.SetParentLocal(loClone.transform);
			}
			return loClone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string a_sMethodName, object a_rValue) { gameObject.SendMessage(a_sMethodName, a_rValue); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bIsAwake;
		internal bool m_bHasStarted;

		/// <summary>Runs the routine to its first yield now, then on from the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator a_rRoutine)
		{
			StandInHost.Resume(this, a_rRoutine);
			return new Coroutine();
		}
	}

	public sealed class Coroutine
	{
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public class Transform : Component
	{
		internal readonly List<Transform> m_rChildren = new List<Transform>();
		private Transform m_rParent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return m_rParent; }
			set
			{
				// World scale is not kept, unlike Unity's parent setter, which also adjusts
				// localScale.
				Vector3 loPosition = position;
				Quaternion loRotation = rotation;
				SetParentLocal(value);
				position = loPosition;
				rotation = loRotation;
			}
		}

		public Vector3 position
		{
			get { return m_rParent == null ? localPosition : m_rParent.TransformPoint(localPosition); }
			set { localPosition = m_rParent == null ? value : m_rParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_rParent == null ? localRotation : m_rParent.rotation * localRotation; }
			set { localRotation = m_rParent == null ? value : Quaternion.Inverse(m_rParent.rotation) * value; }
		}

		internal void SetParentLocal(Transform a_rParent)
		{
			if (m_rParent == null) {
				StandInHost.m_rRoots.Remove(gameObject);
			} else {
				m_rParent.m_rChildren.Remove(this);
			}
			m_rParent = a_rParent;
			if (a_rParent == null) {
				StandInHost.m_rRoots.Add(gameObject);
			} else {
				a_rParent.m_rChildren.Add(this);
			}
		}

		internal Vector3 TransformPoint(Vector3 a_f3Point)
		{
			return position + rotation * Vector3.Scale(lossyScale, a_f3Point);
		}

		internal Vector3 InverseTransformPoint(Vector3 a_f3Point)
		{
			Vector3 loLocal = Quaternion.Inverse(rotation) * (a_f3Point - position);
			Vector3 loScale = lossyScale;
			return new Vector3(loLocal.x / loScale.x, loLocal.y / loScale.y, loLocal.z / loScale.z);
		}

		private Vector3 lossyScale { get { return m_rParent == null ? localScale : Vector3.Scale(m_rParent.lossyScale, localScale); } }
	}
}
