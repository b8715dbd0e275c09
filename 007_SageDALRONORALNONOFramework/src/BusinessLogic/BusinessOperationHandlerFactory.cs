/*
 * A lazily created shared factory returns a new plain BaseBusinessOperationHandler whatever
 * handlerID is passed; the settable Instance and the virtual method let a subclass replace that
 * behaviour.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
	public class BusinessOperationHandlerFactory
	{
		private static BusinessOperationHandlerFactory s_Instance;

		virtual public BaseBusinessOperationHandler GetBusinessOperationHandler(string handlerID)
		{
			return new BaseBusinessOperationHandler();
		}

		public static BusinessOperationHandlerFactory Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new BusinessOperationHandlerFactory();
				}
				return s_Instance;
			}
			set { s_Instance = value; }
		}
	}
}
