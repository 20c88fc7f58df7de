/*
 * Exposes a native telephony library to .NET and COM callers. Each of the DLL's exported functions
 * is declared with DllImport and wrapped by one public method of the interface. Every wrapper
 * passes its arguments through unchanged and returns the native int as it is, so all error
 * checking is left to the caller. The class has no fields, so no order of calls is tracked or
 * enforced on the managed side. Strings cross as ANSI char pointers, the C# default DllImport
 * character set, and the two ref structs are marshalled in and out using the layouts declared in
 * struct.cs.
 */
using System;
using System.Runtime.InteropServices;

namespace WelviDor {
	/// <summary>
	/// The fixed Guid gives the class a stable COM class identity across rebuilds, so registrations
	/// and clients that refer to it by that identifier keep resolving to it.
	/// </summary>
	[Guid("C3329814-843C-4884-B92B-A66795B86B33")]
	public class CSKBIMSOpenAPI : ISKBIMSOpenAPI {
		// 초기화 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_Init(string strAppKey);
		// 종료 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_Close();
		// 로그인 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_Login(string strUserID, string strPasswd);
		// 로그아웃 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_Logout();
		// 사용자 생성 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_CreateUser(string strUserId, string strPasswd, string strTelNum, string strAuthNo);
		// 패스워드 변경 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_ChgPasswd(string strUserId, string strPasswd, string strTelNum, string strAuthNo);
		// 이벤트 조회(큐에서 pop 하는 함수) 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_GetEvent(ref _EVTMSG stEvtMsg);
		// 착신전환 상태 조회 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_GetRest(ref _STREST stRest);
		// 착신전환 설정 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_SetRest(int nFlag);
		// 사용자 정보 조회 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_GetProfile(string strServiceName, string strProfileName);
		// 인증번호요청(SMS) 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_AuthSms(string strTelNum);
		// 인증번호요청(TTS) 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_AuthTts(string strTelNum);
		// Click_Call 시작 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_Start(string strDestDn, int nRecordF, int nEventF, int nAutoAnswerF);
		// Click_Call 종료 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_Stop();
		// Click_Call 중 녹취 시작 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_StartRecord();
		// Click_Call 중 녹취 종료 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_StopRecord();
		// Click_Call 상태 조회 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_ClickCall_CallStatus();
		// Conference 시작(발신) 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_Start(string strCallee, int nEventF);
		// Conference 종료 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_Stop();
		// Conference 상태 조회 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_CallStatus();
		// Conference 중 인원 추가 요청 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_Add(string strCallee);
		// Conference 중 인원 제거 요청 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_Cnfr_Del(string strCallee);
		// Call Transfer 시작(발신) 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_CallTransfer_Start(string strDn, int nDisplayType);
		// Call Pickup 시작(발신) 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_CallPickup_Start(int nAutoAnswerF, int nDisplayType);
		// Call Forward 상태 조회 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_CallForward_Get();
		// Call Forward 설정 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_CallForward_Reg(string strCfType, string strCfDn);
		// Call Forward 해제 함수
		[DllImport("SOLVERIO_OpenAPI_IMS.dll")]
		public static extern int IMS_CallForward_Rel(string strCfType);

		/// <summary>
		/// The DLL is not loaded when the class is constructed but on the first call into any of
		/// these imports, so a missing DLL surfaces as a DllNotFoundException from whichever
		/// wrapper runs first.
		/// </summary>
		public int API_Init(string strAppKey) {
			return IMS_Init(strAppKey);
		}
		public int API_Close() {
			return IMS_Close();
		}
		/// <summary>
		/// The user ID and password reach the DLL as ANSI strings, so characters outside the system
		/// code page may be altered before the native side sees them.
		/// </summary>
		public int API_Login(string strUserID, string strPasswd) {
			return IMS_Login(strUserID, strPasswd);
		}
		public int API_Logout() {
			return IMS_Logout();
		}
		public int API_CreateUser(string strUserId, string strPasswd, string strTelNum, string strAuthNo) {
			return IMS_CreateUser(strUserId, strPasswd, strTelNum, strAuthNo);
		}
		public int API_ChgPasswd(string strUserId, string strPasswd, string strTelNum, string strAuthNo) {
			return IMS_ChgPasswd(strUserId, strPasswd, strTelNum, strAuthNo);
		}
		/// <summary>
		/// Passing by ref marshals the caller's struct into native memory and copies it back after
		/// the call, so whatever the DLL writes into its fields appears in stEvtMsg on return. The
		/// struct must keep exactly the layout in struct.cs, or fields are read from the wrong
		/// offsets.
		/// </summary>
		public int API_GetEvent(ref _EVTMSG stEvtMsg) {
			return IMS_GetEvent(ref stEvtMsg);
		}
		/// <summary>
		/// Uses the same in-and-out copy as API_GetEvent, through an 8-character buffer that holds
		/// at most 7 characters plus the terminator.
		/// </summary>
		public int API_GetRest(ref _STREST stRest) {
			return IMS_GetRest(ref stRest);
		}
		public int API_SetRest(int nFlag) {
			return IMS_SetRest(nFlag);
		}
		public int API_GetProfile(string strServiceName, string strProfileName) {
			return IMS_GetProfile(strServiceName, strProfileName);
		}
		public int API_AuthSms(string strTelNum) {
			return IMS_AuthSms(strTelNum);
		}
		public int API_AuthTts(string strTelNum) {
			return IMS_AuthTts(strTelNum);
		}
		/// <summary>
		/// The three int flags are forwarded as plain 32-bit values; this wrapper gives them no
		/// meaning and does no range check.
		/// </summary>
		public int API_ClickCall_Start(string strDestDn, int nRecordF, int nEventF, int nAutoAnswerF) {
			return IMS_ClickCall_Start(strDestDn, nRecordF, nEventF, nAutoAnswerF);
		}
		public int API_ClickCall_Stop() {
			return IMS_ClickCall_Stop();
		}
		public int API_ClickCall_StartRecord() {
			return IMS_ClickCall_StartRecord();
		}
		public int API_ClickCall_StopRecord() {
			return IMS_ClickCall_StopRecord();
		}
		public int API_ClickCall_CallStatus() {
			return IMS_ClickCall_CallStatus();
		}
		public int API_Cnfr_Start(string strCallee, int nEventF) {
			return IMS_Cnfr_Start(strCallee, nEventF);
		}
		public int API_Cnfr_Stop() {
			return IMS_Cnfr_Stop();
		}
		public int API_Cnfr_CallStatus() {
			return IMS_Cnfr_CallStatus();
		}
		public int API_Cnfr_Add(string strCallee) {
			return IMS_Cnfr_Add(strCallee);
		}
		public int API_Cnfr_Del(string strCallee) {
			return IMS_Cnfr_Del(strCallee);
		}
		public int API_CallTransfer_Start(string strDn, int nDisplayType) {
			return IMS_CallTransfer_Start(strDn, nDisplayType);
		}
		public int API_CallPickup_Start(int nAutoAnswerF, int nDisplayType) {
			return IMS_CallPickup_Start(nAutoAnswerF, nDisplayType);
		}
		public int API_CallForward_Get() {
			return IMS_CallForward_Get();
		}
		/// <summary>
		/// A null argument is marshalled as a null pointer rather than an empty string, so the DLL
		/// alone decides what happens with it.
		/// </summary>
		public int API_CallForward_Reg(string strCfType, string strCfDn) {
			return IMS_CallForward_Reg(strCfType, strCfDn);
		}
		public int API_CallForward_Rel(string strCfType) {
			return IMS_CallForward_Rel(strCfType);
		}
	}
}
