/*
 * Drives a TextMesh label drawn on a chosen sorting layer and order. Awake caches the TextMesh and
 * its starting color, Start applies SortingLayerName and SortingOrder to the MeshRenderer, and
 * disabling the object clears its text.
 */
using TMPro;
using UnityEngine;

public class StatusLabel : MonoBehaviour
{
    public string SortingLayerName = "DamageNumber";
    public int SortingOrder = 5;
    public bool isShow = true;

    private TextMesh tmPro;
    private Color originTextColor;

    private void OnDisable()
    {
        tmPro.text = "";
    }
    void Start()
    {
        MeshRenderer mesh = this.GetComponent<MeshRenderer>();
        mesh.sortingLayerName = SortingLayerName;
        mesh.sortingOrder = SortingOrder;
    }

    private void Awake()
    {
        tmPro = GetComponent<TextMesh>();
        originTextColor = tmPro.color;
    }
    /// <summary>
    /// SetText, SetMessage and DisplayText all do the same thing: they set the text only while
    /// isShow is true.
    /// </summary>
    public void SetText(string message)
    {
        if (isShow)
        {
            tmPro.text = message;
        }
    }
    public void SetMessage(string message)
    {
        if (isShow)
        {
            tmPro.text = message;
        }
    }
    public void DisplayText(string message)
    {
        if (isShow)
        {
            tmPro.text = message;
        }
    }

    public void RestoreColor()
    {
        tmPro.color = originTextColor;
    }
    public void SetColorPresetA()
    {
        tmPro.color = new Color(-9974f, -6161f, 9183f, -5409f);
    }
    public void SetColorPresetB()
    {
        tmPro.color = new Color(-5441f, -2153f, 5478f, 4808f);
    }
    public void SetColorPresetC()
    {
        tmPro.color = new Color(1073f, 1803f, -7199f, -8442f);
    }
    /// <summary>
    /// Sets the RGB to white and makes the color fully transparent; RestoreColor brings back the
    /// color cached in Awake.
    /// </summary>
    public void Hide()
    {
        tmPro.color = new Color(1, 1, 1, 0);
    }
}
