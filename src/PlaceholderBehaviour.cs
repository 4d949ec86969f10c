/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class PlaceholderBehaviour : MonoBehaviour
{
    void Update()
    {
        
    }

    void Start()
    {
        
    }
}
