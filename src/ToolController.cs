using UnityEngine;

/// <summary>
/// Sends a draggable tool back to where it started when it is let go. The steps turn it off while the
/// tool sits on its target or is sent home by the step itself.
/// </summary>
public class ToolController : MonoBehaviour
{
	private Vector3 initialPos;

	// Use this for initialization
	void Start ()
	{
		initialPos = transform.position;
	}

	void OnPress (bool isPressed)
	{
		// OnPress reaches disabled components too.
		if(!isPressed && enabled)
			TweenPosition.Begin(gameObject,0.5f,initialPos,true);
	}
}
