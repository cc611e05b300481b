/*
 * Spins Objet3D about its local z axis at 50.5 degrees per second, and turns this object about its
 * own up axis while one finger drags horizontally.
 */
using UnityEngine;

public class Rotation_GO : MonoBehaviour
{
    public GameObject Objet3D;

    void Update()
    {

        Objet3D.transform.Rotate(0, 0, 50.5f * Time.deltaTime);
        if (Input.touchCount == 1)
        {
            var rotX = -Input.touches[0].deltaPosition.x;
            transform.rotation *= Quaternion.AngleAxis(
                rotX * 0.2f, Vector3.up);


        }
    }

}
