/*
 * Empty MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class CalculateStats : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
