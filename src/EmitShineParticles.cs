using UnityEngine;

/// <summary>
/// Bursts shine particles when a step finishes.
/// </summary>
public class EmitShineParticles : MonoBehaviour
{
	public static EmitShineParticles Instance;

	public ParticleEmitter shine;
	public int burst = 30;

	void Awake ()
	{
		Instance = this;
	}

	public void EmitTheParticles ()
	{
		shine.Emit(burst);
	}
}
