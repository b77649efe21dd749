/*
 * Shows a visual cue while an object tagged Player is inside this 2D trigger and the station is
 * not marked in use. Machine sets InUse for the time it is processing.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
	[Header("Visual Cue")]
	[SerializeField] private GameObject visualCue;

	private bool playerInRange;
	private bool _inUse;

	/// <summary>
	/// Write-only. The cue is re-evaluated from this flag on every frame in Update.
	/// </summary>
	public bool InUse { set => _inUse = value; }
	private void Awake()
	{
		playerInRange = false;
		visualCue.SetActive(false);
	}

	private void Update()
	{
		if (playerInRange && !_inUse)
			visualCue.SetActive(true);
		else
			visualCue.SetActive(false);
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "Player")
			playerInRange = true;

	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "Player")
			playerInRange = false;
	}
}
