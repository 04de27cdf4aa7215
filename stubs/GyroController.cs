// Stand-in for the outside GyroController script that StartCamera and Player enable on Android: while
// enabled it sets its object's rotation from the gyro's attitude.
using UnityEngine;

public class GyroController : MonoBehaviour
{
    void Update()
    {
        transform.rotation = Input.gyro.attitude;
    }
}
