/*
 * Drains pus spots with a suction tool through a chain of one-second steps. Touching a "Puss"
 * collider locks the tool, moves it beside the spot and fades the spot. OnSuction then plays the
 * pump tween, OnSuctionFinished resets the pump and hides the spot, and OnSuctionReset either
 * unlocks the tool for the next spot or, after the fourth, greys it and enables the laser with its
 * hint.
 */
using UnityEngine;

public class SuctionTool : MonoBehaviour
{
	public TweenPosition suctionPump;

	/// <summary>
	/// The spot touched last, hidden by OnSuctionFinished two seconds after contact.
	/// </summary>
	private GameObject otherTempObject;
	private int pussCounter;

	public UITexture laser;

	public GameObject gesture;

	public GameObject gesture2;

	// Use this for initialization
	void Start ()
	{	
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
		}
		else
		{
			
		}
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Puss")
		{
			GetComponent<BoxCollider>().enabled = false;
			
			GetComponent<UIDragObject>().enabled = false;

			GetComponent<ToolController>().enabled = false;

			other.GetComponent<BoxCollider>().enabled = false;

			// The Vector2 converts to a Vector3 with z 0; a spot at (1.0, 0.5) places the tool at
			// (0.83, 0.35).
			Vector2 offset = new Vector2(other.gameObject.transform.position.x -0.17f,other.gameObject.transform.position.y - 0.15f);

			TweenPosition.Begin(gameObject,0.7f,offset,true);

			other.gameObject.GetComponent<TweenAlpha>().PlayForward();

			otherTempObject = other.gameObject;
			
			pussCounter++;
			
			Invoke("OnSuction",1f);
		}
	}
	
	void OnSuction()
	{
		suctionPump.PlayForward();
		
		Invoke("OnSuctionFinished",1f);
	}
	
	
	void OnSuctionFinished()
	{
		suctionPump.ResetToBeginning();

		GetComponent<ToolController>().enabled = true;

		otherTempObject.SetActive(false);

		Invoke("OnSuctionReset",1f);
	}
	
	void OnSuctionReset()
	{
		// The counter rises on entry, so this sees the total including the current spot: the
		// fourth (count 4) ends the step and resets the counter to 0.
		if(pussCounter > 3)
		{
			GetComponent<BoxCollider>().enabled = false;
			
			GetComponent<UIDragObject>().enabled = false;
			
			GetComponent<ToolController>().enabled = false;

			GetComponent<UITexture>().color = Color.gray;
			suctionPump.gameObject.GetComponent<UITexture>().color = Color.gray;

			laser.color = Color.white;

			laser.gameObject.GetComponent<BoxCollider>().enabled = true;
			
			laser.gameObject.GetComponent<TweenScale>().enabled = true;

			gesture2.SetActive(true);
			pussCounter = 0;

			EmitShineParticles.Instance.EmitTheParticles();
		}
		else
		{
			// The collider and drag were turned off on contact; restoring them lets the next spot
			// be touched.
			GetComponent<BoxCollider>().enabled = true;
			
			GetComponent<UIDragObject>().enabled = true;
		}
	}
}
