/*
 * Keeps the camera's viewport at targetAspect by shrinking it to a centered rectangle, and
 * recomputes it whenever the screen size changes.
 */
using UnityEngine;

public class LetterboxCamera : MonoBehaviour
{
    public float targetAspect = 16f / 9f;

    /// <summary>
    /// These start at 0, so the first Update also recomputes the rect and stores the real size.
    /// </summary>
    private int lastScreenWidth;
    private int lastScreenHeight;

    private void Start()
    {
        AdjustCameraRect();
    }

    private void Update()
    {
        if (Screen.width != lastScreenWidth || Screen.height != lastScreenHeight)
        {
            AdjustCameraRect();

            lastScreenWidth = Screen.width;
            lastScreenHeight = Screen.height;
        }
    }
    private void AdjustCameraRect()
    {
        // This is the ratio of the screen aspect to the target: a 4:3 screen with a 16:9 target
        // gives 1.333 / 1.778 = 0.75.
        float currentAspect = (float)Screen.width / Screen.height / targetAspect;

        // Requires a Camera on the same GameObject.
        Camera camera = GetComponent<Camera>();

        // Below 1 the screen is relatively taller, so full width is kept and the height becomes,
        // for example, 0.75 with y = 0.125, leaving equal bands above and below.
        if (currentAspect < 1.0f)
        {
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = currentAspect;
            rect.x = 0;
            rect.y = (1.0f - currentAspect) / 2.0f;

            camera.rect = rect;
        }
        else
        {
            // At 1 or more the height stays full and the width shrinks to 1/currentAspect,
            // centered horizontally by x.
            float scaleWidth = 1.0f / currentAspect;

            Rect rect = camera.rect;

            rect.width = scaleWidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scaleWidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }
    }
}
