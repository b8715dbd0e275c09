/*
 * Copies a file with overwrite, creating the target folder first. It makes up to three attempts
 * and waits 1 s, then 2 s, between them.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading;

namespace VelriNix
{
  public static class FileBackup
  {
    public static void CopyFile(string sourceFile, string targetFile, bool ignoreErrors = false)
    {
      // A last segment without a dot is taken as a folder, so "out\bak" becomes "out\bak\" plus
      // the source's file name.
      if (!Path.GetFileName(targetFile).Contains("."))
        targetFile = Path.Combine(targetFile, Path.GetFileName(sourceFile));

      var tries = 0;
      while (true) {
        if (tries > 0)
          Logger.Log("Trying again...");
        tries++;


        try {
          Logger.Log("Copying {0} to {1}...", sourceFile, targetFile);
          Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
          File.Copy(sourceFile, targetFile, true);
          Logger.Log("File copied.");
          break;
        }
        catch (Exception ex) {
          // The third failure rethrows, or it just ends the loop when ignoreErrors is set.
          if ((tries == 3)) {
            if (!ignoreErrors)
              throw;
            else
              break;
          }

          Logger.Error("Failed!!", ex, true);
          Thread.Sleep((1000 * tries));
        }
      }
    }
  }
}
