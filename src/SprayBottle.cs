/*
 * Sprays a cotton ball. Start makes the ball white, and pressing hides the hint and fixes the
 * bottle at full scale. On touching a "CottonBall" collider, the bottle locks, tweens beside the
 * ball, tilts, starts the ball's colour tween and emits spray. Four seconds later OnSprayFinished
 * stops the spray, tilts the bottle back, greys it and makes the cotton ball draggable with a
 * second hint.
 */
using UnityEngine;

public class SprayBottle : MonoBehaviour
{
	public UITexture cottonBall;

	public ParticleEmitter spray;

	public GameObject gesture;

	public GameObject gesture2;

	// Use this for initialization
	void Start ()
	{
		cottonBall.color = Color.white;		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			gesture.SetActive(false);

			gameObject.transform.localScale = new Vector3(1f,1f,1f);
			// The scale is pinned at 1 before the TweenScale is stopped, so the bottle does not
			// stay at a mid-tween size.
			GetComponent<TweenScale>().enabled = false;
		}
		else
		{
		
		}
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "CottonBall")
		{
			SoundManager.Instance.PlaySpraySound();

			GetComponent<BoxCollider>().enabled = false;
		
			GetComponent<UIDragObject>().enabled = false;

			GetComponent<ToolController>().enabled = false;

			// Disabling the ball's collider as well as the bottle's keeps the contact from firing
			// again.
			other.GetComponent<BoxCollider>().enabled = false;

			// The Vector2 converts to a Vector3 with z 0; a ball at (1.0, 0.5) puts the bottle at
			// (0.75, 0.7).
			Vector2 offset = new Vector2(other.gameObject.transform.position.x - 0.25f,other.gameObject.transform.position.y + 0.2f);

			TweenPosition.Begin(gameObject,0.7f,offset,true);

			gameObject.GetComponent<TweenRotation>().PlayForward();

			other.gameObject.GetComponent<TweenColor>().PlayForward();

			spray.emit = true;
			
			Invoke("OnSprayFinished",4f);
		}
	}
	
	void OnSprayFinished()
	{
		spray.emit = false;
		
		SoundManager.Instance.StopInGameLoop();

		gameObject.GetComponent<TweenRotation>().PlayReverse();

		// Only ToolController comes back; the bottle's collider and UIDragObject stay off, so it
		// cannot be dragged or triggered again.
		GetComponent<ToolController>().enabled = true;

		GetComponent<UITexture>().color = Color.gray;

		cottonBall.gameObject.GetComponent<BoxCollider>().enabled = true;

		cottonBall.gameObject.GetComponent<UIDragObject>().enabled = true;

		cottonBall.gameObject.GetComponent<TweenScale>().PlayForward();

		gesture2.SetActive(true);

		EmitShineParticles.Instance.EmitTheParticles();
	}

	public void OnTweenFinished()
	{
		GetComponent<ToolController>().enabled = true;
	}
}
