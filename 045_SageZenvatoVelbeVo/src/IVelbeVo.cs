using System.Collections.Generic;
using System.ServiceModel;

namespace Sage.Zenvato.VelbeVo
{
   // ********************************************************
   //  VelbeVo.IVelbeVo
   // --------------------------------------------------------
   /// <summary>
   /// Automation service inferface for screen automation. 
   /// </summary>
   [ServiceContract]
   public interface IVelbeVo
   {
      #region methods
      /// <summary>
      /// Opens the screen, given a dictionary of parameters. The parameters are dependent on entities type to be
      /// launched.
      /// </summary>
      /// <param name="parameters">Dictionary of parameters to launch the screen. Entity type is based on the parameters
      /// provided in the dictionary. EntityType parameter determines what screen to launch
      /// </param>
      [OperationContract(IsOneWay=false)]
      [FaultContract(typeof(RecordNotFoundFault))]
      [FaultContract(typeof(CompanyNotOpenFault))]
      [FaultContract(typeof(SystemFault))]
      void OpenScreen(Dictionary<string, string> parameters);
      #endregion

      #region properties
      /// <summary>
      /// CommandMode parameter key name and possible values are provided
      /// </summary>
      string CommandModeKeyName
      {
         [OperationContract(IsOneWay=false)]
         get;
      }

      /// <summary>
      /// ViewThis or modify entity value as defined in the CommandMode key
      /// </summary>
      string CommandModeViewThisValue
      {
         [OperationContract(IsOneWay=false)]
         get;
      }

      /// <summary>
      /// ViewAll or launch listview as defined in the CommandMode key
      /// </summary>
      string CommandModeViewAllValue
      {
         [OperationContract(IsOneWay=false)]
         get;
      }
      /// <summary>
      /// Create a new entity as defined in the CommandMode key
      /// </summary>
      string CommandModeCreateNewValue
      {
         [OperationContract(IsOneWay=false)]
         get;
      }

      /// <summary>
      /// Entity type parameter key name
      /// </summary>
      string EntityTypeKeyName
      {
         [OperationContract(IsOneWay=false)]
         get;
      }

      /// <summary>
      /// Entity guid key name
      /// </summary>
      string EntityGuidKeyName
      {
         [OperationContract(IsOneWay=false)]
         get;
      }

      /// <summary>
      /// Customer entity reference key name. This is used when launching a sales invoice
      /// screen with a new customer.
      /// </summary>
      string CustomerReferenceKeyName
      {
         [OperationContract(IsOneWay=false)]
         get;
      }
      #endregion
   }
}
