/// <summary>
/// A card of a table as the lobby passes it along with a table switch (Holdem_ChangeShowT2). No
/// member of it is read.
/// </summary>
public class Card2
{
}
