/*
 * Orbits this object around the character about the z axis, at a speed shared by every instance;
 * at 150 degrees a second, one orbit takes 2.4 seconds.
 */
using UnityEngine;

public class RotateAroundCharacter : MonoBehaviour
{
    public Transform character; 
    public static float rotationSpeed = 150.0f;

    void Update()
    {
        transform.RotateAround(character.position, Vector3.forward, rotationSpeed * Time.deltaTime);
    }

    public static void ResetrotationSpeed()
    {
        rotationSpeed = 150.0f;
    }


}
