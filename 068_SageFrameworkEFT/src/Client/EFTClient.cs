using System;
using System.Collections.Generic;
using System.Text;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Client
{
  /// <summary>
  /// The client of the EFTrequestResponse class.
  /// </summary>
  public class EFTClient : IEFTRequestResponse, IEFTClientRequestResponse
  {
    #region Constructor

    /// <summary>
    /// The class constructor.
    /// </summary>
    public EFTClient()
    {
      Config = new ComponentConfiguration();
      RequestValues = new Dictionary<string, object>();
      // Defaults ensure TransactionCode and ResultCode exist, so later casts of these keys do not
      // fail on a fresh client.
      RequestValues[RequestValueKeys.TransactionType] = TransactionTypes.Unknown;
      RequestValues[RequestValueKeys.TransactionCode] = TransactionCodes.Unknown;
      AcquirerValues = new Dictionary<string, object>();
      SystemValues = new Dictionary<string, object>();
      ResponseValues = new Dictionary<string, object>();
      ResponseValues[RequestValueKeys.ResultCode] = ResultCodes.Unknown;
      AppDataValues = new Dictionary<string, object>();
    }
    #endregion

    #region Properties

    /// <summary>
    /// The configuration used for the request.
    /// </summary>
    private ComponentConfiguration Config { get; set; }
    /// <summary>
    /// The transaction processor name
    /// </summary>
    private string ReqTransactionProcessorName
    {
      get;
      set;
    }
    /// <summary>
    /// The request values
    /// </summary>
    public Dictionary<string, object> RequestValues { get; set; }

    /// <summary>
    /// The acquirer values.
    /// </summary>
    public Dictionary<string, object> AcquirerValues { get; set; }

    /// <summary>
    /// The system values.
    /// </summary>
    public Dictionary<string, object> SystemValues { get; set; }

    /// <summary>
    /// The response values
    /// </summary>
    public Dictionary<string, object> ResponseValues { get; set; }

    /// <summary>
    /// Extra information used by the configuration file.
    /// </summary>
    public Dictionary<string, object> AppDataValues { get; set; }
    #endregion

    #region Methods

    /// <summary>
    /// Process a request.
    /// </summary>
    public void Execute()
    {
      // A failed authentication only logs and leaves ResultCode Unknown; no transaction runs.
      if (AssemblyAuthentication.Authenticate() == false)
      {
        EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Warning, "Calling assembly failed authentication");
        ResponseValues[ResultCodeKeys.ResultCode] = ResultCodes.Unknown;
      }
      else if (this.IsTransactionObsolete())
      {
        EFTMessageBox.Show(null, 0, StringResources.Authorization_Obsolete_Error_Message, StringResources.Default_MessageBox_Caption,
          MessageBoxExButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        ResponseValues[ResultCodeKeys.ResultCode] = ResultCodes.Unknown;
        ResponseValues["Message"] = "Obsolete or retired";
      }
      else
      {
        // Recorded before any install attempt, so it reflects the state when the call began.
        ResponseValues["IsSageExchangeInstalled"] = SageExchangeInstaller.IsInstalled();
        // If Sage Exchange isnt installed, try to install it
        if (!SageExchangeInstaller.IsInstalled())
        {
          System.Diagnostics.Process[] processes;

          processes = System.Diagnostics.Process.GetProcessesByName(StringResources.Sage_Exchange_Installer_Name);
          // A running installer stops here without setting a result code, leaving it Unknown.
          if (processes.Length != 0)
          {
            EFTMessageBox.Show(null, 0, StringResources.Sage_Exchange_Install_Running, StringResources.Default_MessageBox_Caption,
            MessageBoxExButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            return;
          }
          // After installing, the transaction is not run; the caller must call Execute again.
          SageExchangeInstaller.Install();
        }
        else
        {
          RequestValues[RequestValueKeys.RequestId] = GenerateRequestId();
          ReqTransactionProcessorName = Config.GetValue("EFT.Processor");
          SystemValues[TransactionProcessorKeys.TransactionProcessorName] = ReqTransactionProcessorName;

          ResponseValues["Message"] = StringResources.ResourceManager.GetString("EFTClient_Title");
          RequestValues["SystemUserId"] = System.Environment.UserName;
          SystemValues["SystemUserId"] = System.Environment.UserName;

          EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.RequestResponse, "Transaction Start ==============================================================");
          EFTDiagnosticTools.DumpRequest(this, "Initial request");
          // Executors return false to repeat; the factory is asked again each pass, so a changed
          // TransactionCode can pick a new handler.
          while (true)
          {
            IEFTTransactionHandler tx = TransactionFactory.CreateTransactionExecutor(this);

            if (tx != null)
            {
              // Fills SystemValues only for keys not yet set, so values an executor wrote earlier
              // survive the next pass.
              CopyRequestValues();
              if (tx.ExecuteTransaction(this)) // True means we're done
              {
                break;
              }
              // otherwise, loop back and perform the transaction again
            }
            else
            {
              EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Error2, "No transaction handler found for {0}", RequestValues[RequestValueKeys.TransactionCode].ToString());
              ResponseValues["Message"] = string.Format("No transaction handler found for {0}", RequestValues[RequestValueKeys.TransactionCode].ToString());
              ResponseValues[ResultCodeKeys.ResultCode] = ResultCodes.ConfigurationError;
              break;
            }
          }
          // SystemValues is emptied afterwards, so a second Execute on the same client starts from
          // fresh system values.
          SystemValues = new Dictionary<string, object>();
          EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.RequestResponse, "Transaction End ================================================================");
        }
      }
    }

    /// <summary>
    /// Print a receipt.
    /// </summary>
    public void PrintReceipt()
    {
      IEFTReceipt eftReceipt;

      eftReceipt = EFTReceiptFactory.Create("EFTReceipt");
      if (RequestValues.ContainsKey(RequestValueKeys.RequestId) == false)
      {
        RequestValues[RequestValueKeys.RequestId] = GenerateRequestId();
      }
      eftReceipt.Print(this);
    }

    /// <summary>
    /// Copy Request values to the system values
    /// </summary>
    protected void CopyRequestValues()
    {
      foreach (KeyValuePair<string, object> kvp in RequestValues)
      {
        if (SystemValues.ContainsKey(kvp.Key) == false)
        {
          SystemValues[kvp.Key] = kvp.Value;
        }
      }
    }

    /// <summary>
    /// Generate a request ID
    /// </summary>
    /// <returns></returns>
    protected string GenerateRequestId()
    {
      // Tick count of local time; two requests in the same tick get the same ID.
      return DateTime.Now.Ticks.ToString();
    }    
    
    /// <summary>
    /// Is the transaction obsolete?
    /// </summary>
    /// <returns>True if the transaction should be rejected</returns>
    protected bool IsTransactionObsolete()
    {
      // Either flag rejects the transaction. The keys' values must be bools or the cast throws.
      if ((this.RequestValues.ContainsKey(RequestValueKeys.AuthorizationObsolete) && (bool)this.RequestValues[RequestValueKeys.AuthorizationObsolete])
        || (this.RequestValues.ContainsKey(RequestValueKeys.AuthorizationRetired) && (bool)this.RequestValues[RequestValueKeys.AuthorizationRetired]))
      {
        switch ((TransactionCodes)this.RequestValues[RequestValueKeys.TransactionCode])
        {
          case TransactionCodes.Unknown:
          case TransactionCodes.Sale:
          case TransactionCodes.Authorization:
          case TransactionCodes.Completion:
          case TransactionCodes.Void:
          case TransactionCodes.Refund:
          case TransactionCodes.Credit:
          case TransactionCodes.UpdateTransaction:
            return true;
        }
      }
      return false;
    }
    #endregion
  }
}
