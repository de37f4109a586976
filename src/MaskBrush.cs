/*
 * Applies a face mask with a draggable brush. Pressing marks the brush active, shows it at full
 * scale and swaps the expression, and releasing shrinks it to 0.7 and swaps back. Each physics
 * step that the pressed brush spends over a "Mask" collider raises the alpha of waterDrops[0] by
 * 0.005. Once that alpha passes 0.99, the brush and cream box are greyed and disabled, the brush
 * returns to its start, and the next item and towel gesture are enabled.
 */
using UnityEngine;

public class MaskBrush : MonoBehaviour
{
	private bool pressedChecker;

	private Vector3 initialPos;

	public UITexture[]waterDrops;
	public UITexture creamBox;
	
	public GameObject brushParent;
	public GameObject[]nextItem;
	public GameObject gesture;

	public GameObject towelGesture;

	public GameObject[]expressions;

	// Use this for initialization
	void Start ()
	{
		initialPos = new Vector3(brushParent.gameObject.transform.position.x,brushParent.gameObject.transform.position.y,brushParent.gameObject.transform.position.z);
	}

	public void OnShowerPressed()
	{
		brushParent.gameObject.GetComponent<TweenScale>().enabled = false;
	
		SoundManager.Instance.PlaySoapSound();

		gesture.SetActive(false);
		
		// Gates OnTriggerStay, so dragging the brush across the mask without holding it applies
		// nothing.
		pressedChecker = true;
		
		gameObject.transform.localScale = new Vector3(1f,1f,1f);

		expressions[0].SetActive(false);
		expressions[1].SetActive(true);
	}
	
	public void OnShowerReleased()
	{
		SoundManager.Instance.StopInGameLoop();

		pressedChecker = false;
		
		gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);

		expressions[0].SetActive(true);
		expressions[1].SetActive(false);
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Mask" && pressedChecker)
		{
			// From alpha 0 it takes about 199 steps to exceed 0.99 (199 × 0.005 = 0.995); real
			// time depends on the physics rate.
			waterDrops[0].alpha += 0.005f;
			
			if(waterDrops[0].alpha > 0.99f)
			{
				brushParent.GetComponent<BoxCollider>().enabled = false;

				brushParent.GetComponent<UIDragObject>().enabled = false;
				
				brushParent.GetComponent<ToolController>().enabled = false;
				
				// Turning off this collider stops further trigger calls, so the completion block
				// runs once.
				GetComponent<BoxCollider>().enabled = false;
				
				GetComponent<UITexture>().color = Color.gray;
				creamBox.color = Color.gray;
				
				TweenPosition.Begin(brushParent.gameObject,0.5f,initialPos,true);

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
