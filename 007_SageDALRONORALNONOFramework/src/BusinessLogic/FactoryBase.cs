using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    /// <summary>
    /// Every factory that returns entities should inherit from this class.
	/// This factory stores and checks the context to which it belongs.
    /// </summary>
    public abstract class FactoryBase
    {
		#region Constructors

        public FactoryBase(ContextBase owningContext)
        {
            this.Context = owningContext;
        }


        #endregion

		#region Properties
    
        protected ContextBase Context {get; private set;}
        
        #endregion

        #region protected and private methods
        
		/// <summary>
		/// Throw exception if the context is NULL or has been closed
		/// </summary>
		protected void AssertOpenContext()
		{
			// Also throws when no context was given, since IsClosed treats a null context as
			// closed.
			if (this.IsClosed)
				throw new ContextUnavailableException();
		}

        #endregion

        #region Public methods

        /// <summary>
        /// Close the context and free the resources
        /// </summary>
		public virtual void Close()
        {
        }

		/// <summary>
		/// A missing context counts as closed, so a factory built with null can never pass
		/// AssertOpenContext.
		/// </summary>
		public virtual bool IsClosed
        {
			get{return (this.Context == null || this.Context.IsClosed);}
		}
    
		#endregion
	}
}
