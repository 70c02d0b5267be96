/*
 * Spins the object about its own up axis at speed degrees per second, so the default 720 gives two
 * turns per second.
 */
using UnityEngine;

public class Autorotation : MonoBehaviour 
{
	public float speed = 720;
	
	void Update () 
	{
		transform.Rotate (Vector3.up * speed * Time.deltaTime);
	}
}
