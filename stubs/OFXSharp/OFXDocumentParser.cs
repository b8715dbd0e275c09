// Stands in for OFXSharp (the OFX bank statement parser): reads OFX 1.x (SGML, closing tags optional on
// values) and OFX 2.x (XML) files: the accounts of the bank and credit-card statements in the file, and the
// statement of one account with its transactions and ledger balance.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace OFXSharp
{
    public class OFXParseException : Exception
    {
        public OFXParseException(string message) : base(message)
        {
        }
    }

    public enum AccountType
    {
        BANK,
        CC
    }

    public class Account
    {
        public string AccountID { get; set; }

        public string BankID { get; set; }

        public string BankAccountType { get; set; }

        public AccountType AccountType { get; set; }
    }

    public class Transaction
    {
        public string TransType { get; set; }

        public DateTime Date { get; set; }

        public decimal Amount { get; set; }

        public string TransactionID { get; set; }

        public string Name { get; set; }

        public string Memo { get; set; }

        public string CheckNum { get; set; }
    }

    public class Balance
    {
        public decimal LedgerBalance { get; set; }

        public DateTime LedgerBalanceDate { get; set; }
    }

    public class OFXDocument
    {
        public Account Account { get; set; }

        public AccountType AccType { get; set; }

        public string Currency { get; set; }

        public DateTime StatementStart { get; set; }

        public DateTime StatementEnd { get; set; }

        public Balance Balance { get; set; }

        public List<Transaction> Transactions { get; set; } = new List<Transaction>();
    }

    public class OFXDocumentParser
    {
        private sealed class Node
        {
            public string Name;
            public string Text;
            public List<Node> Children = new List<Node>();

            public Node Child(string name) => Children.FirstOrDefault(c => c.Name == name);

            public string Value(string name) => Child(name)?.Text;

            public IEnumerable<Node> Descendants(string name)
            {
                foreach (var c in Children)
                {
                    if (c.Name == name)
                    {
                        yield return c;
                    }

                    foreach (var d in c.Descendants(name))
                    {
                        yield return d;
                    }
                }
            }
        }

        /// <summary>Reads the statement of the account accountID.</summary>
        public OFXDocument Import(Stream stream, string accountID)
        {
            var root = Parse(stream);
            foreach (var statement in Statements(root))
            {
                var account = ReadAccount(statement);
                if (account.AccountID == accountID)
                {
                    var doc = new OFXDocument
                    {
                        Account = account,
                        AccType = account.AccountType,
                        Currency = statement.Value("CURDEF"),
                    };
                    var list = statement.Child("BANKTRANLIST");
                    if (list != null)
                    {
                        doc.StatementStart = ReadDate(list.Value("DTSTART"));
                        doc.StatementEnd = ReadDate(list.Value("DTEND"));
                        foreach (var t in list.Children.Where(c => c.Name == "STMTTRN"))
                        {
                            doc.Transactions.Add(new Transaction
                            {
                                TransType = t.Value("TRNTYPE"),
                                Date = ReadDate(t.Value("DTPOSTED")),
                                Amount = ReadAmount(t.Value("TRNAMT")),
                                TransactionID = t.Value("FITID"),
                                Name = t.Value("NAME"),
                                Memo = t.Value("MEMO"),
                                CheckNum = t.Value("CHECKNUM"),
                            });
                        }
                    }

                    var bal = statement.Child("LEDGERBAL");
                    if (bal != null)
                    {
                        doc.Balance = new Balance { LedgerBalance = ReadAmount(bal.Value("BALAMT")), LedgerBalanceDate = ReadDate(bal.Value("DTASOF")) };
                    }

                    return doc;
                }
            }

            throw new OFXParseException("The file holds no statement for account " + accountID + ".");
        }

        /// <summary>The accounts of every statement in the file.</summary>
        public List<Account> ImportAccounts(Stream stream)
        {
            return Statements(Parse(stream)).Select(ReadAccount).ToList();
        }

        private static IEnumerable<Node> Statements(Node root)
        {
            return root.Descendants("STMTRS").Concat(root.Descendants("CCSTMTRS"));
        }

        private static Account ReadAccount(Node statement)
        {
            var bank = statement.Child("BANKACCTFROM");
            var cc = statement.Child("CCACCTFROM");
            if (bank == null && cc == null)
            {
                throw new OFXParseException("A statement has no account.");
            }

            return bank != null
                ? new Account { AccountID = bank.Value("ACCTID"), BankID = bank.Value("BANKID"), BankAccountType = bank.Value("ACCTTYPE"), AccountType = AccountType.BANK }
                : new Account { AccountID = cc.Value("ACCTID"), AccountType = AccountType.CC };
        }

        private static decimal ReadAmount(string text)
        {
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount))
            {
                throw new OFXParseException("Invalid amount: " + text);
            }

            return amount;
        }

        /// <summary>OFX dates: YYYYMMDD[HHMMSS[.XXX]][[gmt offset:tz name]].</summary>
        private static DateTime ReadDate(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Length < 8)
            {
                throw new OFXParseException("Invalid date: " + text);
            }

            string digits = text.Split('[')[0].Split('.')[0];
            string format = digits.Length >= 14 ? "yyyyMMddHHmmss" : "yyyyMMdd";
            if (!DateTime.TryParseExact(digits.Substring(0, format.Length), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                throw new OFXParseException("Invalid date: " + text);
            }

            return date;
        }

        private static Node Parse(Stream stream)
        {
            string text;
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }

            int start = text.IndexOf("<OFX>", StringComparison.OrdinalIgnoreCase);
            if (start < 0)
            {
                throw new OFXParseException("The file is not an OFX file: no <OFX> element.");
            }

            var root = new Node { Name = "" };
            var stack = new Stack<Node>();
            stack.Push(root);
            foreach (Match m in Regex.Matches(text.Substring(start), @"<(/?)([A-Za-z0-9_.]+)>([^<]*)"))
            {
                string name = m.Groups[2].Value.ToUpperInvariant();
                string value = m.Groups[3].Value.Trim();
                if (m.Groups[1].Value == "/")
                {
                    // a closing tag closes the element of that name, and any SGML value elements left open in it
                    if (!stack.Any(n => n.Name == name))
                    {
                        throw new OFXParseException("Unexpected closing tag </" + name + ">.");
                    }

                    while (stack.Peek().Name != name)
                    {
                        stack.Pop();
                    }

                    stack.Pop();
                    continue;
                }

                var node = new Node { Name = name, Text = value.Length > 0 ? value : null };
                stack.Peek().Children.Add(node);
                if (node.Text == null)
                {
                    stack.Push(node);
                }
            }

            if (stack.Count != 1)
            {
                throw new OFXParseException("The file ends inside <" + stack.Peek().Name + ">.");
            }

            return root;
        }
    }
}
