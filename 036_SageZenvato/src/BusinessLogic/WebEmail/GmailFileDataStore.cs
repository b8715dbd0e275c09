/*
 * Implements Google's IDataStore by storing each value as an encrypted JSON file in a token
 * directory, one file per key and type. Every operation runs on the thread pool and touches files
 * only inside a per-instance lock. Values are wrapped with an expiry set when they are first
 * stored. GetAsync deletes expired files and returns default(T). Files that cannot be decrypted or
 * parsed are logged and deleted, so they read as absent.
 */
using System;
using System.Threading.Tasks;
using Google.Apis.Util.Store;
using Newtonsoft.Json;
using System.IO;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.WebEmail
{
  internal class GmailFileDataStore : IDataStore
  {
    /// <summary>
    /// The lock is per instance, so it serializes file access only among callers that share this
    /// store.
    /// </summary>
    object m_lockObj = new object();

    public GmailFileDataStore(string tokenPath)
    {
      if (tokenPath == null)
        throw new ArgumentNullException("tokenPath");

      m_tokenPath = tokenPath;

      if(!Directory.Exists(m_tokenPath)) {
        Directory.CreateDirectory(m_tokenPath);
      }
    }
    public async Task ClearAsync()
    {
      await Task.Run(() =>
      {
        lock (m_lockObj)
        {
          // Only files matching the token naming pattern are removed; other files in the directory
          // stay.
          foreach (string file in Directory.GetFiles(m_tokenPath, "token-*.gtr"))
          {
            if (File.Exists(file))
            {
              File.Delete(file);
            }
          }
        }
      });
    }

    public async Task DeleteAsync<T>(string key)
    {
      await Task.Run(() =>
      {
        // Because this check runs inside the task, a missing key surfaces as a faulted task.
        if (string.IsNullOrEmpty(key))
        {
          throw new ArgumentException("Key MUST have a value");
        }

        string storedKeyPath = GenerateStoredKeyPath(key, typeof(T));
        lock (m_lockObj)
        {
          if (File.Exists(storedKeyPath))
          {
            File.Delete(storedKeyPath);
          }
        }
      });
    }

    public async Task<T> GetAsync<T>(string key)
    {
      return await Task.Run(() =>
        {
          if (string.IsNullOrEmpty(key))
          {
            throw new ArgumentException("Key MUST have a value");
          }

          string storedKeyPath = GenerateStoredKeyPath(key, typeof(T));
          T t = default(T);

          lock (m_lockObj)
          {
            var value = GetFileValue<T>(storedKeyPath);
            if (value != null)
            {
              if (!IsExpired(value))
              {
                t = value.Value;
              }
              else
              {
                // Deleting the expired file means the next StoreAsync creates a fresh wrapper with
                // a new expiry.
                File.Delete(storedKeyPath);
              }
            }
          }
          return t;
        });
    }

    public async Task StoreAsync<T>(string key, T value)
    {
      await Task.Run(() =>
      {
        if (string.IsNullOrEmpty(key))
        {
          throw new ArgumentException("Key MUST have a value");
        }

        string storedKeyPath = GenerateStoredKeyPath(key, typeof(T));

        lock (m_lockObj)
        {
          var wrapProxy = GetFileValue<T>(storedKeyPath);

          if (wrapProxy != null)
          {
            // The existing Expires is kept, so updates do not extend a value's life: stored on day
            // 0 and updated on day 10, it still expires on day 30.
            wrapProxy.Value = value;
          }
          else
          {
            wrapProxy = new GmailValueWrapper<T>
            {
              Value = value,
              Expires = DateTime.UtcNow.Add(ValueLifeTime)
            };
          }

          string storedGmailValue = Sage.Zenvato.Common.Encryption.RijndaelEncryptToBase64StringWithIV(JsonConvert.SerializeObject(wrapProxy), this.EncryptionKey);
          File.WriteAllText(storedKeyPath, storedGmailValue);
        }
      });

    }

    private string GenerateStoredKeyPath(string key, Type t)
    {
      if (string.IsNullOrEmpty(key))
      {
        throw new ArgumentException("Key MUST have a value");
      }

      // For key u and a type whose FullName is N, the file is token-N-u.gtr inside the token
      // directory.
      return Path.Combine(m_tokenPath, string.Format("token-{0}-{1}.gtr", t.FullName, key));
    }

    private static readonly TimeSpan ValueLifeTime = new TimeSpan(30, 0, 0, 0);
    private string m_tokenPath;

    private static bool IsExpired<T>(GmailValueWrapper<T> value)
    {
      // A null wrapper counts as not expired.
      return value != null && value.Expires < DateTime.UtcNow;
    }

    private GmailValueWrapper<T> GetFileValue<T>(string keyPath)
    {
      GmailValueWrapper<T> result = null;

      if (File.Exists(keyPath))
      {
        try
        {
          var content = Sage.Zenvato.Common.Encryption.RijndaelDecryptToBase64StringWithIV(System.IO.File.ReadAllText(keyPath), this.EncryptionKey);
          // Blank decrypted content yields null, the same as a missing file.
          if (!string.IsNullOrWhiteSpace(content))
            result = JsonConvert.DeserializeObject<GmailValueWrapper<T>>(content);

        }
        catch (Exception ex)
        {
          ZenvatoLogFile.Instance.Error(ZenvatoLogFile.LogCategory.SMTPEmail, "Failed reading google key file:" + ex.Message);
          // The bad file is removed so later reads treat the key as absent.
          File.Delete(keyPath);
        }
      }

      return result;
    }

    private string EncryptionKey {
      get {
        // The key is derived again on every access from the client system information, so files
        // written on one machine do not decrypt on another.
        return Sage.Zenvato.InterOp.Managed.GeneralInterop.GetKeyInfo(new Sage.Zenvato.Licensing.ClientSystemInformation().ToString());
      }
    }
  }
}
