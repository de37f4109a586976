using System;
using UnityEngine;

/// <summary>
/// What NGUI and the physics do in the game: presses on a tool, trigger messages while it is moved over
/// its targets, and the frames in between.
/// </summary>
public static class Player
{
	private static GameObject pressed;

	// NGUI presses only an active object whose collider is on.
	public static void Press (GameObject tool)
	{
		if(Touchable(tool))
		{
			pressed = tool;
			tool.SendMessage("OnPress", true);
		}
	}

	public static void Release ()
	{
		if(pressed != null)
			pressed.SendMessage("OnPress", false);
		pressed = null;
	}

	// Moves the pressed tool onto the target, and the receiver's collider enters the target's.
	public static void Enter (Component receiver, GameObject target)
	{
		if(pressed != null)
			pressed.transform.position = target.transform.position;
		Trigger(receiver, target, "OnTriggerEnter");
	}

	// Holds the receiver on the target: OnTriggerStay every physics frame.
	public static void Stay (Component receiver, GameObject target, float seconds)
	{
		for(int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
		{
			Trigger(receiver, target, "OnTriggerStay");
			Engine.Run(Time.deltaTime);
		}
	}

	// Presses the tool, moves it onto the target, holds it there for the given time and lets go.
	public static void Use (GameObject tool, Component receiver, GameObject target, float seconds)
	{
		Press(tool);
		Enter(receiver, target);
		Stay(receiver, target, seconds);
		Release();
	}

	public static void Exit (Component receiver, GameObject target)
	{
		Trigger(receiver, target, "OnTriggerExit");
	}

	public static void Wait (float seconds)
	{
		Engine.Run(seconds);
	}

	// Triggers pass only between active objects whose colliders are on.
	static void Trigger (Component receiver, GameObject target, string message)
	{
		if(Touchable(receiver.gameObject) && Touchable(target))
			receiver.gameObject.SendMessage(message, target.GetComponent<Collider>());
	}

	static bool Touchable (GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		return go.activeSelf && (collider == null || collider.enabled);
	}
}
