/*
 * Turns the object by adding mouse movement, scaled by cameraRotation, to a stored angle each
 * physics step; Y movement tilts and X movement turns, and input is ignored during
 * ExitController's fade.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField]
    private float cameraRotation;

    private Transform _transform;

    Vector3 rot;

    void Awake()
    {
        _transform = transform;
    }


    void FixedUpdate()
    {
        if (!ExitController._isLoading)
        {
            rot.x += -Input.GetAxis("Mouse Y") * cameraRotation;
            rot.y += Input.GetAxis("Mouse X") * cameraRotation;

            _transform.localEulerAngles = rot;
        }
    }

}
