/*
 * Produces numbered placeholder labels for imported records that lack a name or reference. It
 * fills two resource format strings from two separate counters, each starting at 1. Every read of
 * NextUnnamed or NextQBConv uses up one number. The counters are static, so all callers share
 * them, and the reset methods restart each at 1.
 */
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	public class UnnamedEntityFactory
	{
		#region I n n e r   E n u m s / S t r u c t / C l a s s e s
		#endregion
		
		#region D e l e g a t e s
		#endregion
		
		#region E v e n t s
		#endregion
		
		#region C o n s t a n t s
		#endregion

		#region S t a t i c   F i e l d s 

		/// <summary>
		/// Created lazily on first access to Instance, with no locking.
		/// </summary>
		static UnnamedEntityFactory			s_instance;
		static uint							s_counterUnnamed;
		static uint							s_counterQBConv;
		static readonly string				s_baseUnnamedFormatText;
		static readonly string				s_baseQBConvFormatText;

		#endregion

		#region F i e l d s
		#endregion 

		#region C / D T o r s 
		
		static UnnamedEntityFactory()
		{
			s_baseUnnamedFormatText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.UnnamedEntityFormatText");
			s_baseQBConvFormatText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.UnnamedEntityFormatTextQBConv");
			s_counterUnnamed = 1;
			s_counterQBConv = 1;
		}

		private UnnamedEntityFactory()
		{
		}

		#endregion 
		
		#region   P u b l i c    P r o p e r t i e s 

		public static UnnamedEntityFactory Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new UnnamedEntityFactory();
				}
				return s_instance;
			}
		}

		public string NextUnnamed
		{
			get
			{
				// The counter is passed before it is incremented, so the first read formats 1 and
				// the next formats 2.
				return string.Format(s_baseUnnamedFormatText, s_counterUnnamed++);
			}
		}

		public string NextQBConv
		{
			get
			{
				return string.Format(s_baseQBConvFormatText, s_counterQBConv++);
			}
		}

		#endregion 
		
		#region   P r o t e c t e d    P r o p e r t i e s 
		#endregion 
		
		#region   P u b l i c    M e t h o d s 

		/// <summary>
		/// Only later reads are affected; labels already handed out can repeat after a reset.
		/// </summary>
		public void ResetUnnamedCounter()
		{
			s_counterUnnamed = 1;
		}
		public void ResetQBConvCounter()
		{
			s_counterQBConv = 1;
		}
		#endregion 
		
		#region   P r o t e c t e d    M e t h o d s 
		#endregion 
		
	}
}
