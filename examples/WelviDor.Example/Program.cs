/*
 * Runs one session against the API in a fixed order, taking appKey, userId, password, telNum and
 * destDn from the command line. It starts the API, asks for an SMS auth number, creates the user
 * with the number typed at the console, then logs in. It then click-calls destDn, starts
 * recording, queries call status, stops the call, logs out and closes. Every step goes through
 * Call.
 */
using System;

namespace WelviDor {
	// 사용법: appKey userId password telNum destDn
	class Program {
		static ISKBIMSOpenAPI api = new CSKBIMSOpenAPI();

		// 반환 코드를 찍고 거절이면 그 코드로 끝낸다. 그 뒤 큐의 이벤트를 모두 찍는다
		static void Call(string strName, int nRet) {
			_EVTMSG stEvtMsg = new _EVTMSG();
			Console.WriteLine(strName + " = " + nRet);
			// A nonzero return ends the process with that code, so later steps, including
			// API_Close, do not run.
			if (nRet != 0) Environment.Exit(nRet);
			// The same struct is filled on each pass until the queue reports empty with a nonzero
			// return.
			while (api.API_GetEvent(ref stEvtMsg) == 0)
				Console.WriteLine("  event service " + stEvtMsg.nService + " type " + stEvtMsg.nEvtType + " result " + stEvtMsg.nResult
					+ " dn1 " + stEvtMsg.strDn1 + " dn2 " + stEvtMsg.strDn2 + " ext " + stEvtMsg.strExtInfo);
		}

		static void Main(string[] args) {
			Call("API_Init", api.API_Init(args[0]));
			Call("API_AuthSms", api.API_AuthSms(args[3]));
			Console.Write("auth number: ");
			Call("API_CreateUser", api.API_CreateUser(args[1], args[2], args[3], Console.ReadLine()));
			Call("API_Login", api.API_Login(args[1], args[2]));
			Call("API_ClickCall_Start", api.API_ClickCall_Start(args[4], 0, 1, 0));
			Call("API_ClickCall_StartRecord", api.API_ClickCall_StartRecord());
			Call("API_ClickCall_CallStatus", api.API_ClickCall_CallStatus());
			Call("API_ClickCall_Stop", api.API_ClickCall_Stop());
			Call("API_Logout", api.API_Logout());
			Call("API_Close", api.API_Close());
		}
	}
}
