/*
 * Flickers a 2D light forever. A coroutine started in Start cycles through five pairs of on and
 * off durations set in the Inspector, then starts over.
 */
using System.Collections;
using UnityEngine;

public class TitilarLuzScript : MonoBehaviour
{
	[SerializeField] private float tiempoEncendido;
	[SerializeField] private float tiempoEncendido2;
	[SerializeField] private float tiempoEncendido3;
	[SerializeField] private float tiempoEncendido4;
	[SerializeField] private float tiempoEncendido5;
	[SerializeField] private float tiempoApagado;
	[SerializeField] private float tiempoApagado2;
	[SerializeField] private float tiempoApagado3;
	[SerializeField] private float tiempoApagado4;
	[SerializeField] private float tiempoApagado5;

	/// <summary>
	/// This is the Universal render pipeline's experimental Light2D, fetched from the same object
	/// in Start.
	/// </summary>
	private UnityEngine.Experimental.Rendering.Universal.Light2D lightObject;

	void Start()
	{
		lightObject = gameObject.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>();

		StartCoroutine(Waiter());

	}

	IEnumerator Waiter()
	{
		// One cycle lasts the sum of all ten durations; for example, each set to 0.1 gives a
		// one-second loop. The loop ends only when the coroutine stops with its object.
		while (true)
		{
			lightObject.enabled = true;
			yield return new WaitForSeconds(tiempoEncendido);
			lightObject.enabled = false;
			yield return new WaitForSeconds(tiempoApagado);
			lightObject.enabled = true;
			yield return new WaitForSeconds(tiempoEncendido2);
			lightObject.enabled = false;
			yield return new WaitForSeconds(tiempoApagado2);
			lightObject.enabled = true;
			yield return new WaitForSeconds(tiempoEncendido3);
			lightObject.enabled = false;
			yield return new WaitForSeconds(tiempoApagado3);
			lightObject.enabled = true;
			yield return new WaitForSeconds(tiempoEncendido4);
			lightObject.enabled = false;
			yield return new WaitForSeconds(tiempoApagado4);
			lightObject.enabled = true;
			yield return new WaitForSeconds(tiempoEncendido5);
			lightObject.enabled = false;
			yield return new WaitForSeconds(tiempoApagado5);
		}
	}
}
