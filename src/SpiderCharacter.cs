using System;
using UnityEngine;

public class SpiderCharacter : MonoBehaviour
{
	/// <summary>
	/// Turns the spider to the velocity and moves it by velocity per second.
	/// </summary>
	public void Move(Vector3 velocity)
	{
		if (velocity != Vector3.zero) {
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, (float)(Math.Atan2 (velocity.x, velocity.z) * 180 / Math.PI), transform.eulerAngles.z);
		}
		transform.position += velocity * Time.deltaTime;
	}
}
