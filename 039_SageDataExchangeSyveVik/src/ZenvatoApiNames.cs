// The adapter was written against the program's outside-program API under the name
// Sage.Zenvato.API; that API is 107's (Sage.Zenvato.Domain). Its company ("Company") is 107's
// CompanyContext, its entity base ("Entity") 107's BaseDomainEntity, and each "<Entity>List" the
// EntityList<Entity> that the entity's factory List() gives. The engine's contracts (QueryDeltaState,
// read without a using by the readers) are the model's (123).
global using Sage.Data.Exchange.Model;
global using Company = Sage.Zenvato.Domain.CompanyContext;
global using Entity = Sage.Zenvato.Domain.Entities.BaseDomainEntity;
global using CustomerList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.Customer>;
global using VendorList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.Vendor>;
global using SalesOrderList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.SalesOrder>;
global using QuoteList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.Quote>;
global using ProposalList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.Proposal>;
global using PurchaseOrderList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.PurchaseOrder>;
global using CustomerCreditMemoList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.CustomerCreditMemo>;
global using VendorCreditMemoList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.VendorCreditMemo>;
global using GeneralJournalEntryList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.GeneralJournalEntry>;
