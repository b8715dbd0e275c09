/*
 * Builds an in-memory form document of named pages holding name/value fields, filling each page
 * from export configs that read values off a view model by reflection and pass them through
 * pluggable translate handlers. A caller first creates an ExportContext with CreateExportContext
 * and then calls FillPage once per page or per repeated item. The context's FormDocument collects
 * pages across those calls, and FillPage always writes into the last page in it. For each config
 * matching the page index, FillPage resolves placeholder tokens in the field name, skips names
 * already on the page, and asks getFieldValue for a string. getFieldValue picks the source object
 * and property, then uses the handler's subtype to choose the arguments it passes.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;

namespace VelriNix
{
  public static class FormExporter
  {
    public class FormDocument
    {
      public List<FormPage> FormPages { get; set; }

      public FormDocument()
      {
        FormPages = new List<FormPage>();
      }
    }

    public class FormPage
    {
      public string FormName { get; set; }

      public List<FormField> FormFields { get; set; }

      public FormPage()
      {
        FormFields = new List<FormField>();
      }

      public override string ToString()
      {
        return FormName;
      }
    }

    public class FormField
    {
      public string Name { get; set; }

      public string Value { get; set; }

      /// <summary>
      /// Set by FillPage from its empIndex argument, except for configs whose SourceObject is
      /// "Company", which always get 0.
      /// </summary>
      public int EmpIndex { get; set; }

      public override string ToString()
      {
        return string.Format("{0} = \"{1}\"", this.Name, this.Value);
      }
    }

    public class ExportContext
    {
      public int PageIndex { get; set; }

      public FormDocument Form { get; set; }

      public List<FormExportConfig> Configs { get; set; }

      public List<FormExportHandler> Handlers { get; set; }

      /// <summary>
      /// Passed, with TruncChar2, only to FormExportTranslateTruncatedPropertyHandler delegates,
      /// after the value.
      /// </summary>
      public string TruncChar1 { get; set; }

      public string TruncChar2 { get; set; }

      /// <summary>
      /// Both submitted flags go only to correction-field handlers, after the value and the
      /// config's unresolved FieldName.
      /// </summary>
      public bool IsFedSubmitted { get; set; }

      public bool IsEmpSubmitted { get; set; }
    }

    /// <summary>
    /// The context starts with an empty FormDocument, so addPageFunc must return true on the first
    /// FillPage call; otherwise Last() on the empty page list throws.
    /// </summary>
    public static ExportContext CreateExportContext(List<FormExportConfig> configs, List<FormExportHandler> handlers, string truncChar1, string truncChar2, bool isFedSubmitted, bool isEmpSubmitted)
    {
      return new ExportContext()
      {
        Form = new FormDocument(),
        PageIndex = 0,
        Configs = configs,
        Handlers = handlers,
        TruncChar1 = truncChar1,
        TruncChar2 = truncChar2,
        IsFedSubmitted = isFedSubmitted,
        IsEmpSubmitted = isEmpSubmitted
      };
    }

    public static void FillPage(object vm, ExportContext exportContext, string formName, int pageIndex, Func<bool> addPageFunc, int fieldIndex = 0, int empIndex = 0)
    {
      // addPageFunc decides whether this call starts a new page or keeps filling the last one, so
      // several calls can add fields to one page.
      if (addPageFunc())
      {
        Logger.Log("Adding page {0}...", formName);
        exportContext.Form.FormPages.Add(new FormPage() { FormName = formName });
      }
      var page = exportContext.Form.FormPages.Last();
      // Config order matters: stateCode starts empty on every call, so fields using "^^" that come
      // before the "^^StateCode" config get an empty string in its place.
      var config_list = exportContext.Configs.Where(c => c.PageIndex == pageIndex).ToList();
      string stateCode = "";
      foreach (var config in config_list)
      {
        // Handlers are matched on the part of the method name after the last dot. SingleOrDefault
        // gives null when none match and throws if two handlers share that short name.
        FormExportHandler handler = exportContext.Handlers.Where(h => stripMethodScope(h.Method.MethodName) == config.TranslateFunctionName).SingleOrDefault();
        Logger.Log("Processing config field \"{0}\"...", config.FieldName);

        string fieldName = config.FieldName;
        bool statecode_checked = false;
        string fieldValue = "";

        // Checking state code for each setofstate
        if (fieldName == "^^StateCode")
        {
          // The state code is evaluated before name resolution so later names can use it;
          // statecode_checked stops it from being evaluated a second time below.
          fieldValue = getFieldValue(vm, config, handler, exportContext);
          statecode_checked = true;
          stateCode = fieldValue;
        }

        // Example: with fieldIndex 2 and state code "X", the name "Line##^^Amt" becomes
        // "Line2XAmt".
        if (fieldIndex > 0)
        {
          fieldName = fieldName.Replace("##", fieldIndex.ToString());
          fieldName = fieldName.Replace("^^", stateCode);
        }

        Logger.Log("Resolved field name \"{0}\"", fieldName);
        // With fieldIndex 0 the tokens stay in place, so such names are skipped here. The
        // "^^StateCode" config has still set stateCode by this point, even though its own field is
        // not written.
        if (fieldName.Contains("##") || fieldName.Contains("^^"))
        {
          Logger.Log("Enumerable field with unavailable field index detected.  Skipping...");
          continue;
        }

        // The first config that resolves to a name wins. Later configs with the same resolved
        // name, including ones from later calls on the same page, are never evaluated.
        if (!page.FormFields.Any(f => f.Name == fieldName))
        {
          if (!statecode_checked)
            fieldValue = getFieldValue(vm, config, handler, exportContext);

          Logger.Log("Resolved field value \"{0}\"", fieldValue);
          page.FormFields.Add(new FormField
          {
            Name = fieldName,
            Value = fieldValue,
            EmpIndex = config.SourceObject!="Company" ? empIndex : 0
          });
        }
      }
    }

    /// <summary>
    /// Example: "A.B.C" becomes "C"; a name with no dot is returned unchanged.
    /// </summary>
    private static string stripMethodScope(string methodName) =>
      methodName.LastIndexOf(".") == -1 ? methodName : methodName.Substring(methodName.LastIndexOf(".") + 1);

    /// <summary>
    /// An empty SourceObject uses the whole view model. Any exception inside the try block is
    /// caught, and the value reached so far is used. A failing handler therefore yields its
    /// untranslated input, and a missing SourceObject property yields an empty string.
    /// </summary>
    private static string getFieldValue(object vm, FormExportConfig config, FormExportHandler handler, ExportContext exportContext)
    {

      dynamic fieldValue = null;
      try
      {
        if (string.IsNullOrEmpty(config.SourceObject))
        {
          fieldValue = vm;
        }
        else
        {           
          fieldValue = vm.GetType()    
            .GetProperty(config.SourceObject)
            .GetMethod.Invoke(vm, null);

          if (!string.IsNullOrEmpty(config.SourceProperty))
          {
            // A JObject is read by key, and a missing key gives null and so an empty string. Other
            // objects are read by reflection.
            if (fieldValue.GetType() == typeof(JObject))
            {
              JObject jObj = (JObject)fieldValue;
              if (jObj.Properties().Any(p => p.Name == config.SourceProperty))
                fieldValue = jObj[config.SourceProperty];
              else
                fieldValue = null;
            }
            else
            {
              fieldValue = fieldValue.GetType().GetProperty(config.SourceProperty).GetValue(fieldValue, null); 
            }
          }
          else
          {
            // Without a SourceProperty, the source object reaches the handler as a JSON string,
            // matching the objectJson parameter of the whole-object and correction-field Run
            // methods.
            fieldValue = JsonConvert.SerializeObject(fieldValue);
          }
        }

        if (handler != null)
        {
          // The subtype fixes the argument list; every other subtype, the all-objects one
          // included, receives only the value.
          if (handler is FormExportHandler.FormExportTranslateTruncatedPropertyHandler)
            fieldValue = handler.Method.Delegate.Invoke(new object[] { fieldValue, exportContext.TruncChar1, exportContext.TruncChar2 });
          else if (handler is FormExportHandler.FormExportTranslateCorrectionFieldPropertyHandler)
            fieldValue = handler.Method.Delegate.Invoke(new object[] { fieldValue, config.FieldName, exportContext.IsFedSubmitted, exportContext.IsEmpSubmitted });
          else
            fieldValue = handler.Method.Delegate.Invoke(new object[] { fieldValue });
        }
      }
      catch
      {

      }

      // Null, including a value never set because of a caught exception, becomes an empty string;
      // anything else uses its ToString.
      if (fieldValue == null)
        return "";

      return fieldValue.ToString();
    }

  }

  /// <summary>
  /// The nested subtypes all call the same Delegate and differ only in the argument list their Run
  /// builds; getFieldValue checks the subtype to pick the same shapes.
  /// </summary>
  public class FormExportHandler
  {
    public FormExportHandler(IPluggableMethod method)
    {
      this.Method = method;
    }

    public IPluggableMethod Method { get; set; }

    public class FormExportTranslateAllObjectsHandler : FormExportHandler
    {
      public FormExportTranslateAllObjectsHandler(IPluggableMethod method) : base(method) => Method = method;

      /// <summary>
      /// Run casts the delegate result to string, so a non-null result of another type throws
      /// InvalidCastException.
      /// </summary>
      public string Run(List<object> objects) => (string)this.Method.Delegate.Invoke(new object[] { objects });
    }

    public class FormExportTranslateWholeObjectHandler : FormExportHandler
    {
      public FormExportTranslateWholeObjectHandler(IPluggableMethod method) : base(method) => Method = method;

      public string Run(string objectJson) => (string)this.Method.Delegate.Invoke(new object[] { objectJson });
    }

    public class FormExportTranslateSinglePropertyHandler : FormExportHandler
    {
      public FormExportTranslateSinglePropertyHandler(IPluggableMethod method) : base(method)
      {
      }

      public string Run(string value) => (string)this.Method.Delegate.Invoke(new object[] { value });
    }

    public class FormExportTranslateTruncatedPropertyHandler : FormExportHandler
    {
      public FormExportTranslateTruncatedPropertyHandler(IPluggableMethod method) : base(method)
      {
      }

      public string Run(string value, string truncChar1, string truncChar2) => (string)this.Method.Delegate.Invoke(new object[] { value, truncChar1, truncChar2 });
    }

    public class FormExportTranslateCorrectionFieldPropertyHandler : FormExportHandler
    {
      public FormExportTranslateCorrectionFieldPropertyHandler(IPluggableMethod method) : base(method)
      {
      }

      public string Run(string objectJson, string fieldName, bool isFedSubmitted, bool isEmpSubmitted) => (string)this.Method.Delegate.Invoke(new object[] { objectJson, fieldName, isFedSubmitted, isEmpSubmitted });
    }
  }
}
