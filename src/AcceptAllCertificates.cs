/*
 * Decides whether a server certificate passes for a UnityWebRequest by parsing the raw bytes and
 * building an X509 chain from it. Null, empty or unparseable data is rejected.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;

public class AcceptAllCertificates : CertificateHandler
{
    protected override bool ValidateCertificate(byte[] certificateData)
    {
        if (certificateData == null || certificateData.Length == 0)
        {
            return false;
        }

        try
        {
            X509Certificate2 certificate = new X509Certificate2(certificateData);
            using (X509Chain chain = new X509Chain())
            {
                // Build returns false when the chain cannot be completed or fails the default
                // chain policy.
                return chain.Build(certificate);
            }
        }
        catch (CryptographicException)
        {
            return false;
        }
    }
}
