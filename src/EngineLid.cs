/*
 * Declares a rotation speed and an empty Update.
 */
using UnityEngine;

public class EngineLid : MonoBehaviour
{
	float engineRotationSpeed = 0.1f;
	private void Update () 
	{

	}
}
