// Stand-in for the outside MouseLook script that StartCamera and Player enable: while enabled it turns
// its object by the mouse axes, one degree per unit.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    float yaw, pitch;

    void Update()
    {
        yaw += Input.GetAxis("Mouse X");
        pitch += Input.GetAxis("Mouse Y");
        transform.rotation = Quaternion.Euler(-pitch, yaw, 0);
    }
}
