using System.Xml.Serialization;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Class identifier for accounts - each class has a default sign associated with it 
    /// </summary>
    public enum AccountTypes : int
    {
        /// <summary>
        /// Values are implicit and sequential. Cash is 0, Income is 21 and Unused16 is 30. The
        /// Unused members keep the numbering, so do not remove or reorder them.
        /// </summary>
        Cash = 0,                       
		Receivable,                     
        Inventory,                      
        ReceivableRetainage,                  
        OthCurAsset,                    
		FixedAsset,                   
		AccumDepr,			
        Unused2,             
		OtherAssets,                  
		Unused4,
		Payable,
        PayableRetainage,                     
		OthCurLiability,                  
		Unused6,           
		OthLiability,                 
		Unused7,
		EquityNoClose,                
		Unused8,          
		RetEarn,                      
		EquityClose,                  
		Unused9,
		Income,                       
		Unused10,         
		CostSales,                    
		Expense,                      
		Unused11,                         
		Unused12,                         
		Unused13,                         
		Unused14,                         
		Unused15,                         
        Unused16,                        

    }

    /// <summary>
    /// Explicit values fix the numbers independently of member order.
    /// </summary>
    public enum BasicActionStatus : int
    {
        NotStarted = 0,
        InProgress = 1,
        Completed = 2,
        // the name 077's web view browser (after 018's) reads for a finished initialisation
        Ended = Completed,
        // the name 018's web view browser reads for an initialisation not yet begun
        None = NotStarted
    }

    /// <summary>
    /// Explicit numbers. Add new services with new values rather than reusing old ones.
    /// </summary>
    public enum CloudServiceType : int
    {
        None = 0,
        BankingCloud = 1,
        PaymentCloud = 2,
        RemoteDataAccess = 3,
        PriteBex = 4,
        SageNetwork = 5, //UltraAlerts
        AIDocCapture = 6,
        // The names the cloud onboarding wizard gives these services.
        BANKFEEDS = BankingCloud,
        BILLPAY = PaymentCloud,
        BACKUP = RemoteDataAccess,
        GATEWAY = PriteBex,
        SAGEBUSINESSCLOUD = SageNetwork,
        DOCAI = AIDocCapture,
    }
    /// <summary>
    /// Enumeration used to describe the level of encryption to be used
    /// when encrypting a data structure.
    /// </summary>
    public enum EncryptionLevel 
    {
        /// <summary>
        /// Explicit values fix the stored number for each level.
        /// </summary>
        Standard=0,
        Enhanced=1,
        AES=2,
        // Names 050 uses for the levels above: user and role data is kept at Standard, role permissions at Enhanced.
        PEACH_CUSTOMER_DB = Standard,
        Level1 = Standard,
        Role = Standard,
        StrongPermission = Enhanced,
    };
}
