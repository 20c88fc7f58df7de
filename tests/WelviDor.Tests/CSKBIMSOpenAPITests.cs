/*
 * Tests the CSKBIMSOpenAPI stub through its interface. xUnit builds a new instance per test, so
 * every test gets its own session: the constructor calls Init and Dispose calls Close. The stub
 * keeps one state for the whole process, so a static counter gives each instance a distinct user
 * ID and phone number. Helpers read the event queue in order. Auth drains the queue, requests an
 * SMS and returns the auth number from the next event's strExtInfo. Login uses that number to
 * create the user and log in, then drains the queue so each test starts with it empty.
 */
using System;
using Xunit;

namespace WelviDor {
	// 스텁의 상태가 프로세스 전체에 하나라서 한 클래스에 둔다
	public class CSKBIMSOpenAPITests : IDisposable {
		static int nUser;
		ISKBIMSOpenAPI api = new CSKBIMSOpenAPI();
		_EVTMSG stEvtMsg = new _EVTMSG();
		/// <summary>
		/// Field initializers run in order, so the number uses the already incremented counter: the
		/// first instance gets "user1" and "01010001", the second "user2" and "01010002".
		/// </summary>
		string strUserID = "user" + ++nUser, strTelNum = "0101000" + nUser;

		public CSKBIMSOpenAPITests() {
			Assert.Equal(0, api.API_Init("KEY"));
		}
		public void Dispose() {
			api.API_Close();
		}

		string Ext() {
			// The event stays in stEvtMsg, so callers can check its other fields after Ext
			// returns.
			Assert.Equal(0, api.API_GetEvent(ref stEvtMsg));
			return stEvtMsg.strExtInfo;
		}
		void Drain() {
			while (api.API_GetEvent(ref stEvtMsg) == 0) ;
		}
		string Auth() {
			Drain();
			Assert.Equal(0, api.API_AuthSms(strTelNum));
			return Ext();
		}
		void Login() {
			Assert.Equal(0, api.API_CreateUser(strUserID, "pw", strTelNum, Auth()));
			Assert.Equal(0, api.API_Login(strUserID, "pw"));
			Drain();
		}

		[Fact]
		public void InitNeedsKeyAndCloseEndsSession() {
			// An empty key is refused. Closing the constructor's session then succeeds, and API
			// calls and a second Close fail. Dispose ignores the result of its own Close.
			Assert.NotEqual(0, api.API_Init(""));
			Assert.Equal(0, api.API_Close());
			Assert.NotEqual(0, api.API_AuthSms(strTelNum));
			Assert.NotEqual(0, api.API_Close());
		}

		[Fact]
		public void LoginAndLogout() {
			Login();
			Assert.NotEqual(0, api.API_Login(strUserID, "bad"));
			Assert.Equal(0, api.API_Logout());
			Assert.NotEqual(0, api.API_Logout());
			// After a logout, SetRest is refused because it needs a logged-in user.
			Assert.NotEqual(0, api.API_SetRest(1));
		}

		[Fact]
		public void AuthNumberCreatesUserAndChangesPassword() {
			string strAuthNo = Auth();
			// The auth number with "0" appended is rejected, and creating the same user a second
			// time fails.
			Assert.NotEqual(0, api.API_CreateUser(strUserID, "pw", strTelNum, strAuthNo + "0"));
			Assert.Equal(0, api.API_CreateUser(strUserID, "pw", strTelNum, strAuthNo));
			Assert.NotEqual(0, api.API_CreateUser(strUserID, "pw", strTelNum, strAuthNo));
			Drain();
			Assert.Equal(0, api.API_AuthTts(strTelNum));
			Assert.Equal(0, api.API_ChgPasswd(strUserID, "new", strTelNum, Ext()));
			Assert.NotEqual(0, api.API_Login(strUserID, "pw"));
			Assert.Equal(0, api.API_Login(strUserID, "new"));
		}

		[Fact]
		public void EventsComeOutInOrder() {
			Login();
			Assert.Equal(0, api.API_SetRest(1));
			Assert.Equal(0, api.API_GetProfile("ims", "user"));
			// Skips the SetRest event, which is expected to carry service 3. The GetProfile event
			// follows it, and after that the queue is empty.
			Ext();
			Assert.Equal(3, stEvtMsg.nService);
			Assert.Equal("user", Ext());
			Assert.NotEqual(0, api.API_GetEvent(ref stEvtMsg));
		}

		[Fact]
		public void RestFlagIsKept() {
			_STREST stRest = new _STREST();
			Login();
			Assert.Equal(0, api.API_SetRest(1));
			Assert.Equal(0, api.API_GetRest(ref stRest));
			Assert.Equal("1", stRest.strRest);
		}

