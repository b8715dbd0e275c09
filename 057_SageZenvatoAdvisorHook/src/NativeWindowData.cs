/*
 * Plain value structs that each bundle the arguments of one request: a new field with its usage, a
 * read or tracking request with its callback, and a lookup of UI elements. A copied struct shares
 * the same list instances as the original.
 */
using System;
using System.Collections.Generic;
using MelmeNex.Old.Interfaces;

namespace Sage.Zenvato.Advisor.Hook
{
	internal struct NewFieldPayload
	{
		public NativeWindowSubclass fieldSubclass;
		public UsagePattern usage;
	}
	
	internal struct ReadReqPayload
	{
		public String fieldIdentifier;
		public List<IntPtr> hwndList;
		public FieldReadRequestCallback requestCallback;
	}
	
	internal struct TrackingReqPayload
	{
		public String fieldIdentifier;
		public List<IntPtr> hwndList;
		public FieldTrackingRequestCallback requestCallback;
	}

	internal struct GetUIElementsForFields
	{
		public List<String> fieldIdentifiers;
		public List<IntPtr> hwndList;
	}
}
