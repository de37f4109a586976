/*
 * Drives the laser beam of a draggable light tool that kills germs. Pressing shows the beam and
 * plays the laser sound; a germ that stays under the beam for 2 seconds without interruption
 * spins, then plays its TweenScale and loses its collider. The public GermsDestroyed shows the
 * blast matching that germ's name, counts the kill and hides all blasts after one second. After
 * the seventh kill the light tool is greyed, disabled and sent back to its start, and the shower
 * becomes usable with its hint gesture.
 */
using UnityEngine;

public class GermsLight : MonoBehaviour 
{
	public GameObject lightParent;
	 
	public GameObject[]blast;

	public GameObject gesture;

	public GameObject shower;
	public UITexture showerTex;

	public GameObject showerGesture;

	private GameObject otherGerm;
	/// <summary>
	/// Incremented once per GermsDestroyed call; BlastFinished ends the step when it exceeds 6,
	/// that is on the seventh kill.
	/// </summary>
	private int germsCounter;

	private Vector3 initialPos;
	
	// Use this for initialization
	void Start () 
	{
		// Captured once so the light tool can tween back here when all germs are gone.
		initialPos = new Vector3(lightParent.gameObject.transform.position.x,lightParent.gameObject.transform.position.y,lightParent.gameObject.transform.position.z);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnLaserPresed()
	{
		SoundManager.Instance.PlayLazerSound();

		gesture.SetActive(false);

		GetComponent<UITexture>().enabled = true;
	}
	
	public void OnLaserReleased()
	{
		SoundManager.Instance.StopInGameLoop();

		GetComponent<UITexture>().enabled = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Germs")
		{
			// Only the latest germ is tracked, so entering another one replaces it: the one before stops
			// spinning and its timer starts again for this one.
			if(otherGerm != null)
				otherGerm.GetComponent<TweenRotation>().enabled = false;

			other.gameObject.GetComponent<TweenRotation>().PlayForward();
			
			otherGerm = other.gameObject;
			
			// Cancelling first keeps a single 2-second countdown, restarted for each germ entered.
			CancelInvoke("OnGermsFinished");
			Invoke("OnGermsFinished",2f);
		}
	}
	
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Germs")
		{
			other.gameObject.GetComponent<TweenRotation>().enabled = false;
			
			// Leaving the tracked germ cancels every pending Invoke on this component, including a
			// queued BlastFinished; leaving any germ hides any blast.
			if(other.gameObject == otherGerm)
				CancelInvoke();
			
			for(int i = 0; i < blast.Length;i++)
			{
				blast[i].SetActive(false);
			}
		}
	}
	
	void OnGermsFinished()
	{
		otherGerm.GetComponent<TweenScale>().PlayForward();

		otherGerm.GetComponent<BoxCollider>().enabled = false;
	}

	public void GermsDestroyed()
	{
		SoundManager.Instance.PlayGermKillingSound();

		// Names "1" to "7" map to blast indices 0 to 6; any other name shows no blast but is still
		// counted.
		if(otherGerm.name == "1")
		{
			blast[0].SetActive(true);
		}
		else if(otherGerm.name == "2")
		{
			blast[1].SetActive(true);
		}
		else if(otherGerm.name == "3")
		{
			blast[2].SetActive(true);
		}
		else if(otherGerm.name == "4")
		{
			blast[3].SetActive(true);
		}
		else if(otherGerm.name == "5")
		{
			blast[4].SetActive(true);
		}
		else if(otherGerm.name == "6")
		{
			blast[5].SetActive(true);
		}
		else if(otherGerm.name == "7")
		{
			blast[6].SetActive(true);
		}

		germsCounter++;

		Invoke("BlastFinished",1f);
	}

	void BlastFinished()
	{
		for(int i = 0; i < blast.Length;i++)
		{
			blast[i].SetActive(false);
		}

		if(germsCounter > 6)
		{
			SoundManager.Instance.StopInGameLoop();

			lightParent.GetComponent<BoxCollider>().enabled = false;
			
			lightParent.GetComponent<UIDragObject>().enabled = false;
			
			lightParent.GetComponent<ToolController>().enabled = false;

			lightParent.GetComponent<UITexture>().color = Color.gray;

			// worldSpace is true because initialPos came from transform.position, not
			// localPosition.
			TweenPosition.Begin(lightParent.gameObject,0.7f,initialPos,true);

			showerTex.color = Color.white;

			shower.GetComponent<BoxCollider>().enabled = true;
			
			shower.GetComponent<TweenScale>().PlayForward();

			showerGesture.SetActive(true);

			GetComponent<UITexture>().enabled = false;

			EmitShineParticles.Instance.EmitTheParticles();
		}
	}
}
