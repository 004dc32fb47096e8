using UnityEngine;

public class Diplomat : MonoBehaviour
{
	// Zero or above counts as a good hit, below zero as a bad one.
	public int score = 1;

	// Called by the engine when the player clicks this diplomat.
	private void OnMouseDown()
	{
		SendMessageUpwards("DiplomatClicked", this);
	}

	public void Slaped()
	{
		SendMessageUpwards("ChangeScore", score);
	}
}
