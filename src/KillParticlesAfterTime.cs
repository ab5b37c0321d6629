/*
 * Stops the ParticleSystem on this object killAfterSeconds after Start (60 by default); the object
 * itself stays.
 */
using UnityEngine;
using System.Collections;

public class KillParticlesAfterTime : MonoBehaviour {

	public float killAfterSeconds = 60;
	// Use this for initialization
	void Start () {
		StartCoroutine(KillAfterSeconds());
	}

	IEnumerator KillAfterSeconds() {
		yield return new WaitForSeconds(killAfterSeconds);
		GetComponent<ParticleSystem>().Stop();
	}
}
