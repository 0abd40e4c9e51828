/*
 * On a mouse click, pushes the attached Rigidbody backwards with a fixed force and turns on its
 * gravity.
 */
using UnityEngine;

public class Force : MonoBehaviour
{

    private Rigidbody rigidbody;



 


    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
    }

    void OnMouseDown()
    {
        rigidbody.AddForce(-transform.forward * 600);
        rigidbody.useGravity = true;
    }


}
