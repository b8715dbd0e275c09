/*
 * Native 8-byte struct with static helpers that copy or destroy an exception_ptr through Module1.
 * Copy does nothing when the target pointer is null.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace std {
	[StructLayout(LayoutKind.Sequential, Size=8)]
	[NativeCppClass]
	internal struct exception_ptr {

		[SpecialName]
		public unsafe static void Copy(std.exception_ptr* target, std.exception_ptr *source) {
			if (target != null){
				Module1.__ExceptionPtrCopy(target, source);
			}
		}

		[SpecialName]
		public unsafe static void Destroy(std.exception_ptr *target){
			Module1.__ExceptionPtrDestroy(target);
		}
	}
}
