/*
 * Keeps a world-space canvas facing the same way as the main camera, and picks up the current main
 * camera again whenever the stored reference becomes null.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour 
{
	public Camera m_Camera;

	void Start()
	{
		m_Camera = Camera.main;
		GetComponent<Canvas>().worldCamera = m_Camera;
	}
	
	void Update()
	{
		if(m_Camera == null)
		{
			m_Camera = Camera.main;
			GetComponent<Canvas>().worldCamera = m_Camera;
		}
		else
			transform.LookAt(transform.position+(m_Camera.transform.rotation*Vector3.forward),
				m_Camera.transform.rotation*Vector3.up);
	}
}
