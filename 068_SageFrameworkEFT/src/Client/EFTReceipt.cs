/*
 * Prints a paper receipt for an EFT request. Print stores the request/response, logs and dumps it,
 * builds a fresh PrintDocument through Initialize and shows a print dialog. When the document
 * prints, the page handler loads an XML template from beside the assembly and takes the font from
 * its root element. It lays out the merchantcopy section, then the customercopy section in the
 * lower half of the page. Each child of a section becomes a PrintLine whose ${Dictionary[Key]}
 * tokens are replaced with formatted request, response or app-data values. The page handler and
 * PrintLines share the vertical position, font and line height through private properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using Sage.Framework.EFT;
using Sage.Framework.EFT.Interfaces;
using System.Text.RegularExpressions;

namespace Sage.Framework.EFT.Client
{
    public class EFTReceipt : IEFTReceipt
    {
        /// <summary>
        /// RequestResponse must be set here before printing, because token resolution in the page
        /// handler reads it. A cancelled dialog prints nothing but still writes the end log line,
        /// and printing errors are shown in a message box rather than thrown.
        /// </summary>
        public void Print(IEFTRequestResponse rr)
        {
            this.RequestResponse = rr;

            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.RequestResponse, "Receipt Print Start ============================================================");
            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.RequestResponse, "Request ID: {0}", rr.RequestValues["RequestId"]);
            EFTDiagnosticTools.DumpRequest(rr, "Print Receipt");
            EFTDiagnosticTools.DumpResponse(rr, "Print Receipt");
            EFTDiagnosticTools.DumpAppData(rr, "Print Receipt");

            // Initialize builds a new PrintDocument on each call, so the page handler is attached
            // once to that fresh document and is not added again to an earlier one.
            Initialize();

            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = this.ThePrintDocument;

            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Print raises PrintPage, so loading the template, parsing it and drawing all
                    // happen inside this call.
                    this.ThePrintDocument.Print();
                }
                catch (Exception ex)
                {
                    String message = String.Format("Error printing receipt: {0}", ex.Message);
                    EFTMessageBox.Show(null, 0, message, MessageBoxIcon.Exclamation);
                }
            }

            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.RequestResponse, "Receipt Print End ==============================================================");
        }

        /// <summary>
        /// Must run before ThePrintDocument is used, because that property stays null until it is
        /// assigned here.
        /// </summary>
        public void Initialize()
        {            
            this.ThePrintDocument = new PrintDocument();
            this.ThePrintDocument.PrintPage += ThePrintDocument_PrintPage;
            // Set defaults in inches
            this.HeaderHeight = 0.5f;
            // 1/24 inch is 3 points, about 0.042 inch.
            this.GutterHeight = 1.0f/24.0f;
            this.FooterHeight = 0.25f;
        }

        /// <summary>
        /// Holds the dictionaries that template tokens are resolved against. Print sets it.
        /// </summary>
        private IEFTClientRequestResponse RequestResponse { get; set; }
        private PrintDocument ThePrintDocument { get; set; }
        private float HeaderHeight { get; set; }
        private float FooterHeight { get; set; }
        private float GutterHeight { get; set; }

        /// <summary>
        /// Holds the vertical position, in inches, where the next section starts. PrintLines moves
        /// it down, and the page handler resets it to the top margin or to the middle of the page.
        /// </summary>
        private float XPrintPosition { get; set; }
        private Font PrintFont { get; set; }
        /// <summary>
        /// Height of one text line in inches, taken from the template font. Every SkipBefore step
        /// and every printed line advances by this amount.
        /// </summary>
        private float LineHeight { get; set; }

        private float LeftMargin { get; set; }
        private float PrintableAreaWidth { get; set;}
        private float PrintableAreaHeight { get; set;}

        void ThePrintDocument_PrintPage(Object sender, PrintPageEventArgs e)
        {
            // With the unit set to inches, every later coordinate is in inches, and so is the
            // height returned by GetHeight. Only one page is ever produced, so text that does not
            // fit does not continue onto a second page.
            e.Graphics.PageUnit = System.Drawing.GraphicsUnit.Inch;
            e.HasMorePages = false;

            // Convert to inches from hundredths of an inch
            this.LeftMargin = e.MarginBounds.Left / 100.0f;
            // Example: MarginBounds of 100, 100, 650, 900 give a LeftMargin of 1.0, a width of 6.5
            // and a height of 9.0 inches.
            this.PrintableAreaWidth  = e.MarginBounds.Width  / 100.0f;
            this.PrintableAreaHeight = e.MarginBounds.Height / 100.0f;

            this.XPrintPosition = e.MarginBounds.Top / 100.0f;
                         
            // The template is reloaded for every page. If it is missing or malformed, the page
            // stays blank and no font is created.
            XmlDocument doc = this.LoadFormTemplate();
            if (doc == null)
                return;
   
            XmlElement root = doc.DocumentElement;
            this.SetFont(root);
            // Must come after SetFont and after the PageUnit change, because the height is
            // measured in the graphics' current unit.
            this.LineHeight = this.PrintFont.GetHeight(e.Graphics);

            // descendant:: finds the first node of that name at any depth under the root, so the
            // sections need not be direct children of it.
            XmlNode merchantNode = root.SelectSingleNode("descendant::merchantcopy");
            XmlNode customerNode = root.SelectSingleNode("descendant::customercopy");

            List<PrintLine> list = null;
            
            list = this.ParseSectionNode(merchantNode);
            this.PrintLines(e, list);

            // Move to the middle of the page to separate the receipts (if we're printing both)
            if (list.Count > 0)
                this.XPrintPosition = (e.MarginBounds.Top / 100.0f) + (this.PrintableAreaHeight / 2);

            // With the example margins (top 1.0 inch, height 9.0 inches) and a non-empty merchant
            // copy, the customer copy starts at 1.0 + 4.5 = 5.5 inches. If the merchant copy is
            // empty, it starts at the top margin.
            list = this.ParseSectionNode(customerNode);
            this.PrintLines(e, list);

            // The font is created anew for each page in SetFont, so it is released here once both
            // copies are drawn.
            this.PrintFont.Dispose();
            this.PrintFont = null;
        }

        /// <summary>
        /// Both attributes are read inside one try block. If either is missing, Attributes[...]
        /// gives null, the .Value access throws, and both fall back to Courier New 10, even when
        /// the other attribute was present.
        /// </summary>
        private void SetFont(XmlElement root)
        {
            String fontName = "Courier New";
            String fontSize = "10";

            try
            {
                fontName = root.Attributes["font"].Value;
                fontSize = root.Attributes["size"].Value;
            }
            catch (Exception e)
            {
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Exception on receipt font metrics: {0}", e.Message);
                fontName = "Courier New";
                fontSize = "10";
            }

            if (fontName != String.Empty)
                this.PrintFont = new Font(fontName, (float)Convert.ToDouble(fontSize), GraphicsUnit.Point);
            else
                this.PrintFont = new Font("Courier New", 10, GraphicsUnit.Point);
        }

        /// <summary>
        /// Draws each line into a box one line high and as wide as the printable area, moving the
        /// box down as it goes. The box's final top is written back to XPrintPosition so the next
        /// call continues below it.
        /// </summary>
        private void PrintLines(PrintPageEventArgs e, List<PrintLine> printLines)
        {
            Graphics g = e.Graphics;

            RectangleF printArea = new RectangleF(this.LeftMargin, this.XPrintPosition, this.PrintableAreaWidth, this.LineHeight);
            StringFormat sf = new StringFormat();

            foreach (PrintLine line in printLines)
            {
                // SkipBefore adds that many blank line heights before the line. For example,
                // skipbefore 2 with a 0.17 inch line height moves down 0.34 inch.
                printArea.Offset(0, this.LineHeight * (float)Convert.ToDouble(line.SkipBefore));
                // A line with no text advances only by its SkipBefore, so an empty node with no
                // skipbefore takes no space.
                if (!String.IsNullOrEmpty(line.Text))
                {
                    // Center centres the text within the printable width. Every other alignment
                    // draws from the left margin.
                    if (line.Alignment == PrintLine.AlignmentTypes.Center)
                        sf.Alignment = StringAlignment.Center;
                    else
                        sf.Alignment = StringAlignment.Near;

                    g.DrawString(line.Text, this.PrintFont, Brushes.Black, printArea, sf);
                    printArea.Offset(0, this.LineHeight);
                }
            }

            // Save the printer position
            this.XPrintPosition = printArea.Top;
        }

        /// <summary>
        /// ReceiptFormTemplate.xml is looked up in the directory of the running assembly's manifest
        /// module, not in the working directory.
        /// </summary>
        private XmlDocument LoadFormTemplate()
        {
            Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            Module module = executingAssembly.ManifestModule;
            FileInfo fileInfo = new FileInfo(module.FullyQualifiedName);

            String templatePath = fileInfo.DirectoryName + "\\ReceiptFormTemplate.xml";
            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(templatePath);
            }
            catch (Exception e)
            {
                // A missing file and malformed XML are handled alike: logged and returned as null,
                // which the page handler treats as nothing to print.
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Exception loading form template file {0}: {1}", templatePath, e.Message);
                doc = null;
            }

            return doc;
        }

        /// <summary>
        /// Each child node becomes one PrintLine, in document order. Non-element children such as
        /// comments parse to an empty line, so they take no space.
        /// </summary>
        protected List<PrintLine> ParseSectionNode(XmlNode sectionNode)
        {
            List<PrintLine> retLines = new List<PrintLine>();

            foreach (XmlNode node in sectionNode.ChildNodes)
            {
                retLines.Add(this.ParseLineNode(node));
            }

            return retLines;
        }

        /// <summary>
        /// Defaults are left alignment, no text and no skip. Attribute names are matched
        /// case-sensitively.
        /// </summary>
        protected PrintLine ParseLineNode(XmlNode lineNode)
        {
            String align = "left";
            String text = String.Empty;
            int skipBefore = 0;

            // Attributes is null for non-element nodes.
            if (lineNode.Attributes != null)
            foreach (XmlAttribute attr in lineNode.Attributes)
            {
                if (attr.Name == "align")
                {
                    align = attr.Value;
                }

                if (attr.Name == "skipbefore")
                {
                    try
                    {
                        skipBefore = Convert.ToInt32(attr.Value);
                    }
                    catch (Exception e)
                    {
                        // A non-numeric skipbefore is logged, and the line keeps a skip of 0.
                        EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Exception converting skipbefore value: {0}", e.Message);
                    }
                }
            }

            // Only the first direct text child supplies the line. Text inside nested elements or
            // CDATA sections is not read.
            if (lineNode.NodeType == XmlNodeType.Element)
            {
                foreach (XmlNode node in lineNode.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Text)
                    {
                        text = this.SubstituteVariables(node.Value);
                        break;
                    }
                }
            }

            return new PrintLine(text, align, skipBefore);
        }

        /// <summary>
        /// For example, "Amount: ${ResponseValues[Amount]}" with a decimal value of 12.5 becomes
        /// "Amount: 12.50".
        /// </summary>
        protected String SubstituteVariables(String raw)
        {
            String ret = raw;

            // The lazy .+? stops at the first closing brace, so "${A[x]}${B[y]}" gives two matches
            // rather than one.
            Regex r = new Regex("(\\$\\{.+?\\}+?)");
            MatchCollection matches = r.Matches(raw);
            
            foreach (Match m in matches)
            {
                String replacement = this.ResolveVariable(m.Groups[0].Value);
                // Replace swaps every occurrence at once, so a repeated token's later matches find
                // nothing left to replace.
                ret = ret.Replace(m.Groups[0].Value, replacement);
            }

            return ret;
        }

        /// <summary>
        /// Expects a token shaped ${Name[Key]}. A token without a bracketed key returns "&lt;not
        /// found&gt;", while an unknown dictionary name or an absent key returns an empty string.
        /// </summary>
        protected String ResolveVariable(String symbol)
        {
            //This regex should handle any normal string as well as anything in the curly braces aftre the "$"
            Regex r = new Regex(@"^.*\$\{(?<dict>.*?)\[(?<key>.*?)\]\}.*$");
            MatchCollection matches = r.Matches(symbol);
 
            foreach (Match m in matches)
            {
                String dictionaryName = m.Groups["dict"].Value;
                String key = m.Groups["key"].Value;
                Dictionary<String, object> dict = null;
                String retVal = String.Empty;

                // The dictionary name is compared case-insensitively, but the key is used exactly
                // as written.
                switch (dictionaryName.ToLower())
                {
                    case "requestvalues":
                        dict = this.RequestResponse.RequestValues;
                        // The card number and expiry keys are blanked before the lookup, so those
                        // two request values are never looked up under their own names.
                        key = this.SecurityCheckRequestValueKey(key);
                        break;
                    case "responsevalues":
                        dict = this.RequestResponse.ResponseValues;
                        break;
                    case "appdatavalues":
                        dict = this.RequestResponse.AppDataValues;
                        break;
                    default:
                        break;
                }

                if (dict != null)
                {
                    if (dict.ContainsKey(key))
                    {
                        retVal = this.FormatVariable(dict[key]);
                    }
                }

                // The anchored pattern matches the whole symbol at most once, so this return ends
                // the method on the first pass.
                return retVal;
            }
            return "<not found>";
        }

        /// <summary>
        /// Decimals get exactly two decimals and no grouping: 1234.5 gives "1234.50" and 0.5 gives
        /// "0.50". Dates get month/day/year, with '/' replaced by the current culture's date
        /// separator. Any other value uses its own ToString.
        /// </summary>
        protected String FormatVariable(Object var)
        {
            Type t = var.GetType();

            if (t == typeof(Decimal))
            {
                return ((Decimal)var).ToString("#0.00");
            }

            if (t == typeof(DateTime))
            {
                return ((DateTime)var).ToString("MM/dd/yyyy");
            }

            return var.ToString();
        }

        // Don't print this data on the receipt for security reasons (PCI / PA-DSS compliance)
        protected String SecurityCheckRequestValueKey(String key)
        {
            // Matching is exact and case-sensitive, so only these two spellings are blanked. Every
            // other key passes through unchanged.
            String retKey = key;

            switch (key)
            {
                case "PrimaryAccountNumber":
                case "ExpirationDate":
                    retKey = "";
                    break;
                default:
                    break;
            }

            return retKey;
        }

        /// <summary>
        /// One parsed template line: its substituted text, its alignment and the number of blank
        /// lines before it.
        /// </summary>
        protected class PrintLine
        {
            public enum AlignmentTypes
            {
                Left,
                Center
            };

            public AlignmentTypes Alignment { get; set; }
            public String Text { get; set; }
            public int SkipBefore { get; set; }

            public PrintLine(String text, String align, int skip)
            {
                this.Text = text;

                // The comparison ignores case, so "Center" and "CENTER" both centre the text. Any
                // unrecognised value falls back to Left.
                if (String.Compare(align, "left", true) == 0)
                    this.Alignment = PrintLine.AlignmentTypes.Left;
                else if (String.Compare(align, "center", true) == 0)
                    this.Alignment = PrintLine.AlignmentTypes.Center;
                else
                    this.Alignment = PrintLine.AlignmentTypes.Left;

                this.SkipBefore = skip;
            }

            public PrintLine(String text, AlignmentTypes align, int skip)
            {
                this.Text = text;
                this.Alignment = align;
                this.SkipBefore = skip;
            }
        }
    }
}
