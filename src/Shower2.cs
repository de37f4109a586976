/*
 * Rinses the face mask off with a draggable shower, without rescaling the tool. Pressing turns on
 * particles and sound and swaps the expression, and releasing reverses these. While pressed over a
 * "Mask" collider, every physics step shifts 0.005 of alpha from waterDrops[1] to waterDrops[0].
 * When waterDrops[0] passes 0.99, the shower is greyed, disabled and tweened home. The next stage
 * then appears through nextItem[0]'s TweenPosition and by activating nextItem[1].
 */
using UnityEngine;

public class Shower2 : MonoBehaviour
{
	private bool pressedChecker;

	private Vector3 initialPos;

	public ParticleEmitter showerParticle;
	public UITexture[]waterDrops;
	
	public GameObject showerParent;
	public GameObject[]nextItem;

	public GameObject gesture;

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
		
		// Checked by OnTriggerStay, so only a held shower rinses.
		pressedChecker = true;

		expressions[0].SetActive(false);
		expressions[1].SetActive(true);
	}
	
	public void OnShowerReleased()
	{
		showerParticle.emit = false;

		SoundManager.Instance.StopInGameLoop();

		pressedChecker = false;

		expressions[0].SetActive(true);
		expressions[1].SetActive(false);
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Mask" && pressedChecker)
		{
			waterDrops[0].alpha += 0.005f;
			waterDrops[1].alpha -= 0.005f;
			
			if(waterDrops[0].alpha > 0.99f)
			{
				showerParent.GetComponent<BoxCollider>().enabled = false;
				
				showerParent.GetComponent<UIDragObject>().enabled = false;
				
				showerParent.GetComponent<ToolController>().enabled = false;
				
				// With this collider off, no further Stay calls arrive, so the block below runs
				// once.
				GetComponent<BoxCollider>().enabled = false;
				
				GetComponent<UITexture>().color = Color.gray;
				
				showerParticle.emit = false;
				
				TweenPosition.Begin(showerParent.gameObject,0.5f,initialPos,true);

				// Unlike the other tools, nextItem[0] must carry a TweenPosition here, not a
				// TweenScale and BoxCollider.
				nextItem[0].GetComponent<TweenPosition>().PlayForward();
				nextItem[1].gameObject.SetActive(true);

				SoundManager.Instance.StopInGameLoop();

				EmitShineParticles.Instance.EmitTheParticles();

				expressions[0].SetActive(true);
				expressions[1].SetActive(false);
			}
		}
	}
}
