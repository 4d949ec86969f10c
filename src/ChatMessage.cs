/// <summary>
/// One chat line of a table: the sender's nick (or the system name) and the text.
/// </summary>
public class ChatMessage
{
    public string Name;
    public string Text;
}
