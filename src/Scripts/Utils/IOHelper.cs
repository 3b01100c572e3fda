/*
 * File helpers: md5file hashes a file's contents with MD5 and returns a 32-character lowercase hex
 * string, and the directory methods wrap System.IO's exists and create calls.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class IOHelper
{
    public static string md5file(string path)
    {
        using (var md5 = MD5.Create())
        using (var stream = File.OpenRead(path))
        {
            var hash = md5.ComputeHash(stream);
            var sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" pads each byte to two digits, so 0x0A becomes "0a" rather than "a".
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }

    public static bool IsDirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    public static void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }
}
