/// <summary>
/// Exposes one compile-time string constant, EncodedKey, which is inlined wherever it is
/// referenced.
/// </summary>
public static class ClientKeys
{
    public const string EncodedKey = "YOUR_PLAY_GAMES_ID";
}
