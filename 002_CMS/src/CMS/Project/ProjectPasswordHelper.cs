using System.Security.Cryptography;
using System.Text;

namespace CMS.Project;

/// <summary>
/// Encrypts UTF-8 text with PKCS#1 v1.5 padding and returns Base64. Decrypt reverses this with the
/// same shared key instance.
/// </summary>
public static class ProjectPasswordHelper
{
    private static string Rsa2048PublicKey =
        "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAjFHjDawuWHNlkFgsX6Cq\r\nqi1l7ZpSUtozsb7QdaW0VwknvAg/q+BFHRlryp9ifoeDwUkSOAniUjOoxYIBEFzf\r\n/x2H4xq1ZPEDL34ULxoSttVqEwOdYnnkhgTKzkqvuSawxIMxLuTBoG3BfB5kp9Ly\r\nf9ojluCNndEYJ1YO85vivcYCDkCsMph5JxibdxKMKcoIMDHWAi4cB7IVu2O4kmJC\r\nB86+ntrOlCxbuQ6dbARHhMXHSnW/lXi+wKmok15xyE4Zc8sulO0XDwY3Qpp5qyvG\r\npQsR2NaJ3e9Ars8wr6apcdEElG5AA1Ng+UM7ZAJl/GcgZ/Gx/dkRgO2wWX05hgX1\r\n6QIDAQAB";

    private static string Rsa2048PrivateKey =
        "<RSA_2048_PRIVATE_KEY_PKCS8_BASE64>";

    private static readonly RSACryptoServiceProvider rsa;

    static ProjectPasswordHelper()
    {
        // Both keys load once in the static constructor. If an import fails, every use of the type
        // throws TypeInitializationException.
        rsa = new RSACryptoServiceProvider(2048);

        rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(Rsa2048PublicKey), out _);
        rsa.ImportPkcs8PrivateKey(Convert.FromBase64String(Rsa2048PrivateKey), out _);
    }

    /// <summary>
    /// With a 2048-bit key and PKCS#1 padding, the UTF-8 input can be at most 245 bytes; longer
    /// values throw.
    /// </summary>
    public static string Encrypt(string value)
    {
        var data = Encoding.UTF8.GetBytes(value);
        var bytesEncrypt = rsa.Encrypt(data, RSAEncryptionPadding.Pkcs1);
        return Convert.ToBase64String(bytesEncrypt);
    }

    public static string Decrypt(string value)
    {
        var data = Convert.FromBase64String(value);
        var bytesDecrypt = rsa.Decrypt(data, RSAEncryptionPadding.Pkcs1);
        return Encoding.UTF8.GetString(bytesDecrypt);
    }
}
