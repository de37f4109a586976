/*
 * Runs the laser that clears blackheads. While pressed, the beam texture is visible. Entering a
 * blackhead starts its TweenAlpha fade, switches the face expression and shows particles, and
 * leaving pauses the fade and hides the particles. Once a touched blackhead's alpha drops below
 * 0.02, the tool is greyed, disabled and tweened home, the blackhead hidden, and one second later
 * the next containers are shown.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
	private Vector3 initialPos;

	public GameObject gesture;
	public GameObject laserParent;

	public GameObject[]expressions;

	public TweenPosition container1;
	public GameObject container2;

	public GameObject particals;
	// Use this for initialization
	void Start ()
	{
		// World position the laser tool returns to when the step ends.
		initialPos = new Vector3(laserParent.gameObject.transform.position.x,laserParent.gameObject.transform.position.y,laserParent.gameObject.transform.position.z);
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

	public void OnLaserPresed()
	{
		SoundManager.Instance.PlayLazerSound();

		gesture.SetActive(false);

		// Disabling a TweenScale leaves whatever scale it last reached, so the scale is pinned to
		// 1 first.
		laserParent.gameObject.transform.localScale = new Vector3(1f,1f,1f);
		laserParent.GetComponent<TweenScale>().enabled = false;

		GetComponent<UITexture>().enabled = true;
	}

	public void OnLaserReleased()
	{
		SoundManager.Instance.StopInGameLoop();

		GetComponent<UITexture>().enabled = false;
	}
	
	void OnTriggerStay(Collider other)
	{
		// Stay is used because the fade runs over many frames; the alpha test repeats until it
		// falls under 0.02.
		if(other.gameObject.tag == "BlackHeads" && other.gameObject.GetComponent<UITexture>().alpha < 0.02f)
		{
			SoundManager.Instance.StopInGameLoop();

			laserParent.GetComponent<BoxCollider>().enabled = false;
			
			laserParent.GetComponent<UIDragObject>().enabled = false;
			
			laserParent.GetComponent<ToolController>().enabled = false;

			laserParent.GetComponent<UITexture>().color = Color.gray;
			
			TweenPosition.Begin(laserParent.gameObject,0.7f,initialPos,true);

			GetComponent<UITexture>().enabled = false;

			other.gameObject.SetActive(false);

			expressions[1].SetActive(false);
			expressions[0].SetActive(true);

			particals.SetActive(false);

			EmitShineParticles.Instance.EmitTheParticles();
			
			Invoke("OnLaserFinished",1f);
		}
	}

	void OnLaserFinished()
	{
		container1.PlayForward();
		container2.SetActive(true);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "BlackHeads")
		{
			other.gameObject.GetComponent<TweenAlpha>().PlayForward();

			expressions[0].SetActive(false);
			expressions[1].SetActive(true);

			particals.SetActive(true);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "BlackHeads")
		{
			// Disabling the tween leaves the blackhead at the alpha it had reached when the beam
			// moved off.
			other.gameObject.GetComponent<TweenAlpha>().enabled = false;

			particals.SetActive(false);
		}
	}
}
