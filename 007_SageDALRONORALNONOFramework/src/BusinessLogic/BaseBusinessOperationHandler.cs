/*
 * Execute calls DoCommand, which raises OnCommand with the value stored in CommandParameter; if
 * nothing is subscribed, it does nothing, and subclasses may override Execute.
 */
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
	public class BaseBusinessOperationHandler
	{
		public event BusinessCommandEventHandler OnCommand;

		public virtual void Execute()
		{
			DoCommand();
		}

		public void DoCommand()
		{
			if (OnCommand != null)
			{
				OnCommand(m_Param);
			}
		}

		private object m_Param;
		public object CommandParameter
		{
			get { return m_Param; }
			set { m_Param = value; }
		}
	}
}
