using System;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// PRFieldSetData is used to collect and store the set of properties which are loaded into a DHO.
	/// </summary>
	[Serializable()]
	public class PRFieldSetData : BitSetData, ICloneable
	{
		/// <summary>
		/// The set holds 320 bits, one for each payroll field, and both constructors use this size.
		/// </summary>
		public const int NUMBER_OF_BITS = 320;

		#region Constructors
		public PRFieldSetData()
			: base(NUMBER_OF_BITS)
		{
		}

		public PRFieldSetData(byte[] bytes)
			: base(NUMBER_OF_BITS, bytes)
		{
		}
		#endregion

		#region Methods

		public override Object Clone()
		{
			// The bit array is copied so the clone and the source can change their bits
			// independently.
			return (new PRFieldSetData((byte[])this.Bits.Clone()));
		}
		#endregion
	}
}
