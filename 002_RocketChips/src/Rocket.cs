using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("RocketChips/Rocket")]
public class Rocket : MonoBehaviour
{
	/// <summary>
	/// The horizontal velocity, also used to ragdoll the character when death
	/// </summary>
	public float horizontalNormalVelocity = 1.0f;

	/// <summary>
	/// The horizontal velocity while boosted
	/// </summary>
	public float horizontalBoostedVelocity = 2.0f;

	/// <summary>
	/// The current vertical velocity, also used to ragdoll the character when death
	/// </summary>
	public float verticalVelocity = 0;

	/// <summary>
	/// The constant gravity
	/// </summary>
	public float groundGravity = -9.8f;

	/// <summary>
	/// The force in up direction when imputed by the player
	/// </summary>
	public float rocketPush = 11.0f;

	/// <summary>
	/// The current level of fuel in the tank
	/// </summary>
	public float fuelTankLevel = 100;

	/// <summary>
	/// The max capacity of the fuel tank
	/// </summary>
	public float fuelTankCapacity = 100;

	/// <summary>
	/// The fuel consumption per second
	/// </summary>
	public float fuelConsumption = 1;

	/// <summary>
	/// The fuel gauges, the current level is in proportion of the current tank level
	/// </summary>
	public List<RocketLight> fuelGauges = new List<RocketLight>();

	/// <summary>
	/// The fuel reserve gauge, when the tank is empty, this is used instead of the other fuel gauges
	/// </summary>
	public RocketLight fuelReserveGauge;

	/// <summary>
	/// The fuel reserve gauge blink period (in second)
	/// </summary>
	public float fuelReserveGaugeBlinkPeriod = 0.2f;

	/// <summary>
	/// The amount of blink during the time the fuel reserve gauge is activated
	/// Once the counter reaches this value, every light on the rocket get turned off
	/// </summary>
	public int fuelReserveGaugeBlinkCount = 60;

	/// <summary>
	/// The lights in the rocket
	/// All of them will get turned off when the rocket is running out of fuel, in addition to the reserve gauge
	/// </summary>
	public List<RocketLight> rocketLights = new List<RocketLight>();

	/// <summary>
	/// Tells whether or not the lights in the rocket are on or off
	/// </summary>
	private bool m_bAreLightsTurnedOn = true;

	/// <summary>
	/// The duration of the boost being active
	/// </summary>
	public float boostDuration = 1;

	/// <summary>
	/// The angular velocity max when taking off
	/// </summary>
	public float angularVelocityMax = 360;

	/// <summary>
	/// The viewport bump velocity.
	/// </summary>
	public float viewportBumpVelocity = -7;

	/// <summary>
	/// The angular amplitude reduction.
	/// </summary>
	public float angularAmplitudeReduction = 0.5f;

	/// <summary>
	/// The energy added to the engine by every kick push
	/// </summary>
	public float energyByKickPush = 30;

	/// <summary>
	/// The energy needed to start the engine
	/// </summary>
	public float energyNeededToStartEngine = 100;

	/// <summary>
	/// The amount of energy that dissipates over the second
	/// </summary>
	public float energyDissipation = 15;

	/// <summary>
	/// Tells whether or not the user has pressed the push button
	/// </summary>
	private bool m_bPushButtonReleased = true;

	/// <summary>
	/// The take off animation, played once the engine has started and the door is closed
	/// </summary>
	public Animation takeOffAnimation;

	/// <summary>
	/// The launch crosser <see cref="LaunchCrosserRetractation"/>.
	/// </summary>
	public LaunchCrosserRetractation launchCrosser;

	/// <summary>
	/// The take off camera animation.
	/// </summary>
	public Camera takeOffCameraAnimation;

	/// <summary>
	/// Get the rocket horizontal and vertical velocity
	/// </summary>
	private Vector3 m_f3RocketMotion = Vector3.zero;

	/// <summary>
	/// Is the rocket currently hit and dead
	/// </summary>
	private bool m_bIsRocketHit;

	/// <summary>
	/// Is boosting
	/// </summary>
	private bool m_bIsRocketBoosted;

	/// <summary>
	/// Is The rocket pushed by the user
	/// </summary>
	private bool m_bIsRocketPushed;

	/// <summary>
	/// The boost timer used to control the duration of it
	/// </summary>
	private float m_fBoostTimer;

