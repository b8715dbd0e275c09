/*
 * Runs the merchant-account setup flow. It opens a dialog prefilled from the request and hands the
 * dialog this executor. It then turns the dialog's outcome into response values. The public
 * methods below work on the Request that ExecuteTransaction stores first, so they rely on that
 * call having run. CreateNewMerchantAccount and CreateMerchantAccount forward the shared request
 * and show the returned credentials. ValidateMerchantAccount runs a separate EFTClient of its own.
 * A successful CreateMerchantAccount also writes the company details to a text file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Client
{
  /// <summary>
  /// Used as a TransactionExecutor, and also by the dialog, which receives this instance in its
  /// constructor.
  /// </summary>
  public class CreateMerchantAccountTransaction : TransactionExecutor
  {
    /// <summary>
    /// Holds the request passed to ExecuteTransaction; it is null until that method runs.
    /// </summary>
    protected IEFTRequestResponse Request{ get; set; }

    public override bool ExecuteTransaction(IEFTRequestResponse rr)
    {
      // Must be set before the dialog opens, because the dialog is given this executor and the
      // methods below read Request.
      this.Request = rr;
      using(CreateMerchantAccountDialog2 dlg = new CreateMerchantAccountDialog2(this))
      {
        // Try to pull as much data from the request as we can to populate the form
        dlg.CompanyName = SafeGetValue(rr.RequestValues, "CompanyName");
        // The request key is CompanyAddress1 while the dialog property is CompanyAddress;
        // CreateMerchantAccount writes the edited value back under CompanyAddress1.
        dlg.CompanyAddress = SafeGetValue(rr.RequestValues , "CompanyAddress1"); 
        dlg.CompanyCity = SafeGetValue(rr.RequestValues , "CompanyCity"); 
        dlg.CompanyState = SafeGetValue(rr.RequestValues , "CompanyState");
        dlg.CompanyZip = SafeGetValue(rr.RequestValues , "CompanyZip");
        // Country is fixed to "US" and the contact name is blanked, whatever the request holds.
        dlg.CompanyCountry = "US";
        dlg.ContactName = string.Empty;
    
        DialogResult dialogResult = dlg.ShowDialog();

        // Every result other than Cancel reaches the switch; a UserAction that is neither Back nor
        // Next writes no response values.
        if (dialogResult != DialogResult.Cancel)
        {
          switch(dlg.UserAction)
          {
            // Back reports ResultCodes.Unknown, so the caller can tell it apart from a completed
            // setup.
            case CreateMerchantAccountDialog2.UserActions.Back:
              rr.ResponseValues["TransactionCode"] = TransactionCodes.CreateMerchantAccount;
              rr.ResponseValues["ResultCode"] = ResultCodes.Unknown;  
              rr.ResponseValues["Message"] = "User back";  
              break;
            case CreateMerchantAccountDialog2.UserActions.Next:
              rr.ResponseValues["TransactionCode"] = TransactionCodes.CreateMerchantAccount;
              rr.ResponseValues["ResultCode"] = ResultCodes.Success;
              rr.ResponseValues["MerchantId"] = dlg.MerchantId;
              rr.ResponseValues["MerchantKey"] = dlg.MerchantKey;
              // When a new account was created, Message keeps whatever value it already had.
              if (dlg.NewAccountCreated == false)
              {
                rr.ResponseValues["Message"] = "User entered";
              }
              break;
          }
        }
        else
        {
          // The cancel path sets no TransactionCode in the response.
          rr.ResponseValues["ResultCode"] = ResultCodes.UserCanceled;
          rr.ResponseValues["Message"] = "User canceled";
        }
      }
      // Always returns true, so the loop in EFTClient.Execute ends after this executor runs once.
      return true;
    }
    

    /// <summary>
    /// Marks the shared request as a CreateMerchantAccount transaction in Automatic mode and
    /// forwards it; on Success it shows the returned credentials and passes them out.
    /// </summary>
    public bool CreateNewMerchantAccount(out string merchantId, out string merchantKey)
    {
      this.Request.SystemValues[RequestValueKeys.TransactionCode] = TransactionCodes.CreateMerchantAccount;
      this.Request.ResponseValues[RequestValueKeys.TransactionCode] = TransactionCodes.CreateMerchantAccount;
      this.Request.RequestValues[RequestValueKeys.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Automatic;
      this.Request.SystemValues[RequestValueKeys.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Automatic;

      EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, "Create merchant account transaction");

      this.ForwardTransaction(this.Request);
      // Unboxing throws if ResultCode is missing or holds something other than a ResultCodes
      // value.
      if ((ResultCodes)this.Request.ResponseValues[ResultCodeKeys.ResultCode] == ResultCodes.Success)
      {
        merchantId = this.Request.ResponseValues[MerchantCredentialKeys.MerchantId].ToString();
        merchantKey = this.Request.ResponseValues[MerchantCredentialKeys.MerchantKey].ToString();
        using (MerchantAccountInfoDialog dlg = new MerchantAccountInfoDialog(merchantId, merchantKey))
        {
          dlg.ShowDialog();
          dlg.Dispose();
        }
        return true;
      }
      else
      {
        // The out parameters must be assigned on every path, so failure yields empty strings.
        merchantId = string.Empty;
        merchantKey = string.Empty;
        return false;
      }
    }

    /// <summary>
    /// Lets the user type existing credentials; it neither touches Request nor contacts the
    /// processor.
    /// </summary>
    public bool EnterMerchantAccount(out string merchantId, out string merchantKey)
    {
	    MerchantAccountInfoDialog dlg = new MerchantAccountInfoDialog();
	    DialogResult dialogResult;

      dialogResult = dlg.ShowDialog();
      dlg.Dispose();
      // Only OK counts: Cancel or closing the dialog returns false with empty strings.
      if (dialogResult == DialogResult.OK)
      {
        merchantId = dlg.MerchantId;
        merchantKey = dlg.MerchantKey;
        return true;
      }
      else
      {
        merchantId = string.Empty;
        merchantKey = string.Empty;
        return false;
      }
    }

    /// <summary>
    /// Checks credentials with a fresh EFTClient that is independent of Request, so the shared
    /// request is left untouched.
    /// </summary>
    public bool ValidateMerchantAccount(string merchantId, string merchantKey)
    {
      IEFTClientRequestResponse CreateMerchantAccountForm = new EFTClient();      
      CreateMerchantAccountForm.AcquirerValues["MerchantKey"] = merchantKey;
      CreateMerchantAccountForm.AcquirerValues["MerchantId"] = merchantId;

      // Both flags are false, so the obsolete check in EFTClient.Execute lets the request through.
      CreateMerchantAccountForm.RequestValues[RequestValueKeys.AuthorizationObsolete] = false;
      CreateMerchantAccountForm.RequestValues[RequestValueKeys.AuthorizationRetired] = false;
      CreateMerchantAccountForm.RequestValues[RequestValueKeys.TransactionCode] = TransactionCodes.ValidateMerchantAccount;
      CreateMerchantAccountForm.RequestValues[RequestValueKeys.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Automatic;

      // Execute performs authentication and the install check. If Sage Exchange is not installed,
      // it returns without setting a result, so ResultCode stays Unknown from the constructor and
      // the default branch below reports an invalid account.
      CreateMerchantAccountForm.Execute();

      switch ((ResultCodes)CreateMerchantAccountForm.ResponseValues[ResultCodeKeys.ResultCode])
      {
        case ResultCodes.Success:
          return true;
        // Only CommunicationError gets its own message; every other non-success code, Unknown
        // included, is shown as an invalid account.
        case ResultCodes.CommunicationError:
          EFTMessageBox.Show(null, 0, StringResources.ResourceManager.GetString("Create_MerchantAccount_CommError"), StringResources.ResourceManager.GetString("Default_MessageBox_Caption"),
            MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
          return false;
        default:
          EFTMessageBox.Show(null, 0, StringResources.ResourceManager.GetString("Create_MerchantAccount_InvalidAccount"), StringResources.ResourceManager.GetString("Default_MessageBox_Caption"),
            MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
          return false;
      }
    }

    /// <summary>
    /// Copies the dialog's company fields into Request, mirrors them into SystemValues and forwards
    /// the request. On Success it records the form and shows the new credentials.
    /// </summary>
    public bool CreateMerchantAccount(CreateMerchantAccountDialog2 dlg, out string merchantId, out string merchantKey)
    {
      Request.RequestValues[RequestValueKeys.AuthorizationObsolete] = false;
      Request.RequestValues[RequestValueKeys.AuthorizationRetired] = false;
      Request.RequestValues[RequestValueKeys.CompanyName] = dlg.CompanyName;
      if (Request.RequestValues.ContainsKey(RequestValueKeys.CompanyAddress1))
      {
        Request.RequestValues[RequestValueKeys.CompanyAddress1] = dlg.CompanyAddress;
      }
      else
      {
        Request.RequestValues.Add(RequestValueKeys.CompanyAddress1, dlg.CompanyAddress);
      }
      Request.RequestValues[RequestValueKeys.CompanyCity] = dlg.CompanyCity;
      Request.RequestValues[RequestValueKeys.CompanyState] = dlg.CompanyState;
      Request.RequestValues[RequestValueKeys.CompanyCountry] = dlg.CompanyCountry;
      Request.RequestValues[RequestValueKeys.CompanyZip] = dlg.CompanyZip;
      Request.RequestValues[RequestValueKeys.CompanyTelephoneNumber] = dlg.CompanyTelephone;
      Request.RequestValues[RequestValueKeys.CompanyEmailAddress] = dlg.CompanyEmailAddress;
      Request.RequestValues[RequestValueKeys.CompanyFax] = dlg.CompanyFax;
      Request.RequestValues[RequestValueKeys.ContactName] = dlg.ContactName;
      Request.RequestValues[RequestValueKeys.TransactionCode] = TransactionCodes.CreateMerchantAccount;
      Request.RequestValues[RequestValueKeys.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Automatic;

      // Overwrites every matching SystemValues entry. EFTClient.CopyRequestValues keeps existing
      // system keys, so without this step the earlier copies would shadow the dialog's edits.
      foreach (KeyValuePair<string, object> kvp in Request.RequestValues)
      {
        Request.SystemValues[kvp.Key] = kvp.Value;
      }
      
      ForwardTransaction(Request);
      
      // Null, not empty, on the failure paths.
      merchantId = null;
      merchantKey = null;
      switch ((ResultCodes)Request.ResponseValues[ResultCodeKeys.ResultCode])
      {
        case ResultCodes.Success:
          // Reads RequestValues, so it records what was sent rather than what came back.
          RecordMerchantAccountForm();
          merchantId = Request.ResponseValues[MerchantCredentialKeys.MerchantId].ToString();
          merchantKey = Request.ResponseValues[MerchantCredentialKeys.MerchantKey].ToString();
          using (MerchantAccountInfoDialog merchantAccountInfoDialog = new MerchantAccountInfoDialog(merchantId, merchantKey))
          {
            merchantAccountInfoDialog.ShowDialog();
            merchantAccountInfoDialog.Dispose();
            return true;
          }
        case ResultCodes.CommunicationError:
          EFTMessageBox.Show(null, 0, StringResources.ResourceManager.GetString("Create_MerchantAccount_CommError"), StringResources.ResourceManager.GetString("Default_MessageBox_Caption"),
            MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
          return false;
        default:
          // Failures other than communication errors show the response's own Message text.
          EFTMessageBox.Show(null, 0, Request.ResponseValues["Message"].ToString(), StringResources.ResourceManager.GetString("Default_MessageBox_Caption"), 
            MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
          return false;
      }
    }

    /// <summary>
    /// Writes the company details as "key: value" lines to a fixed-name file. The folder is
    /// CompanyDataPath from AppDataValues, or the current directory when that is empty. Any
    /// exception is swallowed, so a write failure never changes the transaction result.
    /// </summary>
    protected void RecordMerchantAccountForm()
    {
      StringBuilder fileName = new StringBuilder(SafeGetValue(Request.AppDataValues, "CompanyDataPath"));

      // An empty data path falls back to the working directory, for example C:\Data, which becomes
      // C:\Data\ plus the file name.
      if (fileName.Length == 0)
      {
        fileName.Append(Directory.GetCurrentDirectory());
      }
      // Ensures exactly one separator: "C:\Co" becomes "C:\Co\", while "C:\Co\" is left as is.
      if (fileName.ToString().EndsWith("\\") == false)
      {
        fileName.Append("\\");
      }
      fileName.Append("TORDALORAccountApplicationForm.txt");

      try
      { 
        // StreamWriter with a path replaces any existing file of that name.
        TextWriter tw = new StreamWriter(fileName.ToString());

        WriteLine(tw, RequestValueKeys.CompanyName);
        WriteLine(tw, RequestValueKeys.CompanyAddress1);
        WriteLine(tw, RequestValueKeys.CompanyCity);
        WriteLine(tw, RequestValueKeys.CompanyState); 
        WriteLine(tw, RequestValueKeys.CompanyZip );
        WriteLine(tw, RequestValueKeys.CompanyCountry);
        WriteLine(tw, RequestValueKeys.ContactName);
        WriteLine(tw, RequestValueKeys.CompanyEmailAddress);
        WriteLine(tw, RequestValueKeys.CompanyTelephoneNumber);
        WriteLine(tw, RequestValueKeys.CompanyFax);
        
        tw.Close();
      }
      catch(Exception)
      {
      }
    }
    
    /// <summary>
    /// Produces lines such as "CompanyCity: Springfield", taking the value from RequestValues by
    /// key.
    /// </summary>
    protected void WriteLine(TextWriter writer, string key)
    {
		  writer.WriteLine(string.Format("{0}: {1}", key, SafeGetValue(Request.RequestValues, key)));
    }
  }
}
