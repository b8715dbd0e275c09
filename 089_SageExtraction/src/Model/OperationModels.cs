using System.Runtime.Serialization;

// Bodies and answers of service operations that only the Api interfaces name: no code of the
// program builds or reads them, so they carry no members (the service's JSON stays untouched).
namespace Sage.Extraction.Model
{
    [DataContract] public class AccountsReceivableRunRequestAccountsReceivableWorkflowParameters_ { }
    [DataContract] public class BankStatementsRunRequestBankStatementsWorkflowParameters_ { }
    [DataContract] public class BaseDefaultsResponseAccountsReceivableWorkflowParameters_ { }
    [DataContract] public class BaseDefaultsResponseContinuousAssuranceWorkflowParameters_ { }
    [DataContract] public class BaseFeedbackResponse { }
    [DataContract] public class BasePrediction { }
    [DataContract] public class BaseResultsResponseAccountsReceivableResult_ { }
    [DataContract] public class BaseResultsResponseBankStatementResult_ { }
    [DataContract] public class BatchFieldFeedback { }
    [DataContract] public class CarbonCategorisationResult { }
    [DataContract] public class CarbonCategorisationRunRequestCarbonCategorisationWorkflowParameters_ { }
    [DataContract] public class DocumentLevelPrediction { }
    [DataContract] public class DocumentResult { }
    [DataContract] public class DocumentUploadRequestInternal { }
    [DataContract] public class EmailExtractionRequest { }
    [DataContract] public class EmailSettingsRequest { }
    [DataContract] public class ExtractionBatchRequest { }
    [DataContract] public class ExtractionBatchResponse { }
    [DataContract] public class ExtractionResponse { }
    [DataContract] public class FeedBatchStatusRequest { }
    [DataContract] public class FeedStatusResponse { }
    [DataContract] public class FieldPrediction { }
    [DataContract] public class GetEmailAddressesResponse { }
    [DataContract] public class InsertSage50ClientDataRequest { }
    [DataContract] public class InternalBatchFieldFeedback { }
    [DataContract] public class MercuryServiceLegacyEntitiesDeleteExtractionHandlerDeleteExtractionRequest { }
    [DataContract] public class MercuryServiceLegacyEntitiesEndpointsDeleteExtractionHandlerDeleteExtractionRequest { }
    [DataContract] public class Prediction { }
    [DataContract] public class RTTPrediction { }
    [DataContract] public class UpdateEmailAddressRequest { }
}
