using System;
using System.Linq;

namespace MelmeNex.Core
{
	/// <summary>
	/// Represents strongly-typed string identifier.
	/// </summary>
	[Serializable]
	public class WindowIdentifier
	{

		//Static constructor for initialization of static members
		static WindowIdentifier()
		{
			// A single shared instance with public setters, so a change made through Empty is seen
			// by every user of it.
			ms_empty = new WindowIdentifier(String.Empty, String.Empty);
		}

		/// <summary>
		/// Instantiates an default empty instance
		/// </summary>
		public WindowIdentifier()
		{
			HostWindowId = String.Empty;
			ControlId = String.Empty;
		}

		/// <summary>
		/// Instantiate a new object using the data in wndId for initialization.
		/// </summary>
		/// <param name="wndId">WindowIdentifier to use for initialization.</param>
		public WindowIdentifier(WindowIdentifier wndId)
		{
			HostWindowId = wndId.HostWindowId;
			ControlId = wndId.ControlId;
		}

		/// <summary>
		/// Instantiates an instance with the provided IDs
		/// </summary>
		/// <param name="hostWindowId">The host adapter window id</param>
		/// <param name="controlId">The embedded user control id</param>
		public WindowIdentifier(string hostWindowId, string controlId)
		{
			HostWindowId = hostWindowId;
			ControlId = controlId;
		}

		#region properties

		/// <summary>
		/// The schema version number for this instance
		/// </summary>
		public uint Version { get; set; }

		/// <summary>
		/// Id of the window (host) the window is hosted in
		/// </summary>
		public string HostWindowId { get; set; }
		/// <summary>
		/// Id of the control (guest) hosted in a window
		/// </summary>
		public string ControlId { get; set; }

		/// <summary>
		/// Determines if the host window Id is a pattern or a specific id. 
		/// If the Id is specific then this should be set to false to prevent 
		/// the system from performing other tasks like using regular expression
		/// processing.
		/// </summary>
		public bool HostWindowIdIsPattern { get; set; }

		/// <summary>
		/// Static empty identifier
		/// </summary>
		public static WindowIdentifier Empty
		{
			get { return ms_empty; }
		}

		#endregion

		/// <summary>
		/// Determines if two objects are unequal.
		/// </summary>
		/// <param name="a">Left side.</param>
		/// <param name="b">Right side.</param>
		public static bool operator !=(WindowIdentifier a, WindowIdentifier b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Determines if two objects are equal.
		/// </summary>
		/// <param name="a">Left side.</param>
		/// <param name="b">Right side.</param>
		public static bool operator ==(WindowIdentifier a, WindowIdentifier b)
		{
			// If the left side is set, let it compare itself to the right side.
			if (!System.Object.ReferenceEquals(a, null))
			{
				// Defers to Equals, which tests only HostWindowId and ControlId. Version and
				// HostWindowIdIsPattern do not affect equality.
				return a.Equals(b);
			}

			// Left side is null; equal only when the right side is null too.
			return System.Object.ReferenceEquals(b, null) || b.Equals(a);
		}

		/// <summary>
		/// Determines whether this instance and a specified object, which must also be a <see cref="WindowIdentifier"/> object, have the same value.
		/// </summary>
		/// <param name="obj">The <see cref="WindowIdentifier"/> object to compare to this instance.</param>
		public override bool Equals(object obj)
		{
			bool areEqual = ReferenceEquals(this, obj);

			if (!areEqual && obj != null && (obj is WindowIdentifier))
			{
				WindowIdentifier wndId = obj as WindowIdentifier;

				// Ordinal, case-sensitive comparison. A null HostWindowId or ControlId on this
				// side throws NullReferenceException.
				areEqual = (HostWindowId.Equals(wndId.HostWindowId) && ControlId.Equals(wndId.ControlId));
			}

			return areEqual;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			// Consistent with Equals because it uses the same two fields. Swapping the two IDs
			// gives the same hash, and a null field throws.
			int hash = HostWindowId.GetHashCode() + ControlId.GetHashCode();

			return hash;
		}

		private static WindowIdentifier ms_empty;
	}
}
