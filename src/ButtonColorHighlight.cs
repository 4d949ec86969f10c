/*
 * Tints the button's Image with pressedColor while a pointer is held down on it, and restores the
 * colour captured at Start when the pointer clicks or leaves. The isPressed flag makes repeated
 * down events within one press apply the tint only once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonColorHighlight : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerClickHandler
{
    public Button button;

    private Image buttonImage;

    [SerializeField]
    private Color normalColor;

    [SerializeField]
    private Color pressedColor;

    private bool isPressed;

    private void Start()
    {
        buttonImage = button.GetComponent<Image>();
        // Overwrites any serialized normalColor, so the restore colour is whatever the Image
        // showed at Start.
        normalColor = buttonImage.color;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        isPressed = false;
        buttonImage.color = normalColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPressed = false;
        buttonImage.color = normalColor;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (buttonImage != null && !isPressed)
        {
            isPressed = true;
            buttonImage.color = pressedColor;
        }
    }
}