	/// <summary>
	/// The amount of time the rocket is running out of fuel and supposedly dead or out of the view.
	/// </summary>
	private int m_iFuelReserveBlinkCounter;

	/// <summary>
	/// The fuel reserve blink period timer used to determine if a blink is over or not
	/// </summary>
	private float m_fFuelReserveBlinkPeriodTimer;

	/// <summary>
	/// The engine energy, when it reaches <c>energyNeededToStartEngine</c>, the engine starts
	/// </summary>
	private float m_fEngineEnergy;

	/// <summary>
	/// True if the engine has started, else false
	/// </summary>
	private bool m_bHasEngineStarted;

	/// <summary>
	/// True if the rocket has taken off, else false
	/// </summary>
	private bool m_bHasTakenOff;

	/// <summary>
	/// Whether the engine is kicking or not
	/// </summary>
	private bool m_bKickingEngine;

	/// <summary>
	/// The previous take off height.
	/// </summary>
	private float m_fPreviousTakeOffHeight;

	/// <summary>
	/// The take off angular velocity max timer.
	/// </summary>
	private float m_fTakeOffAngularVelocityMaxTimer;

	/// <summary>
	/// True if the take off animation has started, else false
	/// </summary>
	private bool m_bTakeOffAnimationStarted;

	/// <summary>
	/// The take off angular velocity max interpolation duration.
	/// </summary>
	public float takeOffAngularVelocityMaxInterpolationDuration = 0.5f;

	/// <summary>
	/// Gets a value indicating whether this instance is running out of fuel
	/// </summary>
	/// <value><c>true</c> if this instance is running out of fuel; otherwise, <c>false</c>.</value>
	public bool IsRunningOutOfFuel { get { return IsFuelTankEmpty && IsFuelReserveEmpty; } }

	/// <summary>
	/// Gets a value indicating whether this instance is fuel tank empty
	/// </summary>
	/// <value><c>true</c> if this instance is fuel tank empty; otherwise, <c>false</c>.</value>
	public bool IsFuelTankEmpty { get { return fuelTankLevel <= 0; } }

	/// <summary>
	/// Gets a value indicating whether this instance is fuel reserve empty.
	/// </summary>
	/// <value><c>true</c> if this instance is fuel reserve empty; otherwise, <c>false</c>.</value>
	public bool IsFuelReserveEmpty { get { return m_iFuelReserveBlinkCounter >= fuelReserveGaugeBlinkCount; } }

	/// <summary>
	/// Gets a value indicating whether this instance is pushed by the user
	/// </summary>
	/// <value><c>true</c> if this instance is rocket pushed; otherwise, <c>false</c>.</value>
	public bool IsRocketPushed { get { return m_bIsRocketPushed; } }

	/// <summary>
	/// Gets a value indicating whether this instance is boosted.
	/// </summary>
	/// <value><c>true</c> if this instance is rocket boosted; otherwise, <c>false</c>.</value>
	public bool IsRocketBoosted { get { return m_bIsRocketBoosted; } }

	/// <summary>
	/// Gets a value indicating whether this instance is hit.
	/// </summary>
	/// <value><c>true</c> if this instance is rocket hit; otherwise, <c>false</c>.</value>
	public bool IsRocketHit { get { return m_bIsRocketHit; } }

	/// <summary>
	/// Gets a value indicating whether the engine gas started
	/// </summary>
	/// <value><c>true</c> if this instance has engine started; otherwise, <c>false</c>.</value>
	public bool HasEngineStarted { get { return m_bHasEngineStarted; } }

	/// <summary>
	/// Gets a value indicating whether this instance has taken off.
	/// </summary>
	/// <value><c>true</c> if this instance has taken off; otherwise, <c>false</c>.</value>
	public bool HasTakenOff { get { return m_bHasTakenOff; } }

	public string deathSmokeEmitterTag = "DeathSmokeEmitter";
	
