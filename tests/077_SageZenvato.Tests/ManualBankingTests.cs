using System;
using System.Collections.Generic;
using System.IO;
using Sage.Zenvato.Banking.BusinessLogic;
using Xunit;

namespace Sage.Zenvato.Banking.Tests
{
    // Manual bank statement import: the OFX file the user picks is read for the bank account being reconciled.
    public class ManualBankingTests : IDisposable
    {
        private const string Statement = @"OFXHEADER:100
DATA:OFXSGML
VERSION:102

<OFX>
<SIGNONMSGSRSV1><SONRS><STATUS><CODE>0<SEVERITY>INFO</STATUS><DTSERVER>20260301120000<LANGUAGE>ENG</SONRS></SIGNONMSGSRSV1>
<BANKMSGSRSV1>
<STMTTRNRS><TRNUID>1<STATUS><CODE>0<SEVERITY>INFO</STATUS>
<STMTRS><CURDEF>USD
<BANKACCTFROM><BANKID>121000248<ACCTID>4455667788<ACCTTYPE>CHECKING</BANKACCTFROM>
<BANKTRANLIST><DTSTART>20260201<DTEND>20260228
<STMTTRN><TRNTYPE>DEBIT<DTPOSTED>20260203<TRNAMT>-125.40<FITID>T-1001<NAME>City Power<MEMO>Invoice 88</STMTTRN>
<STMTTRN><TRNTYPE>CHECK<DTPOSTED>20260210120000[-5:EST]<TRNAMT>-900.00<FITID>T-1002<CHECKNUM>1045<NAME>Lease</STMTTRN>
<STMTTRN><TRNTYPE>CREDIT<DTPOSTED>20260215<TRNAMT>2500.00<FITID>T-1003<NAME>Deposit</STMTTRN>
</BANKTRANLIST>
<LEDGERBAL><BALAMT>10474.60<DTASOF>20260228</LEDGERBAL>
</STMTRS></STMTTRNRS>
<STMTTRNRS><TRNUID>2<STATUS><CODE>0<SEVERITY>INFO</STATUS>
<STMTRS><CURDEF>USD
<BANKACCTFROM><BANKID>121000248<ACCTID>9988776655<ACCTTYPE>SAVINGS</BANKACCTFROM>
<BANKTRANLIST><DTSTART>20260201<DTEND>20260228
<STMTTRN><TRNTYPE>INT<DTPOSTED>20260228<TRNAMT>3.12<FITID>S-1<NAME>Interest</STMTTRN>
</BANKTRANLIST>
</STMTRS></STMTTRNRS>
</BANKMSGSRSV1>
</OFX>
";

        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "zv077_ofx_" + Guid.NewGuid().ToString("N"));

        public ManualBankingTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ImportsTheStatementOfTheChosenBankAccount()
        {
            string file = Write("feb.ofx", Statement);

            List<OFXSharp.Account> accounts = null;
            Assert.Equal(ManualBankingManager.OFXParseStatus.Success, ManualBankingManager.ParseAccountsFromOFXFile(file, ref accounts));
            Assert.Equal(new[] { "4455667788", "9988776655" }, accounts.ConvertAll(a => a.AccountID));

            OFXSharp.OFXDocument doc = null;
            Assert.Equal(ManualBankingManager.OFXParseStatus.Success, ManualBankingManager.ParseOFXFile(file, "4455667788", ref doc));
            Assert.Equal(3, doc.Transactions.Count);
            Assert.Equal(-900.00m, doc.Transactions[1].Amount);
            Assert.Equal("1045", doc.Transactions[1].CheckNum);
            Assert.Equal(new DateTime(2026, 2, 10, 12, 0, 0), doc.Transactions[1].Date);
            Assert.Equal(10474.60m, doc.Balance.LedgerBalance);
        }

        [Fact]
        public void RejectedFilesAndAccountsAreInvalidMissingFilesUnknown()
        {
            OFXSharp.OFXDocument doc = new OFXSharp.OFXDocument();
            Assert.Equal(ManualBankingManager.OFXParseStatus.InvalidFile,
                ManualBankingManager.ParseOFXFile(Write("notes.ofx", "Date,Amount\n2026-02-03,-125.40\n"), "4455667788", ref doc));
            Assert.Null(doc);

            Assert.Equal(ManualBankingManager.OFXParseStatus.InvalidFile,
                ManualBankingManager.ParseOFXFile(Write("feb.ofx", Statement), "1234", ref doc));

            Assert.Equal(ManualBankingManager.OFXParseStatus.UnknownError,
                ManualBankingManager.ParseOFXFile(Path.Combine(m_dir, "absent.ofx"), "4455667788", ref doc));
        }
    }
}
