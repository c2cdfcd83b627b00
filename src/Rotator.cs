/*
 * Spins its object about its own up axis at fSpeed degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	public float fSpeed = 1f;

	private void Update()
	{
		transform.Rotate(fSpeed * Vector3.up * Time.deltaTime);
	}
}
