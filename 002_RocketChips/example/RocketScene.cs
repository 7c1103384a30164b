// Does Unity's part for a rocket run: builds the scene in code as a scene file would hold it,
// plays frames with the Push button held or released, and sends the trigger contacts that Unity's
// physics would send when the rocket's body comes near a trigger.
using System.Collections.Generic;
using RocketChips;
using UnityEngine;

/// <summary>
/// Build must come first: Play reads body and triggers, which only Build fills.
/// </summary>
public class RocketScene
{
	/// <summary>
	/// How near the rocket's body must come to a trigger to enter it
	/// </summary>
	public const float contactRadius = 0.5f;

	public Camera mainCamera;
	public Rocket rocket;
	public RocketDoor door;
	public LaunchCrosserRetractation launchCrosser;
	public Collider body;
	public FuelItem fuelItem;
	public BoostItem boostItem;
	public ViewpointTarget viewpointTarget;
	public SceneManagers sceneManagers;
	public Collider obstacle;
	/// <summary>
	/// Play tests these against body in the order Build adds them: fuel pickup, boost pickup, zone
	/// trigger, wall.
	/// </summary>
	public readonly List<Collider> triggers = new List<Collider>();
	/// <summary>
	/// Triggers already reported. Each one is entered at most once per scene, even if the body
	/// leaves and comes back, and no exit is ever sent.
	/// </summary>
	private readonly HashSet<Collider> m_rEnteredTriggers = new HashSet<Collider>();

	/// <summary>
	/// Builds the scene under an inactive root, then activates it.
	/// </summary>
	public static RocketScene Build()
	{
		// Drops whatever an earlier build left in the host and turns on play mode, so behaviours
		// without ExecuteInEditMode get Awake and frame calls.
		StandInHost.NewScene(true);
		RocketScene loScene = new RocketScene();
		GameObject loRoot = new GameObject("Scene");
		// While the root is inactive, AddComponent skips Awake, so every field set below is in
		// place before any behaviour awakes; SetActive(true) at the end awakes the whole tree.
		loRoot.SetActive(false);
		GameObject loPrefabs = new GameObject("Prefabs");
		// This root is never activated, so the components under it never awake or get frame calls;
		// they only serve as the values of the managers' interpolatedTargetPrefab fields.
		loPrefabs.SetActive(false);

		loScene.mainCamera = Add<Camera>("Main Camera", loRoot.transform, new Vector3(0, 0, -10));
		loScene.mainCamera.gameObject.tag = "MainCamera";
		// The camera's local y goes from 0 to 3 over 2 seconds while x and z stay as they are,
		// because the clip has only a y curve.
		AddAnimation(loScene.mainCamera.gameObject, Clip("CameraTakeOff", 0, 3, 2));

		Animation loTakeOff = Add<Animation>("RocketPad", loRoot.transform, Vector3.zero);
		AddAnimation(loTakeOff.gameObject, Clip("TakeOff", 0, 3, 2));
		// The rocket is a child of the pad that TakeOff lifts, so its body collider and lights
		// rise with it.
		Rocket loRocket = loScene.rocket = Add<Rocket>("Rocket", loTakeOff.transform, Vector3.zero);
		loRocket.fuelTankLevel = 40;
		loRocket.fuelConsumption = 2;
		loRocket.takeOffAnimation = loTakeOff;
		loRocket.takeOffCameraAnimation = loScene.mainCamera;
		AddAnimation(loRocket.gameObject, new AnimationClip { name = "Explode", length = 1 });
		loScene.door = Add<RocketDoor>("Door", loRocket.transform, new Vector3(0.3f, 0, 0));
		loScene.body = Add<Collider>("Body", loRocket.transform, Vector3.zero);
		loScene.body.isTrigger = true;
		// Play, not physics, decides contact here; the kinematic Rigidbody is what Unity asks of
		// one side before it reports a trigger contact.
		loScene.body.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		for (int loIndex = 0; loIndex < 5; loIndex++) {
			loRocket.fuelGauges.Add(Add<RocketLight>("FuelGauge" + loIndex, loRocket.transform, new Vector3(-0.2f, 0.1f * loIndex, 0)));
		}
		loRocket.fuelReserveGauge = Add<RocketLight>("FuelReserveGauge", loRocket.transform, new Vector3(-0.2f, -0.1f, 0));
		loRocket.rocketLights.Add(Add<RocketLight>("CabinLight", loRocket.transform, new Vector3(0, 0.3f, 0)));
		Add<ParticleEmitter>("DeathSmoke", loRocket.transform, Vector3.zero).gameObject.tag = "DeathSmokeEmitter";
		loRocket.launchCrosser = loScene.launchCrosser = Add<LaunchCrosserRetractation>("LaunchCrosser", loRoot.transform, new Vector3(0.5f, 0, 0));

		loScene.fuelItem = AddItem<FuelItem>(loScene, "FuelPickup", loRoot.transform, new Vector3(2, 6.2f, 0));
		loScene.fuelItem.fuelAmount = 30;
		loScene.boostItem = AddItem<BoostItem>(loScene, "BoostPickup", loRoot.transform, new Vector3(3.5f, 6.9f, 0));

		loScene.viewpointTarget = Add<ViewpointTarget>("ViewpointZone", loRoot.transform, new Vector3(7, 7.2f, 0));
		loScene.viewpointTarget.sizeScale = 2;
		loScene.viewpointTarget.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		// The trigger is on a child while the Rigidbody is on ViewpointZone, so the trigger's
		// attachedRigidbody is the parent's.
		Collider loZoneTrigger = Add<Collider>("ZoneTrigger", loScene.viewpointTarget.transform, Vector3.zero);
		loZoneTrigger.isTrigger = true;
		loZoneTrigger.gameObject.AddComponent<CallOnTriggerEnterOnAttachedRigidbody>();
		loScene.triggers.Add(loZoneTrigger);

		loScene.sceneManagers = Add<SceneManagers>("SceneManagers", loRoot.transform, Vector3.zero);
		loScene.sceneManagers.rocketTargetManager = Add<RocketTargetManager>("RocketTargetManager", loScene.sceneManagers.transform, Vector3.zero);
		loScene.sceneManagers.rocketTargetManager.interpolatedTargetPrefab = Add<InterpolatedRocketTarget>("InterpolatedRocketTarget", loPrefabs.transform, Vector3.zero);
		loScene.sceneManagers.viewpointTargetManager = Add<ViewpointTargetManager>("ViewpointTargetManager", loScene.sceneManagers.transform, Vector3.zero);
		loScene.sceneManagers.viewpointTargetManager.interpolatedTargetPrefab = Add<InterpolatedViewpointTarget>("InterpolatedViewpointTarget", loPrefabs.transform, Vector3.zero);

		Transform loObstacles = Add<AddGiveDeathToChildrenBuilder>("Obstacles", loRoot.transform, Vector3.zero).transform;
		loScene.obstacle = Add<MeshCollider>("Wall", loObstacles, new Vector3(11, 7.4f, 0));
		loScene.triggers.Add(loScene.obstacle);

		loRoot.SetActive(true);
		return loScene;
	}

