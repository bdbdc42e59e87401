/*
 * Pans the camera horizontally toward the player each frame, with speed proportional to the gap.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform player;
    [Range(0, 10)] public float cameraPanSpeed;

    private void Update()
    {
        float distance = player.position.x - transform.position.x;
        // The 1-unit dead zone stops jitter. For example, a gap of 4 at speed 2 and a delta of
        // 0.016 moves the camera 0.128 units.
        if (Mathf.Abs(distance) > 1)
        {
            transform.Translate(Vector3.right * distance * cameraPanSpeed * Time.smoothDeltaTime);
        }
    }
}
