using System.Security.Cryptography;
using System.Text;

namespace CMS.Environment;

public class AppEnvironment
{
    /// <summary>
    /// Identifies this installed instance: the lowercase hex SHA-256 of the application base directory.
    /// </summary>
    public string InstanceHash { get; } =
        Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(AppContext.BaseDirectory)));
}
