using UnityEngine;

/// <summary>
/// A light of the rocket, turned on or off by fading the intensity of the Light beside it
/// </summary>
[AddComponentMenu("RocketChipsPrototype/Rocket/RocketLight")]
[RequireComponent(typeof(Light))]
public class RocketLight : MonoBehaviour
{
	/// <summary>
	/// The duration of the fade between off and on (in second)
	/// </summary>
	public float fadeDuration = 0.1f;

	/// <summary>
	/// The intensity of the light when on, read at Awake
	/// </summary>
	private float m_fTurnedOnIntensity;

	/// <summary>
	/// The fade between off (0) and on (1)
	/// </summary>
	private float m_fFadeInterpolation = 1;

	/// <summary>
	/// Whether the light is on or turning on
	/// </summary>
	private bool m_bIsTurnOn = true;

	/// <summary>
	/// Turns the light on or off by fading it over fadeDuration
	/// </summary>
	public bool IsTurnOn { get { return m_bIsTurnOn; } set { m_bIsTurnOn = value; } }

	/// <summary>
	/// Turns the light on or off at once
	/// </summary>
	public bool ImmediateState
	{
		get { return m_bIsTurnOn; }
		set
		{
			m_bIsTurnOn = value;
			m_fFadeInterpolation = value ? 1 : 0;
			light.intensity = m_fTurnedOnIntensity * m_fFadeInterpolation;
		}
	}

	#region MonoBehaviour implementation
	void Awake()
	{
		m_fTurnedOnIntensity = light.intensity;
	}

	void Update()
	{
		if (m_bIsTurnOn) {
			m_fFadeInterpolation = Mathf.Min(m_fFadeInterpolation + Time.deltaTime / fadeDuration, 1.0f);
		} else {
			m_fFadeInterpolation = Mathf.Max(0.0f, m_fFadeInterpolation - Time.deltaTime / fadeDuration);
		}
		light.intensity = m_fTurnedOnIntensity * m_fFadeInterpolation;
	}
	#endregion
}