	/// <summary>
	/// Plays frames with the Push button held or released, each followed by its contacts.
	/// </summary>
	public void Play(int a_iFrames, bool a_bPush)
	{
		StandInHost.SetButton("Push", a_bPush);
		for (int loFrame = 0; loFrame < a_iFrames; loFrame++) {
			// The whole frame runs first, so OnTriggerEnter arrives after that frame's LateUpdate
			// and before the next frame's Update.
			StandInHost.Step(1);
			foreach (Collider loTrigger in triggers) {
				Vector3 loDistance = loTrigger.transform.position - body.transform.position;
				// Only x and y count. Example: body at (10.8, 7.1) and the wall at (11, 7.4) give
				// 0.04 + 0.09 = 0.13, under 0.25, so the wall is entered.
				loDistance.z = 0;
				// A far trigger is not marked, since Add runs only after the distance test passes;
				// for a trigger already entered Add returns false and nothing is sent again.
				if (loDistance.sqrMagnitude < contactRadius * contactRadius && m_rEnteredTriggers.Add(loTrigger)) {
					StandInHost.SendTriggerEnter(loTrigger, body);
				}
			}
		}
	}

	private static T Add<T>(string a_sName, Transform a_rParent, Vector3 a_f3LocalPosition) where T : Component
	{
		GameObject loObject = new GameObject(a_sName);
		// The parent is set first, so Awake on the added component runs only under an active
		// parent; the new object starts at the world origin, and localPosition then places it
		// relative to the parent.
		loObject.transform.parent = a_rParent;
		loObject.transform.localPosition = a_f3LocalPosition;
		return loObject.AddComponent<T>();
	}

	private static T AddItem<T>(RocketScene a_rScene, string a_sName, Transform a_rParent, Vector3 a_f3Position) where T : Item
	{
		T loItem = Add<T>(a_sName, a_rParent, a_f3Position);
		loItem.gameObject.AddComponent<MagneticItem>();
		// Adding this trigger to triggers makes Play report the item once the body comes within
		// contactRadius of it.
		Collider loTrigger = loItem.gameObject.AddComponent<Collider>();
		loTrigger.isTrigger = true;
		a_rScene.triggers.Add(loTrigger);
		return loItem;
	}

	/// <summary>
	/// A clip lifting its object's local y from a_fFromY to a_fToY over a_fDuration
	/// </summary>
	private static AnimationClip Clip(string a_sName, float a_fFromY, float a_fToY, float a_fDuration)
	{
		AnimationClip loClip = new AnimationClip { name = a_sName };
		loClip.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, a_fFromY, a_fDuration, a_fToY));
		return loClip;
	}

	private static void AddAnimation(GameObject a_rObject, AnimationClip a_rClip)
	{
		// Reuses an Animation already on the object, as on RocketPad; the clip becomes the default
		// and a state under its own name, so Play() and Play(name) both find it.
		Animation loAnimation = a_rObject.GetComponent<Animation>() ?? a_rObject.AddComponent<Animation>();
		loAnimation.clip = a_rClip;
		loAnimation.AddClip(a_rClip, a_rClip.name);
	}
}
