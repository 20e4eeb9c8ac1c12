/*
 * Moves the camera toward the target each frame, keeping the offset measured at Start.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public float lerpSpeed = 1;
    public Transform target;
    private Vector3 offset;
    private Vector3 targetPos;

    private void Start()
    {
        if(target == null)
        {
            return;
        }
        offset = transform.position - target.position;
    }

    private void Update()
    {
        if (target == null)
        {
            return;
        }

        targetPos = target.position + offset;
        // Lerps by lerpSpeed times deltaTime: at speed 1 and 60 frames a second, each frame closes
        // about a sixtieth of the remaining gap.
        transform.position = Vector3.Lerp(transform.position, targetPos, lerpSpeed * Time.deltaTime);
        
    }

}