	public void StartDeath()
	{
		// Only emitters on active children carrying deathSmokeEmitterTag are switched on.
		ParticleEmitter[] loParticleEmitters = GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter loParticleEmitter in loParticleEmitters) {
			if (loParticleEmitter.tag == deathSmokeEmitterTag) {
				loParticleEmitter.emit = true;
			}
		}
	}

	RocketDoor m_rCachedRocketDoor;

	#region MonoBehaviour implementation
	void Start()
	{
		// The door is required once the engine starts, because FixedUpdate then reads IsDoorClosed
		// without a null check.
		m_rCachedRocketDoor = GetComponentInChildren<RocketDoor>();

		foreach (RocketLight loLight in rocketLights) {
			loLight.ImmediateState = true;
		}
		m_bAreLightsTurnedOn = true;

		// Sets the gauges from the starting fuel level before the first frame.
		UpdateFuelGauges();
	}

	void Update()
	{
		if (!m_bIsRocketHit && m_bHasTakenOff) {
			UpdateFuelGauges();

			// The turn rate ramps from 0 to angularVelocityMax over the interpolation duration
			// after take-off. The timer is never reset.
			m_fTakeOffAngularVelocityMaxTimer = Mathf.Min(m_fTakeOffAngularVelocityMaxTimer + Time.deltaTime, takeOffAngularVelocityMaxInterpolationDuration);

			float loInterpolationCoefficient = m_fTakeOffAngularVelocityMaxTimer / takeOffAngularVelocityMaxInterpolationDuration;
			
			// Aims along the last step's motion. Before the first flight step the motion is zero,
			// so the angle is 0.
			float loAngle = Mathf.Atan2(m_f3RocketMotion.y, m_f3RocketMotion.x) * Mathf.Rad2Deg;
			// The aim angle is scaled down. A 40 degree climb with a reduction of 0.5 tilts the
			// rocket by 20 degrees.
			Quaternion loRotation = Quaternion.AngleAxis(loAngle * angularAmplitudeReduction, Vector3.forward);
			
			Quaternion loResult = Quaternion.RotateTowards(transform.localRotation, loRotation, loInterpolationCoefficient * angularVelocityMax * Time.deltaTime);
			transform.localRotation = loResult;

			// Lights go off once, when both the tank and the reserve are empty. GiveFuel turns
			// them back on.
			if (IsRunningOutOfFuel && m_bAreLightsTurnedOn) {
				foreach (RocketLight loLight in fuelGauges) {
					loLight.IsTurnOn = false;
				}

				foreach (RocketLight loLight in rocketLights) {
					loLight.IsTurnOn = false;
				}

				m_bAreLightsTurnedOn = false;
			}
		}
	}

	void FixedUpdate()
	{
		if (!m_bHasEngineStarted) {
			UpdateUserInputs();

			// Only the step on which the push goes from released to pressed counts as a kick, so
			// holding the button adds nothing.
			if (m_bIsRocketPushed && m_bPushButtonReleased) {
				m_bKickingEngine = true;
				m_bPushButtonReleased = false;
			} else if (!m_bIsRocketPushed && !m_bPushButtonReleased) {
				m_bKickingEngine = false;
				m_bPushButtonReleased = true;
			} else {
				m_bKickingEngine = false;
			}
			
			// Dissipation is applied before the kick is added. With the defaults of 30 per kick,
			// 15/s dissipation and 100 needed, four kicks within about 1.3 s start the engine.
			UpdateEngineEnergy();
			
			if (m_fEngineEnergy >= energyNeededToStartEngine) {
				m_bHasEngineStarted = true;
				
				if (m_rCachedRocketDoor != null) {
					m_rCachedRocketDoor.CloseDoor();
				}

				if (launchCrosser != null) {
					launchCrosser.Retract();
				}
			}
		} else if (m_rCachedRocketDoor.IsDoorClosed) {

			if (!m_bTakeOffAnimationStarted) {
				if (takeOffCameraAnimation != null) {
					takeOffCameraAnimation.animation.Play();
				}

				takeOffAnimation.Play();

				// Records the start height so vertical velocity can be derived from the
				// animation's movement.
				m_fPreviousTakeOffHeight = transform.position.y;

				m_bTakeOffAnimationStarted = true;
			} else if (!m_bHasTakenOff){
				if (takeOffAnimation.isPlaying) {
					float loTakeOffHeight = transform.position.y;
					// Per-step finite difference, so free flight inherits the animation's climb
					// speed. A rise of 0.1 over 0.02 s gives 5.
					verticalVelocity = (loTakeOffHeight - m_fPreviousTakeOffHeight) / Time.fixedDeltaTime;
					m_fPreviousTakeOffHeight = loTakeOffHeight;
				} else {
					// Take-off ends when the animation stops, and flight physics begins in the
					// block below during this same step.
					m_bHasTakenOff = true;
				}
			}
		}

		if (!m_bIsRocketHit && m_bHasTakenOff) {
			UpdateUserInputs();

			m_f3RocketMotion = ComputeVerticalMove() + ComputeHorizontalMove();
			// The rocket is moved by its transform rather than by a rigidbody. The motion is kept
			// so that Update can orient the rocket.
			transform.localPosition += m_f3RocketMotion;

			UpdateFuelTank();
		}
	}
	#endregion

	/// <summary>
	/// Gives a boost to the rocket
	/// </summary>
	public void GiveBoost()
	{
		// Resets the timer, so each boost lasts a full boostDuration from pickup.
		m_fBoostTimer = 0;
		m_bIsRocketBoosted = true;
	}

	/// <summary>
	/// Gives a quantity of fuel to the fuel tank.
	/// </summary>
	/// <param name="a_fFuelQuantity">The quantity of fuel by which the fuel tank will be filled with.</param>
	public void GiveFuel(float a_fFuelQuantity)
	{
		// Captured before refilling so the lights are restored only when leaving the fully empty
		// state.
		bool loIsRunningOutOfFuel = IsRunningOutOfFuel;
		fuelTankLevel = Mathf.Min(fuelTankLevel + a_fFuelQuantity, fuelTankCapacity);
		
		if (!IsRunningOutOfFuel) {
			// Any refill that leaves fuel in the tank restores the full reserve blink countdown
			// for the next time the tank empties.
			m_iFuelReserveBlinkCounter = 0;	
			m_fFuelReserveBlinkPeriodTimer = 0;
			
			if (loIsRunningOutOfFuel) {
				foreach (RocketLight loLight in rocketLights) {
					loLight.ImmediateState = true;
				}
				
				m_bAreLightsTurnedOn = true;
			}
		}
	}

	/// <summary>
	/// Gives survivor to the rocket.
	/// </summary>
	public void GiveSurvivor()
	{

	}

	/// <summary>
	/// Gives a death effect to the rocket.
	/// </summary>
	public void GiveDeath()
	{
		// Takes effect only once, only after take-off, and never while boosted.
		if (!m_bIsRocketHit && !m_bIsRocketBoosted && m_bHasTakenOff) {
			m_bIsRocketHit = true;

			Rigidbody[] loRigidbodies = GetComponentsInChildren<Rigidbody>();
			// Each child rigidbody is released at the normal horizontal speed and the current
			// vertical speed, so the wreck continues on its path.
			Vector3 loVelocity = new Vector3(
				horizontalNormalVelocity,
				verticalVelocity,
				0
			);
			foreach (Rigidbody loRigidbody in loRigidbodies) {
				// The colliders become solid so the falling parts collide instead of passing
				// through.
				if (loRigidbody.collider != null) {
					loRigidbody.collider.isTrigger = false;
				}

				loRigidbody.isKinematic = false;
				loRigidbody.useGravity = true;
				loRigidbody.velocity = loVelocity;
			}

			if (m_bAreLightsTurnedOn) {
				int loIndex = 0;
				AnimationState loAnimationState = null;
				// Plays the first state enumerated from this object's Animation, and only while
				// the lights are still on.
				foreach (AnimationState loState in animation) {
					if (loIndex == 0) {
						loAnimationState = loState;
						break;
					}

					loIndex++;
				}

				animation.Play(loAnimationState.name);
			}
		}
	}

	/// <summary>
	/// Computes the horizontal move.
	/// </summary>
	private Vector3 ComputeHorizontalMove()
	{
		if (m_bIsRocketBoosted) {
			// The boost timer advances only while motion is computed, which means once per flight
			// step.
			UpdateBoostTimer();
			
			return Vector3.right * horizontalBoostedVelocity * Time.fixedDeltaTime;
		}
		
		return Vector3.right * horizontalNormalVelocity * Time.fixedDeltaTime;
	}

	/// <summary>
	/// Computes the vertical move.
	/// </summary>
	private Vector3 ComputeVerticalMove()
	{
		// Above the top of the main camera's viewport (y > 1), velocity is forced to
		// viewportBumpVelocity and push and gravity are skipped.
		if (Camera.main.WorldToViewportPoint(transform.position).y > 1) {
			verticalVelocity = viewportBumpVelocity;
		} else {
			// Push works only while the tank or the reserve still holds fuel.
			if (m_bIsRocketPushed && !IsRunningOutOfFuel) {
				verticalVelocity += ComputeRocketPush();
			}
			
			// With the defaults, pushing gives a net acceleration of 11 - 9.8 = 1.2 upward per
			// second.
			verticalVelocity += ComputeGravity();
		}

		return verticalVelocity * Time.fixedDeltaTime * Vector3.up;
	}

	/// <summary>
	/// Updates the user inputs.
	/// </summary>
	private void UpdateUserInputs()
	{
		switch (SystemInfo.deviceType) {
		case DeviceType.Handheld:
			// On handheld devices any touch counts as pushing. Other devices use the "Push"
			// button, which must be defined as an input.
			m_bIsRocketPushed = Input.touchCount > 0;
			break;

		default:
			m_bIsRocketPushed = Input.GetButton("Push");
			break;
		}
	}

	/// <summary>
	/// Computes the rocket push amount.
	/// </summary>
	/// <returns>The rocket push amount.</returns>
	private float ComputeRocketPush()
	{
		return rocketPush * Time.fixedDeltaTime;
	}

	/// <summary>
	/// Computes the gravity amount.
	/// </summary>
	/// <returns>The gravity amount.</returns>
	private float ComputeGravity()
	{
		return groundGravity * Time.fixedDeltaTime;
	}

	/// <summary>
	/// Updates the boost timer and checks whether or not the boost has finished.
	/// </summary>
	private void UpdateBoostTimer()
	{
		// Clamped, so the boost ends on the step the timer reaches boostDuration. A duration of 1
		// with 0.02 s steps lasts 50 steps.
		m_fBoostTimer = Mathf.Min(m_fBoostTimer + Time.fixedDeltaTime, boostDuration);
		m_bIsRocketBoosted = m_fBoostTimer < boostDuration;
	}

	/// <summary>
	/// Updates the fuel tank.
	/// </summary>
	private void UpdateFuelTank()
	{
		// Floored at 0. A full tank of 100 at a consumption of 1/s lasts 100 s.
		fuelTankLevel = Mathf.Max(fuelTankLevel - fuelConsumption * Time.fixedDeltaTime, 0);
		
		if (IsFuelTankEmpty && !IsFuelReserveEmpty) {
			m_fFuelReserveBlinkPeriodTimer += Time.fixedDeltaTime;
			// The counter holds the number of whole blink periods elapsed, capped. With the
			// defaults of 60 blinks at 0.2 s, the reserve lasts 12 s.
			m_iFuelReserveBlinkCounter = Mathf.Min(Mathf.FloorToInt(m_fFuelReserveBlinkPeriodTimer / fuelReserveGaugeBlinkPeriod), fuelReserveGaugeBlinkCount);
		}
	}

	/// <summary>
	/// Updates the fuel gauges.
	/// </summary>
	private void UpdateFuelGauges()
	{
		int loGaugesCount = fuelGauges.Count;
		// Each light stands for an equal share. With a capacity of 100 and 5 lights, a level
		// of 41 lights ceil(2.05) = 3 of them, and an empty tank none.
		float loGaugeCapacity = fuelTankCapacity / loGaugesCount;

		int loGaugesToShow = Mathf.CeilToInt(fuelTankLevel / loGaugeCapacity);

		for (int lGaugeIndex = 0; lGaugeIndex < loGaugesCount; lGaugeIndex++) {
			RocketLight loLight = fuelGauges[lGaugeIndex];
			loLight.IsTurnOn = lGaugeIndex < loGaugesToShow;
		}

		if (!IsFuelReserveEmpty && fuelReserveGauge != null) {
			// Off while the tank holds fuel. Once it is empty, the light is on during the first half
			// of each period. A timer of 0.25 with a period of 0.2 leaves 0.05, which is below 0.1,
			// so it is on.
			fuelReserveGauge.ImmediateState = IsFuelTankEmpty && (m_fFuelReserveBlinkPeriodTimer % fuelReserveGaugeBlinkPeriod) < (0.5f * fuelReserveGaugeBlinkPeriod);
		}
	}

	/// <summary>
	/// Updates the engine energy.
	/// </summary>
	private void UpdateEngineEnergy()
	{
		// Decays at energyDissipation per second and is floored at 0 before any kick is added.
		m_fEngineEnergy = Mathf.Max(m_fEngineEnergy - energyDissipation * Time.fixedDeltaTime, 0);
		if (m_bKickingEngine) {
			m_fEngineEnergy += energyByKickPush;
		}
	}
}
