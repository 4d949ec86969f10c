using System.Security.Cryptography.X509Certificates;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Security
{
    /// <summary>
    /// Apple receipt parser, parses Apple Store receipt.
    /// </summary>
    public class AppleReceiptParser
    {
    }
}
