using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace VelriNix
{
  public static class PdfGenerator
  {
    /// <summary>
    /// Compared in lower case against both the template's appearance states and the field values.
    /// </summary>
    private static readonly string[] onStates = new string[] { "yes", "on", "true" };

    public static byte[] GeneratePdf(Dictionary<string, ResourceOrigin> pdfResources, FormExporter.FormDocument form)
    {
      List<string> pageNames = new List<string>();

      using (MemoryStream pdfMemoryStream = new MemoryStream())
      {
        // Create the Document and PdfSmartCopy object.
        // Check out the documentation for more info:  http://itextsharp.sourceforge.net/tutorial/ch05.html
        Document document = new Document();
        PdfSmartCopy copy = new PdfSmartCopy(document, pdfMemoryStream);
        copy.SetFullCompression();
        document.Open();

        // For each page, we'll apply the form field values and add the page to the local copy object.
        foreach (var page in form.FormPages)
        {
          string resourceName = page.FormName;

          // Open Pdf Template to Copy Page in new Pdf File
          var reader = new PdfReader(ResourceLoader.ReadToByteArray(pdfResources[resourceName]));

          // Fill the page with the datafields defined with the PdfRegex tool
          byte[] outPdfStream = null;
          using (MemoryStream outputStream = new MemoryStream())
          {
            // Each page is stamped from a fresh reader, so every page starts from an unfilled
            // template.
            var stamper = new PdfStamper(reader, outputStream);
            var fields = stamper.AcroFields;

            foreach (var field in page.FormFields)
            {
              // Runs before SetField because it may rewrite the checkbox value that is then
              // written.
              ValidateFormField(fields, field);
              fields.SetField(field.Name, field.Value);
            }

            // Flattening turns the fields into static content, so merged pages do not share or
            // clash on field names.
            stamper.FormFlattening = true;
            stamper.Close();
            reader.Close();

            outPdfStream = outputStream.ToArray();
          }

          // This produces errors when the page already has no form fields, but debug shows that everything is working
          var readerFinal = new PdfReader(outPdfStream);
          // Only the first page of each filled template is copied into the output.
          var toCopyPage = copy.GetImportedPage(readerFinal, 1);
          copy.AddPage(toCopyPage);
          readerFinal.Close();
        }

        // The document must be closed before reading the stream, or the output is incomplete.
        document.Close();

        return pdfMemoryStream.ToArray();
      }
    }

    public static byte[] GenerateCustomPdf(string pdfPath, FormExporter.FormDocument form)
    {
      List<string> pageNames = new List<string>();

      using (MemoryStream pdfMemoryStream = new MemoryStream())
      {
        // Create the Document and PdfSmartCopy object.
        // Check out the documentation for more info:  http://itextsharp.sourceforge.net/tutorial/ch05.html
        Document document = new Document();
        PdfSmartCopy copy = new PdfSmartCopy(document, pdfMemoryStream);
        copy.SetFullCompression();
        document.Open();

        // For each page, we'll apply the form field values and add the page to the local copy object.
        foreach (var page in form.FormPages)
        {
          string resourceName = page.FormName;

          // Open Pdf Template to Copy Page in new Pdf File
          var reader = new PdfReader(pdfPath);

          // Fill the page with the datafields defined with the PdfRegex tool
          byte[] outPdfStream = null;
          using (MemoryStream outputStream = new MemoryStream())
          {
            var stamper = new PdfStamper(reader, outputStream);
            var fields = stamper.AcroFields;

            foreach (var field in page.FormFields)
            {
              fields.SetField(field.Name, field.Value);
            }

            stamper.FormFlattening = true;
            stamper.Close();
            reader.Close();

            outPdfStream = outputStream.ToArray();
          }

          // This produces errors when the page already has no form fields, but debug shows that everything is working
          var readerFinal = new PdfReader(outPdfStream);
          var toCopyPage = copy.GetImportedPage(readerFinal, 1);
          copy.AddPage(toCopyPage);
          readerFinal.Close();
        }

        document.Close();

        return pdfMemoryStream.ToArray();
      }
    }

    /// <summary>
    /// Changes formField.Value in place, so the page model holds the adjusted value after
    /// generation.
    /// </summary>
    private static void ValidateFormField(AcroFields pdfFields, FormExporter.FormField formField)
    {
      var state = pdfFields.GetAppearanceStates(formField.Name);
      // Only fields with appearance states are touched; text fields return none and are left
      // alone.
      if (state!=null && state.Length>0)
      {
        // 1 is the checkbox value the export rules produce, but some pdfs don't accept it
        if (!state.Contains("1"))
        {
          Console.WriteLine("Pdf Field \"" + formField.Name + "\" is not accepting \"1\" but is unexpectedly accepting the following fields: "  
            + string.Join(", ", state));
          if (formField.Value.ToLower() == "1")
          {
            // Takes the first state that is "yes", "on" or "true" in any case; if none match, "1"
            // is kept.
            string newvalue = state.FirstOrDefault(i => onStates.Contains(i.ToLower()));
            if (!string.IsNullOrEmpty(newvalue))
            {
              Console.WriteLine("Changing from " + formField.Value + " to \"" + newvalue 
                + "\", but seriously someone should fix the pdf to accept 1 for the checkbox field");
              formField.Value = newvalue;
            }
          }
        }
        else if (state.Contains("1") && onStates.Contains(formField.Value.ToLower()))
        {
          Console.WriteLine("Changing from " + formField.Value + " to \"1\", but seriously someone should fix the pdfexport rules to return 1 for the checkbox field");
          formField.Value = "1";
        }
      }
    }

  }

}
