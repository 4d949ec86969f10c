/*
 * While the left mouse button is held, each frame moves the next particle system in the ring to
 * the mouse position and plays it, starting with element 1.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem[] particles;

    private int index = 0;

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            index = (index + 1) % particles.Length;
            particles[index].gameObject.transform.position = Input.mousePosition;
            particles[index].Play();
        }
    }
}
