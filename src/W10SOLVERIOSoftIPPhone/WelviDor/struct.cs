/*
 * Mirrors two native structs byte for byte so that the event and status calls can fill them in
 * through ref parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace WelviDor {
	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct _EVTMSG {
		/// <summary>
		/// With Pack = 1 there is no padding, so _EVTMSG is 3×4 + 32 + 32 + 1024 = 1100 bytes. Each
		/// ByValTStr buffer keeps SizeConst−1 characters plus a terminator.
		/// </summary>
		public int nService;
		public int nEvtType;
		public int nResult;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string strDn1;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string strDn2;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		public string strExtInfo;
	};

	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct _STREST {
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
		public string strRest;
	};
}
