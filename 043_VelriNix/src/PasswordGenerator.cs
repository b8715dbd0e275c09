/*
 * Derives an eight-character password from an employee's SSN and an afid value, and stores it in
 * each employee's "Password" property. The SSN has its dashes removed and is trimmed. It then goes
 * through AESCrypto.EncryptString, and translatePassword folds the resulting bytes in pairs into
 * characters. Last, several look-alike characters are swapped for digits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VelriNix.Crypto;
using VelriNix.Prototypes;

namespace VelriNix
{
    public static class PasswordGenerator
    {
        public static void UpdateAcaDoc(AcaDoc doc, string afid)
        {
            foreach (var emp in doc.Company.Employees)
            {
                emp.Set("Password", generatePassword(emp.Get<string>("Ssn", true).Replace("-", "").Trim(), afid));
            }
        }

        public static void UpdateSelectedEmps(List<Employee> employees, string afid)
        {
            foreach (var emp in employees)
            {
                emp.Set("Password", generatePassword(emp.Get<string>("Ssn", true).Replace("-", "").Trim(), afid));
            }
        }

        public static string GeneratePassword(string ssn, string afid)
        {
            return generatePassword(ssn, afid);
        }

        static string generatePassword(string ssn, string afid)
        {
            return translatePassword(AESCrypto.EncryptString(ssn, afid))
                .Replace("0", "2")
                .Replace("1", "3")
                .Replace("i", "4")
                .Replace("I", "4")
                .Replace("o", "5")
                .Replace("O", "5")
                .Replace("l", "6")
                .Replace("L", "6");
        }

        /// <summary>
        /// Each pair of bytes becomes one character. Their sum mod 35 maps 0–9 to '0'–'9' and 10–34
        /// to 'A'–'Y'. Example: bytes 200 and 100 give 300 % 35 = 20, and 20 + 55 = 75, which is
        /// 'K'. Only eight pairs fit in output; a write past that throws and is caught, so later
        /// pairs are dropped.
        /// </summary>
        static string translatePassword(byte[] encryptedBytes)
        {
            var output = new byte[8];

            for (int i = 0; i < encryptedBytes.Length; i += 2)
            {
                int result = ((Math.Abs((short)encryptedBytes[i])) + Math.Abs((short)encryptedBytes[i + 1])) % 35;
                if (result > 9)
                {
                    result += (65 - 10);       // "A"
                }
                else
                {
                    result += (49 - 1);         // "0"
                }

                try
                {
                    output[i / 2] = (byte)result;
                }
                catch { }
            }

            var asciiText = new ASCIIEncoding().GetString(output);

            return asciiText;
        }
    }
}
