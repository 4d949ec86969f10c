namespace UnityEngine.Purchasing.Security {
    /// <summary>
    /// Declared static, so it cannot be instantiated and holds only static members.
    /// </summary>
    public static class Obfuscator {
    }
}
