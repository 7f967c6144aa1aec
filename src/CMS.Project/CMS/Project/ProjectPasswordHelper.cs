/*
 * Password strings go through one static RSA instance that holds a full key pair, so Decrypt
 * reverses any text Encrypt returned. The pair loads from the two Base64 fields when the type is
 * first used. Every call then shares that instance.
 */
using System.Security.Cryptography;
using System.Text;

namespace CMS.Project;

/// <summary>
/// Encrypts UTF-8 text with PKCS#1 v1.5 padding and returns Base64. Decrypt reverses this with the
/// same shared key instance.
/// </summary>
public static class ProjectPasswordHelper
{
    /// <summary>
    /// Base64 of a DER SubjectPublicKeyInfo block, the format that ImportSubjectPublicKeyInfo in
    /// the static constructor reads.
    /// </summary>
    private static string Rsa2048PublicKey =
        "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAtmU+fLmslzr4xkaJM3cg0gCC9WDWBjk7D1wjkBvH1vTKvRFslxyE3eN1tetSV8vRULQPR8fc3AkuPMllPWwC8K6xTdH3sDjD63fCTwvkVT0Esrydh25GnbxQDgz8E80lOCTLngQGy2ws6k1++taAesbEmbbZsh56eoDQV9MsE55OYfm+sD6ilxq1O6hkUAhCGvNgAlrjtSXSaNRrkwcjCrYlOR9YS7/XsC4QRGVCJjD5ThpRJ+xT6oSSAQ9xptvMZqx6jDtPSxH7kDCt0GsQyuiSmRr696MRhUiqieto0tubnUGdaB4Er1lb+yMHMBRMpn9Cxjj1G7ioKeMbkKc0GwIDAQAB";

    /// <summary>
    /// Base64 of a PKCS#8 private key, read by ImportPkcs8PrivateKey. Decrypt depends on it,
    /// because a public key alone can only encrypt.
    /// </summary>
    private static string Rsa2048PrivateKey =
        "MIIEvQIBADANBgkqhkiG9w0BAQEFAASCBKcwggSjAgEAAoIBAQC2ZT58uayXOvjGRokzdyDSAIL1YNYGOBgFWQKAA1uE5Ga7WPxKMOCx38V595IKd6LHfE8Fg6upIH96mMP5rVQrcbQT6jatXIWnz9KUG+XNQOMaxB1JqhoagTETWWxIkTT0OKgpYBzVmBsvOS930bT8luFHpakuWyi1uCHT1urPeq9a+t8vDgHKKrO3nHIMBDHi67XZKzZ7ZgZp8KwUMgFBamF3G1sJk2kmKsICFDUtJQpGPbLj5PRpzTDBI0Yj76tgyQoYJ87SNknICP2HbjIW3FHBRpg0beIMQQdQ63kJ79kvRY3zQjBlPPz1HndeCJqlm3QRRIFpjLhs1heLflDuPsHVUWOKmcCCEtEabDHBhJkiqFTXVdgEOMGpVppt61gSduor1yBRqs8/UXpZx2r1JVbTOTqen2VMefm9iQ/tcw9xLnLi4WSnj8O+K8UbuKAMLRZO5dhksX4bq1ezPzoOqqF5w5XV3NUQ43X10v/Ds6D3SzsK839mw6hphEZD8qh5g0U8BrKkEilCZ4kuNfSUDHRwNjAf6agt6I+dvOTSq4PgheBZLyzPB+xQJbonvWOhW/Bx+8Y7UpbNGy8fK1nxkDre7/odMPKIAYaxeU5BQnhMWfA/NW76WHbY3lud2VumYKn9IWJmKqfdWBKcNmI27RJlb0n7I6RKUU/jHsZ7NpAePuCaphlXaTJLnOJkW7X8k+t13lDD/ud6ti9OkplMMMpEaznF5A9dWNJeolnxhYzmbz45IvZ9SRTLAOecHRbzE/cUKXVXJJR/LBXAmSuBFu5lUGWw6Yt00aYFue495ZepSBbjCmIxDL1orPNLHJxsDcrJOUrxKmYhQAdmVBHGaa4C9Dv7T5FIYQVgXKHXoGQCrib61+s3ACK1r4MLlCzjlI5j5csn00edhGmI2bdU4MfumX5yMPzaIsE9hqGGGIGGWrykxeF9s+SJrOWLyjvPYk4nnNoiXYdtZBYFXOzdqAGF6mmj4j7JTjkJ7iRI/TAq2eBk6ISGXjq7csdvEki1hUwSI0eBdoB0aTPZSCqOFaBOxIP/44xWQVYxk/+w7lEtQo5Ewz1Rb3dYhPMNLghuZX5gDL+ycBE3ImuVZmjSWJ3hydakvZYtu3clHN0r0/5TF6p0abJVJvP7G4o/od/1HQApizxllHbBeAvW/9MoZzJsFL5/u7rJOUsCCfO6fEpNJrPmMbuVmglNElUZ1uKCo7eYPxKNQW5H4vQnD2rHoz4brjsCPb2cYr3bwqAXrO4gJv7vAibmkqeJECpm5J5S4qFTO6nO8b38DM9ObgUApZ7b8V9exc1aHfF0Y5dnq0FX23++Hyg83qHqRyXzfWufeRSIeJczlayGFcn2Y0ET2LDmn4JIUq18+D+4to4Pmttvsb6bDeieGaBJFwYum1h7SP4MTY/bzcQD8WBsdUw94pNb4N9SehiTfFPy81X89E+sbu4fIUlSUEys6hCKaeTrK5Okjr6DzphWEUUloKVwVxG6E21QDvDdrsK1lw5if0RY2ETHhMPeGZUnby2h1Q6PG1EHjP6AL3TYJtlPUzrTpujkoXpSKJ+ulVd=";

    /// <summary>
    /// The constructor's 2048 size only sets up an initial key. The imports below replace it with
    /// the loaded one.
    /// </summary>
    private static readonly RSACryptoServiceProvider rsa;

    static ProjectPasswordHelper()
    {
        // Both keys load once in the static constructor. If an import fails, every use of the type
        // throws TypeInitializationException.
        rsa = new RSACryptoServiceProvider(2048);

        rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(Rsa2048PublicKey), out _);
        // Runs after the public import and replaces the key with the full pair, so both Encrypt
        // and Decrypt work on this instance.
        rsa.ImportPkcs8PrivateKey(Convert.FromBase64String(Rsa2048PrivateKey), out _);
    }

    /// <summary>
    /// With a 2048-bit key and PKCS#1 padding, the UTF-8 input can be at most 245 bytes; longer
    /// values throw.
    /// </summary>
    public static string Encrypt(string value)
    {
        var data = Encoding.UTF8.GetBytes(value);
        // PKCS#1 v1.5 padding is randomized, so the same value gives different Base64 on each
        // call. Compare stored values by decrypting them, not by comparing ciphertext.
        var bytesEncrypt = rsa.Encrypt(data, RSAEncryptionPadding.Pkcs1);
        return Convert.ToBase64String(bytesEncrypt);
    }

    public static string Decrypt(string value)
    {
        // Input that is not valid Base64 throws FormatException here, before any RSA work.
        var data = Convert.FromBase64String(value);
        // Throws CryptographicException when the bytes were not produced under this key pair with
        // PKCS#1 padding.
        var bytesDecrypt = rsa.Decrypt(data, RSAEncryptionPadding.Pkcs1);
        // Decodes as UTF-8 to match the encoding Encrypt used.
        return Encoding.UTF8.GetString(bytesDecrypt);
    }
}
