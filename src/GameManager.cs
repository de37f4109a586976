using UnityEngine;

/// <summary>
/// The game's counters and the chosen character, shared by every step through Instance.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public int fruitsCounter;
	public int pimpleCounter;

	public int characterSelectionIndex;

	void Awake ()
	{
		Instance = this;
	}
}