		[Fact]
		public void ProfileOfLoggedInUser() {
			Login();
			Assert.NotEqual(0, api.API_GetProfile("", "user"));
			Assert.Equal(0, api.API_GetProfile("ims", "user"));
			Ext();
			Assert.Equal(strUserID + strTelNum, stEvtMsg.strDn1 + stEvtMsg.strDn2);
		}

		[Fact]
		public void ClickCallRecordsAndStops() {
			Login();
			Assert.NotEqual(0, api.API_ClickCall_Start("", 0, 1, 0));
			Assert.Equal(0, api.API_ClickCall_Start("0203334444", 0, 1, 0));
			Assert.NotEqual(0, api.API_ClickCall_Start("0203334444", 0, 1, 0));
			Assert.Equal(0, api.API_ClickCall_StartRecord());
			Assert.NotEqual(0, api.API_ClickCall_StartRecord());
			Assert.Equal(0, api.API_ClickCall_StopRecord());
			Assert.Equal(0, api.API_ClickCall_Stop());
			Assert.Equal(0, api.API_ClickCall_CallStatus());
			// Refused calls add no event. The five events come from Start, StartRecord,
			// StopRecord, Stop and CallStatus, in that order.
			Assert.Equal("connected recording connected idle idle", Ext() + " " + Ext() + " " + Ext() + " " + Ext() + " " + Ext());
			// nEventF 0 이면 그 통화는 이벤트를 남기지 않는다
			Assert.Equal(0, api.API_ClickCall_Start("0203334444", 1, 0, 0));
			Assert.Equal(0, api.API_ClickCall_Stop());
			Assert.NotEqual(0, api.API_GetEvent(ref stEvtMsg));
		}

		[Fact]
		public void ConferenceAddsAndDeletesMembers() {
			Login();
			// Add is refused before Start, and a second Start is refused while the conference is
			// active. After 0201 is deleted, CallStatus reports only 0202.
			Assert.NotEqual(0, api.API_Cnfr_Add("0201"));
			Assert.Equal(0, api.API_Cnfr_Start("0201", 1));
			Assert.NotEqual(0, api.API_Cnfr_Start("0202", 1));
			Assert.Equal(0, api.API_Cnfr_Add("0202"));
			Assert.NotEqual(0, api.API_Cnfr_Add("0202"));
			Assert.Equal(0, api.API_Cnfr_Del("0201"));
			Assert.NotEqual(0, api.API_Cnfr_Del("0201"));
			Drain();
			Assert.Equal(0, api.API_Cnfr_CallStatus());
			Assert.Equal("0202", Ext());
			Assert.Equal(0, api.API_Cnfr_Stop());
		}

		[Fact]
		public void TransferHandsFarEndOn() {
			Login();
			// A transfer is refused when no call is active.
			Assert.NotEqual(0, api.API_CallTransfer_Start("0205556666", 0));
			Assert.Equal(0, api.API_ClickCall_Start("0203334444", 0, 1, 0));
			Assert.Equal(0, api.API_CallTransfer_Start("0205556666", 0));
			Ext();
			// The second event of the transfer reports idle, with the dialed number in dn1 and the
			// target in dn2.
			Assert.Equal("idle", Ext());
			Assert.Equal("0203334444 0205556666", stEvtMsg.strDn1 + " " + stEvtMsg.strDn2);
		}

		[Fact]
		public void PickupAnswersRingingCall() {
			Login();
			// A pickup is refused when there is no call to answer.
			Assert.NotEqual(0, api.API_CallPickup_Start(1, 0));
			Assert.Equal(0, api.API_ClickCall_Start("0203334444", 1, 1, 1));
			Assert.Equal(0, api.API_CallPickup_Start(1, 0));
			Assert.Equal("ringing recording", Ext() + " " + Ext());
			Assert.Equal(0, api.API_ClickCall_Stop());
		}

		[Fact]
		public void CallForwardSetReplacedAndReleased() {
			Login();
			Assert.Equal(0, api.API_CallForward_Reg("CFU", "0101"));
			Assert.Equal(0, api.API_CallForward_Reg("CFB", "0102"));
			// Registering CFU again replaces 0101. Releasing CFB leaves only "CFU=0103" for Get,
			// and releasing CFB a second time fails.
			Assert.Equal(0, api.API_CallForward_Reg("CFU", "0103"));
			Assert.Equal(0, api.API_CallForward_Rel("CFB"));
			Assert.NotEqual(0, api.API_CallForward_Rel("CFB"));
			Drain();
			Assert.Equal(0, api.API_CallForward_Get());
			Assert.Equal("CFU=0103", Ext());
		}
	}
}
