namespace TALRAREL
{
    /// <summary>
    /// Information popup. Callers import it with "using static" and use none of its members yet.
    /// </summary>
    public class InfoPopup : Graphic_PopUp
    {
    }
}
