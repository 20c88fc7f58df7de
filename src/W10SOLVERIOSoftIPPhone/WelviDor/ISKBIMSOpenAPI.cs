/*
 * Declares the contract that CSKBIMSOpenAPI implements, with one int-returning method per native
 * operation, grouped into account, event, conference, transfer, pickup, click-call and forwarding
 * calls.
 */
using System;
using System.Runtime.InteropServices;

namespace WelviDor {
	/// <summary>
	/// The Guid fixes the COM interface identity, and COM clients bind to these members by their
	/// position, so reordering or inserting methods breaks clients built against this layout.
	/// </summary>
	[Guid("97242724-5165-4E6B-BFCD-A867739B741A")]
	public interface ISKBIMSOpenAPI {
		int API_Init(string strAppKey);
		int API_Close();
		int API_Login(string strUserID, string strPasswd);
		int API_Logout();
		int API_CreateUser(string strUserId, string strPasswd, string strTelNum, string strAuthNo);
		int API_ChgPasswd(string strUserId, string strPasswd, string strTelNum, string strAuthNo);
		/// <summary>
		/// Both struct parameters are ref, so the implementation can fill them in for the caller.
		/// </summary>
		int API_GetEvent(ref _EVTMSG stEvtMsg);
		int API_GetRest(ref _STREST stRest);
		int API_SetRest(int nFlag);
		int API_GetProfile(string strServiceName, string strProfileName);
		int API_AuthSms(string strTelNum);
		int API_AuthTts(string strTelNum);
		// Conference
		int API_Cnfr_Start(string strCallee, int nEventF);
		int API_Cnfr_Stop();
		int API_Cnfr_CallStatus();
		int API_Cnfr_Add(string strCallee);
		int API_Cnfr_Del(string strCallee);
		// Call Transfer
		int API_CallTransfer_Start(string strDn, int nDisplayType);
		// Call Pickup
		int API_CallPickup_Start(int nAutoAnswerF, int nDisplayType);
		// Click Call
		int API_ClickCall_Start(string strDestDn, int nRecordF, int nEventF, int nAutoAnswerF);
		int API_ClickCall_Stop();
		int API_ClickCall_StartRecord();
		int API_ClickCall_StopRecord();
		int API_ClickCall_CallStatus();
		// Call Forward
		int API_CallForward_Get();
		int API_CallForward_Reg(string strCfType, string strCfDn);
		int API_CallForward_Rel(string strCfType);
	}
}
