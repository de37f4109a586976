/*
 * Places draggable fruit slices onto a character's left and right eye markers. Pressing a fruit
 * hides the hint gesture and stops the second TweenScale on each entry in fruits. A fruit entering
 * an eye trigger locks itself, tweens onto the marker and writes itself into that eye's field on
 * every EyeFruit in allFruits, so any instance can reach both placed fruits. When GameManager's
 * fruitsCounter passes 1, the other fruits are greyed and disabled. Three seconds later
 * OnFruitFinished drops the pair under gravity and shows the next button, and OnNextItem hides two
 * fruits 1.5 seconds after that.
 */
using UnityEngine;

public class EyeFruit : MonoBehaviour
{
	/// <summary>
	/// Each entry's object needs at least two TweenScale components: OnPress disables index 1, and
	/// landing plays index 0 on the fruit itself; entries 0 to 2 are also used by OnFruitFinished
	/// and OnNextItem.
	/// </summary>
	public TweenScale[]fruits;
	public GameObject nextButton;
	public GameObject gesture;

	/// <summary>
	/// Filled on every instance by the fruit that lands on that eye, so OnFruitFinished works from
	/// whichever instance invokes it.
	/// </summary>
	public GameObject rightEyeFruit,leftEyeFruit;
	 
	public GameObject[]allFruits;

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

			for(int i = 0; i < fruits.Length; i++)
				fruits[i].GetComponents<TweenScale>()[1].enabled = false;
		}
		else
		{

		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Left Eye Check.
		if(other.gameObject.tag == "LeftEye")
		{
			GameManager.Instance.fruitsCounter++;

			GetComponent<UITexture>().MakePixelPerfect();

			other.gameObject.SetActive(false);

			GetComponent<BoxCollider>().enabled = false;

			GetComponent<UIDragObject>().enabled = false;

			GetComponent<ToolController>().enabled = false;

			if(GameManager.Instance.characterSelectionIndex == 1)
			{
				// For character 1 the fruit gets a small nudge: a marker at (1.00, 2.00) sends it
				// to (1.02, 2.05), with z forced to 0.
				Vector3 offset = new Vector3(other.gameObject.transform.position.x + 0.02f,other.gameObject.transform.position.y + 0.05f,0f);

				TweenPosition.Begin(gameObject,0.5f,offset,true);
			}
			else
				TweenPosition.Begin(gameObject,0.5f,other.gameObject.transform.position,true);

			gameObject.GetComponents<TweenScale>()[0].PlayForward();

			leftEyeFruit = gameObject;

			for(int i = 0; i < allFruits.Length;i++)
			{
				allFruits[i].GetComponent<EyeFruit>().leftEyeFruit = leftEyeFruit;
			}

			// The counter is shared by both eye branches, so the second landing of any fruit
			// (count 2) ends the step; the placed pair is turned back to white after the greying
			// loop.
			if(GameManager.Instance.fruitsCounter > 1)
			{
				Invoke("OnFruitFinished",3f);

				for(int i = 0; i <allFruits.Length;i++)
				{
					allFruits[i].GetComponent<UITexture>().color = Color.gray;
					allFruits[i].GetComponent<BoxCollider>().enabled = false;
				}
				
				rightEyeFruit.GetComponent<UITexture>().color = Color.white;
				leftEyeFruit.GetComponent<UITexture>().color = Color.white;
			}
		}


		if(other.gameObject.tag == "RightEye")
		{
			GameManager.Instance.fruitsCounter++;

			GetComponent<UITexture>().MakePixelPerfect();
			
			other.gameObject.SetActive(false);
			
			GetComponent<BoxCollider>().enabled = false;
			
			GetComponent<UIDragObject>().enabled = false;
			
			GetComponent<ToolController>().enabled = false;

			if(GameManager.Instance.characterSelectionIndex == 1)
			{

				// The right eye keeps the marker's x and only adds 0.02 to y.
				Vector3 offset = new Vector3(other.gameObject.transform.position.x,other.gameObject.transform.position.y + 0.02f,0f);
				
				TweenPosition.Begin(gameObject,0.5f,offset,true);
			}
			else
				TweenPosition.Begin(gameObject,0.5f,other.gameObject.transform.position,true);
			
			gameObject.GetComponents<TweenScale>()[0].PlayForward();

			rightEyeFruit = gameObject;
			
			for(int i = 0; i < allFruits.Length;i++)
			{
				allFruits[i].GetComponent<EyeFruit>().rightEyeFruit = rightEyeFruit;
			}

			if(GameManager.Instance.fruitsCounter > 1)
			{
				Invoke("OnFruitFinished",3f);

				for(int i = 0; i <allFruits.Length;i++)
				{
					allFruits[i].GetComponent<UITexture>().color = Color.gray;
					allFruits[i].GetComponent<BoxCollider>().enabled = false;
				}
				
				rightEyeFruit.GetComponent<UITexture>().color = Color.white;
				leftEyeFruit.GetComponent<UITexture>().color = Color.white;
			}
		}
	}
	
	void OnFruitFinished()
	{
		rightEyeFruit.gameObject.GetComponent<Rigidbody>().useGravity = true;
		leftEyeFruit.gameObject.GetComponent<Rigidbody>().useGravity = true;

		rightEyeFruit.GetComponent<UITexture>().depth = 10;
		leftEyeFruit.GetComponent<UITexture>().depth = 10;

		fruits[2].gameObject.GetComponent<UITexture>().color = Color.gray;

		nextButton.SetActive(true);
		
		EmitShineParticles.Instance.EmitTheParticles();

		Invoke("OnNextItem",1.5f);
	}

	void OnNextItem()
	{
		fruits[0].gameObject.SetActive(false);
		fruits[1].gameObject.SetActive(false);
	}
}
