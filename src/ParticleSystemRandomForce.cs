/*
 * Every delay seconds, starting after one delay, replaces the attached particle system's force
 * over lifetime with a random vector whose axes each come from their own range.
 */
using UnityEngine;

public class ParticleSystemRandomForce : MonoBehaviour
{
	public float zMin;
	public float zMax;
	public float xMin = -3;
	public float xMax = 3;
	public float yMin = 1;
	public float yMax = 1;
	public float delay = 5;

	void NewForce()
	{
		var ps = GetComponent<ParticleSystem>();
		var fol = ps.forceOverLifetime; 
		fol.x = Random.Range(xMin,xMax);
        fol.y = Random.Range(yMin, yMax);
        // zMin and zMax both default to zero, so the z force stays 0 unless they are set.
        fol.z = Random.Range(zMin, zMax);
    }
 
    void Start()
    {
        InvokeRepeating("NewForce", delay, delay);
    }     
}
