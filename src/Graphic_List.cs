/// <summary>
/// The pooled list used by the debug window; all behaviour comes from Graphic_ListTemplate.
/// </summary>
public class Graphic_List : Graphic_ListTemplate
{
}
