/*
 * Destroys any object whose 2D collider enters this trigger, whatever its tag.
 */
using UnityEngine;

public class CCCleanUp : MonoBehaviour
{

	public ClamCatch gameScript;
	void OnTriggerEnter2D(Collider2D other)
	{
		Destroy (other.gameObject);
	}
}
