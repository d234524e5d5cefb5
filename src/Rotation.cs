/*
 * Spins the object about its local up axis at speed degrees per second.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float speed = 1.0f;

	void Update ()
    {
        transform.rotation *= Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.up);
	}
}
