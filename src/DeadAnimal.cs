/*
 * Runs on a dead animal. Fifteen seconds after Start it is slowed, loses its box collider and is
 * destroyed 3 seconds later. A touching player can open the eat button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeadAnimal : MonoBehaviour 
{
	public GameObject Player;
	private bool isEating;

	void Start () 
	{
		Player = GameObject.Find ("Player");
		Invoke ("DestroyObject",15.0f);
	}
	
	private void DestroyObject()
	{
		
		this.GetComponent<Rigidbody> ().drag = 15.0f;
		this.GetComponent<BoxCollider> ().enabled = false;

		Destroy (gameObject, 3.0f);		
	}
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals ("Player")) 
		{
			if (!FPSController.isEating) {
                // Passing true includes inactive children, so the hidden button is still found and
                // can be switched on.
                GameObject.Find ("EatAnimBtn").GetComponentsInChildren<Button> (true) [0].gameObject.SetActive (true);
			}

			isEating = FPSController.isEating;

		}
	}
}
