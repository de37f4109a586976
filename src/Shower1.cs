/*
 * Rinses dirt with a draggable shower head. Pressing turns on the water particles and sound, shows
 * the head at full scale and swaps the expression, and releasing undoes each of these. While
 * pressed over a "Dirt" collider, every physics step moves 0.005 of alpha from waterDrops[1] to
 * waterDrops[0]. When waterDrops[0] passes 0.99, the shower is greyed, disabled and sent home, and
 * the towel item and its gesture are enabled.
 */
using UnityEngine;

public class Shower1 : MonoBehaviour
{
	/// <summary>
	/// Set only between press and release; OnTriggerStay does nothing while it is false.
	/// </summary>
	private bool pressedChecker;

	private Vector3 initialPos;

	public ParticleEmitter showerParticle;
	public UITexture[]waterDrops;
	
	public GameObject showerParent;
	public GameObject[]nextItem;

	public GameObject gesture;

	public GameObject towelGesture;

	public GameObject[]expressions;

	// Use this for initialization
	void Start ()
	{
		initialPos = new Vector3(showerParent.gameObject.transform.position.x,showerParent.gameObject.transform.position.y,showerParent.gameObject.transform.position.z);
	}

	public void OnShowerPressed()
	{
		showerParticle.emit = true;
		showerParent.gameObject.GetComponent<TweenScale>().enabled = false;
	
		SoundManager.Instance.PlayShowerSound();

		gesture.SetActive(false);
		
		pressedChecker = true;

		gameObject.transform.localScale = new Vector3(1f,1f,1f);

		expressions[0].SetActive(false);
		expressions[1].SetActive(true);
	}

	public void OnShowerReleased()
	{
		showerParticle.emit = false;
		SoundManager.Instance.StopInGameLoop();

		pressedChecker = false;

		gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);

		expressions[0].SetActive(true);
		expressions[1].SetActive(false);
	}

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Dirt" && pressedChecker)
		{
			waterDrops[0].alpha += 0.005f;
			// Cross-fade: if the drops start at 0 and 1, after 100 steps both are near 0.5, and
			// completion comes after about 199 steps.
			waterDrops[1].alpha -= 0.005f;

			if(waterDrops[0].alpha > 0.99f)
			{
				SoundManager.Instance.StopInGameLoop();

				showerParent.GetComponent<BoxCollider>().enabled = false;
				
				showerParent.GetComponent<UIDragObject>().enabled = false;
				
				showerParent.GetComponent<ToolController>().enabled = false;
				
				// Disabling this collider ends the trigger calls, so the completion block cannot
				// repeat.
				GetComponent<BoxCollider>().enabled = false;
				
				GetComponent<UITexture>().color = Color.gray;

				// Emission is cut here as well, since the release handler may not run after the
				// tool is disabled.
				showerParticle.emit = false;
				
				TweenPosition.Begin(showerParent.gameObject,0.5f,initialPos,true);

				nextItem[0].GetComponent<BoxCollider>().enabled = true;
				nextItem[0].GetComponent<TweenScale>().enabled = true;

				nextItem[1].GetComponent<UITexture>().color = Color.white;

				gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);

				towelGesture.SetActive(true);

				SoundManager.Instance.StopInGameLoop();

				EmitShineParticles.Instance.EmitTheParticles();

				expressions[0].SetActive(true);
				expressions[1].SetActive(false);
			}
		}
	}
}
