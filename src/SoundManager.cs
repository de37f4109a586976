using UnityEngine;

/// <summary>
/// Tool sounds loop on inGameLoop while a tool is in use, until StopInGameLoop. One-shot sounds play on
/// effects, so they never cut the loop.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public AudioSource inGameLoop;
	public AudioSource effects;

	public AudioClip lazerSound, showerSound, soapSound, spraySound;
	public AudioClip pimpleSound, germKillingSound;

	void Awake ()
	{
		Instance = this;
	}

	public void PlayLazerSound ()
	{
		PlayInGameLoop(lazerSound);
	}

	public void PlayShowerSound ()
	{
		PlayInGameLoop(showerSound);
	}

	public void PlaySoapSound ()
	{
		PlayInGameLoop(soapSound);
	}

	public void PlaySpraySound ()
	{
		PlayInGameLoop(spraySound);
	}

	public void PlayPimpleSound ()
	{
		PlayEffect(pimpleSound);
	}

	public void PlayGermKillingSound ()
	{
		PlayEffect(germKillingSound);
	}

	public void StopInGameLoop ()
	{
		inGameLoop.Stop();
	}

	void PlayInGameLoop (AudioClip clip)
	{
		inGameLoop.clip = clip;
		inGameLoop.loop = true;
		inGameLoop.Play();
	}

	void PlayEffect (AudioClip clip)
	{
		effects.clip = clip;
		effects.Play();
	}
}
