/*
 * Writes the name/value pairs of one request/response object to the event log, one record per
 * entry. Each dump is bracketed by start and end marker records plus a title record. Each Dump
 * method walks one of the object's dictionaries and picks by key how a value is shown: card
 * numbers go through MaskPAN, expiry dates become blank or a fixed mask, security codes and track
 * data are reduced to presence or length, merchant keys are logged in encrypted form, and other
 * values are written with ToString or as <null>. All records use the RequestResponse type, and
 * because EFTEventLog reads stack frame 1, each record's source column points at the Dump line
 * that wrote it.
 */
using System;
using System.Collections.Generic;
using Sage.Framework.EFT.Interfaces;
using System.Text;

namespace Sage.Framework.EFT
{
    internal class EFTDiagnosticTools
    {
        /// <summary>
        /// Request values are reached through the IEFTClientRequestResponse view of rr, and the
        /// dictionary must be a Dictionary&lt;string, object&gt;; either cast throws
        /// InvalidCastException otherwise.
        /// </summary>
        public static void DumpRequest(IEFTRequestResponse rr, string title)
        {
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** Request values dump start ***");
            // The title goes through the overload without format arguments, so braces in it are
            // written as they are rather than parsed as placeholders.
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, title);
            
            foreach (KeyValuePair<string, object> kvp in (Dictionary<string, object>)((IEFTClientRequestResponse)rr).RequestValues)
            {
                // A card number is logged only in masked form; a null number falls through to the
                // final branch and logs <null>.
                if (kvp.Key == "PrimaryAccountNumber" && kvp.Value != null)
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, MaskPAN(kvp.Value.ToString()));
                }
                else if (kvp.Key == "ExpirationDate")
                {
                    // new DateTime(1, 1, 1) equals DateTime.MinValue, the default of an unset
                    // DateTime, so an unset expiry logs blank and any real date is replaced by
                    // XX/XX.
                    if ((DateTime)kvp.Value == new DateTime(0001, 01, 01))
                    {
                        EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, "");
                    }
                    else
                    {
                        EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, "XX/XX");
                    }
                }
                else if (kvp.Key == "CVV")
                {
                    // Only whether a security code is present is logged, never its value.
                    string result = (kvp.Value != null && !string.IsNullOrEmpty(kvp.Value.ToString()) ? "Present" : "Not present");
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, result);
                }
                else if (kvp.Value != null)
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, kvp.Value.ToString());
                }
                else
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: <null>", kvp.Key);
                }
            }
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** Request values dump end ***");
        }

        public static void DumpResponse(IEFTRequestResponse rr, string title)
        {
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** Response values dump start ***");
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, title);

            // The response dictionary is iterated directly through rr.ResponseValues; the cast to
            // the client interface is needed only to look up the merchant id.
            foreach (KeyValuePair<string, object> kvp in rr.ResponseValues)
            {
                if (kvp.Key == "MerchantKey")
                {
                    // The merchant key is not written raw: it is passed with the MerchantId entry
                    // of the same dictionary to EncryptMerchantKey, and the returned string is
                    // logged. A response carrying a MerchantKey must therefore also carry a string
                    // MerchantId, or the lookup throws KeyNotFoundException.
                    string encMKey = MerchantCryptography.EncryptMerchantKey((string)((Dictionary<string, object>)((IEFTClientRequestResponse)rr).ResponseValues)["MerchantId"], (string)kvp.Value);
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, encMKey);
                }
                else if (kvp.Key == "ExpirationDate")
                {
                    // Here the expiry is compared as text, so an empty string logs blank and
                    // anything else, including a DateTime, logs the XX/XX mask.
                    if (string.IsNullOrEmpty(kvp.Value.ToString()))
                    {
                        EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, "");
                    }
                    else
                    {
                        EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, "XX/XX");
                    }
                }
                else if (kvp.Value != null)
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, kvp.Value.ToString());
                }
                else
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: <null>", kvp.Key);
                }
            }
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** Response values dump end ***");
        }

        public static void DumpAcquirer(IEFTRequestResponse rr, string title)
        {
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** Acquirer Values dump start ***");
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, title);

            foreach (KeyValuePair<string, object> kvp in rr.AcquirerValues)
            {
                if (kvp.Key == "MerchantKey")
                {
                    // Same handling as the response dump, with MerchantId taken from the acquirer
                    // dictionary instead.
                    string encMKey = MerchantCryptography.EncryptMerchantKey((string)((Dictionary<string, object>)((IEFTClientRequestResponse)rr).AcquirerValues)["MerchantId"], (string)kvp.Value);
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, encMKey);
                }
                else if (kvp.Value != null)
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, kvp.Value.ToString());
                }
                else
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: <null>", kvp.Key);
                }
            }

            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** Acquirer values dump end ***");
        }

        public static void DumpSystem(IEFTRequestResponse rr, string title)
        {
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** System Values dump start ***");
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, title);

            // System values get the request masks for card number, expiry and security code, plus
            // TrackData, and the text-based expiry check used for responses.
            foreach (KeyValuePair<string, object> kvp in rr.SystemValues)
            {
                if (kvp.Key == "PrimaryAccountNumber" && kvp.Value != null)
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, MaskPAN(kvp.Value.ToString()));
                }
                else if (kvp.Key == "ExpirationDate")
                {
                    if (string.IsNullOrEmpty(kvp.Value.ToString()))
                    {
                        EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, "");
                    }
                    else
                    {
                        EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, "XX/XX");
                    }
                }
                else if (kvp.Key == "CVV")
                {
                    // The value is cast to string here, so a null or empty string counts as not
                    // present, and a non-string value throws InvalidCastException.
                    string result = (!string.IsNullOrEmpty((string)kvp.Value) ? "Present" : "Not present");
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, result);
                }
                else if (kvp.Key == "TrackData")
                {
                    // Track data must be a SecureString; only its Length is logged, which
                    // SecureString exposes without revealing the characters.
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse,"{0}: Present, {1} characters", kvp.Key, ((System.Security.SecureString)kvp.Value).Length);
                }
                else if (kvp.Value != null)
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, kvp.Value.ToString());
                }
                else
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: <null>", kvp.Key);
                }
            }

            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** System values dump end ***");
        }

        public static void DumpAppData(IEFTRequestResponse rr, string title)
        {
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** AppData values dump start ***");
            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, title);

            // AppData entries get no masking: every non-null value is logged through ToString.
            foreach (KeyValuePair<string, object> kvp in rr.AppDataValues)
            {
                if (kvp.Value != null)
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: {1}", kvp.Key, kvp.Value.ToString());
                }
                else
                {
                    EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "{0}: <null>", kvp.Key);
                }
            }

            EFTEventLog.Instance.WriteEvent(EFTEventLog.RecordType.RequestResponse, "*** AppData values dump end ***");
        }

        /// <summary>
        /// Returns X characters followed by at most the last four characters of pan, padded on the
        /// left to at least 13 characters in total; null or empty input gives an empty string.
        /// </summary>
        public static string MaskPAN(string pan)
        {
            if (!string.IsNullOrEmpty(pan))
            {
                // numChars is the visible tail: four characters, or the whole value when it is
                // shorter.
                int numChars = (pan.Length > 4) ? 4 : pan.Length;
                // The result is as long as the input but never under 13 characters. For inputs
                // shorter than 13, the output length no longer tells the input length. Example: a
                // 16-character number gives 12 X plus its last four; a 2-character input gives 11
                // X plus both characters.
                int totalChars = (pan.Length >= 13) ? pan.Length : 13;
                StringBuilder e = new StringBuilder();
                // StringBuilder.Insert with a count inserts the string that many times, giving
                // totalChars - numChars X characters.
                e.Insert(0, "X", totalChars - numChars);
                return e.ToString() + pan.Substring((pan.Length-numChars), numChars);
            }
            return string.Empty;

        }
    }
}
