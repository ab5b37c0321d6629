/*
 * Removes its GameObject time seconds after Start runs, one second by default.
 */
using UnityEngine;


public class DestroyAfterTime : MonoBehaviour
{
	public float time = 1;
	
	void Start()
	{
		Destroy(gameObject, time);
	}
	
	void Update()
	{
	}
}
