/*
 * Pops pimples with a draggable tool. NGUI press events swap the two face expressions, and the
 * public press handler hides the hint and fixes the tool's scale at 1. Each "Pimple" collider
 * touched is hidden and counted in GameManager's pimpleCounter. When the count exceeds 3, the tool
 * is greyed, disabled and tweened home, and the cream items turn white and interactive with a
 * second hint.
 */
using UnityEngine;

public class PimplePopper : MonoBehaviour 
{
	private Vector3 initialPos;

	public GameObject pimpleParent;
	public UITexture[]cream;

	public GameObject gesture;
	public GameObject gesture2;

	public GameObject[]expressions;

	// Use this for initialization
	void Start ()
	{
		initialPos = new Vector3(pimpleParent.gameObject.transform.position.x,pimpleParent.gameObject.transform.position.y,pimpleParent.gameObject.transform.position.z);
	}

	void OnPress (bool isPressed)
	{
		if(isPressed)
		{
			expressions[0].SetActive(false);
			expressions[1].SetActive(true);
		}
		else
		{
			expressions[1].SetActive(false);
			expressions[0].SetActive(true);
		}
	}

	public void ONPimplePopperPresed()
	{
		gesture.SetActive(false);

		pimpleParent.gameObject.transform.localScale = new Vector3(1f,1f,1f);
		// The scale is set before the TweenScale is disabled, because disabling it would leave the
		// tool at its mid-tween size.
		pimpleParent.gameObject.GetComponent<TweenScale>().enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Pimple")
		{	
			other.gameObject.SetActive(false);
			SoundManager.Instance.PlayPimpleSound();
			// The counter is on GameManager, not on this component; the fourth pimple (count 4) is
			// the first to pass the test below.
			GameManager.Instance.pimpleCounter++;

			if(GameManager.Instance.pimpleCounter > 3)
			{
				pimpleParent.GetComponent<BoxCollider>().enabled = false;
				
				pimpleParent.GetComponent<UIDragObject>().enabled = false;
				
				pimpleParent.GetComponent<ToolController>().enabled = false;

				GetComponent<UITexture>().color = Color.gray;

				cream[0].color = Color.white;
				cream[1].color = Color.white;

				cream[1].gameObject.GetComponent<BoxCollider>().enabled = true;
				cream[0].gameObject.GetComponent<TweenScale>().enabled = true;

				TweenPosition.Begin(pimpleParent.gameObject,0.7f,initialPos,true);

				gesture2.SetActive(true);


				expressions[1].SetActive(false);
				expressions[0].SetActive(true);

				EmitShineParticles.Instance.EmitTheParticles();
			}
		}
	}
}
