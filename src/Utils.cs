/*
 * Static helpers for MD5 hex digests and conversion between Unix milliseconds and local time.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class Utils {

  public static string GetStringMD5(string str) {
    StringBuilder sb = new StringBuilder();
    using (MD5 md5 = MD5.Create()) {
      byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));

      foreach (byte b in hash) {
        // Each byte becomes two lowercase hex digits, so the digest is always 32 characters.
        sb.Append(b.ToString("x2"));
      }
    }
    return sb.ToString();
  }

  public static string GetFileMD5(string filePath) {
    StringBuilder sb = new StringBuilder();
    using (MD5 md5 = MD5.Create()) {
      // Reads the whole file into memory at once.
      byte[] hash = md5.ComputeHash(File.ReadAllBytes(filePath));

      foreach (byte b in hash) {
        sb.Append(b.ToString("x2"));
      }
    }
    return sb.ToString();
  }

  public static DateTime ToDateTime(long time) {
    // time is in milliseconds since 1970 (UTC).
    return DateTimeOffset.FromUnixTimeMilliseconds(time).LocalDateTime;
  }

  public static long ToMilliseconds(int year, int month, int day, int hour) {
    // The hour is taken as local time and converted to UTC before measuring from the Unix epoch,
    // so ToDateTime turns the result back into the same local time.
    DateTime dateTime = new DateTime(year, month, day, hour, 0, 0, DateTimeKind.Local).ToUniversalTime();
    TimeSpan span = dateTime.Subtract(new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc));
    return (long)span.TotalMilliseconds;
  }

  
}
