/* Stand-in for SOLVERIO_OpenAPI_IMS.dll (the vendor's IMS client) and its IMS server, written from CSKBIMSOpenAPI.cs.
   Returns 0 ok, 1 not initialised, 2 not logged in, 3 bad argument, 4 wrong state, 5 no event.
   A request that succeeds queues an event: nService 1 session, 2 account, 3 rest, 4 profile, 5 click call,
   6 conference, 7 transfer, 8 pickup, 9 call forward; nEvtType its place below; call state in ExtInfo. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#pragma pack(1)
typedef struct { int nService, nEvtType, nResult; char strDn1[32], strDn2[32], strExtInfo[1024]; } EVTMSG;
typedef struct { char strRest[8]; } STREST;
#pragma pack()
typedef struct { char strId[32], strPw[32], strTel[32], strCf[4][2][32]; int nRest; } USER;

enum { E_INIT = 1, E_LOGIN, E_ARG, E_STATE, E_EMPTY };
enum { IDLE, RINGING, CONNECTED, RECORDING };
static const char *strState[] = { "idle", "ringing", "connected", "recording" };
static EVTMSG q[64];
static USER users[16], *pUser;
static char strAuth[16][2][32], strCnfr[8][32], strCallDn[32];
static int nCount, bInit, nCall, nCallRec, nCallEvt, bCnfr, nCnfrEvt;

#define NEED(login) if (!bInit) return E_INIT; if (login && !pUser) return E_LOGIN
#define EMPTY(s) (!(s) || !*(s))
#define FOUND(p, s) ((p) && !strcmp(p, s))
#define USER_OF(id) ((USER *)slot(users[0].strId, sizeof(USER), 16, id))

static void cp(char *d, const char *s, int n) {
	snprintf(d, n, "%s", s ? s : "");
}

static int put(int nService, int nEvtType, const char *strDn1, const char *strDn2, const char *strExtInfo) {
	EVTMSG *e = &q[nCount];
	if (nCount == 64 || (nService == 5 && nCall && !nCallEvt) || (nService == 6 && bCnfr && !nCnfrEvt)) return 0;
	nCount++;
	*e = (EVTMSG){ nService, nEvtType, 0 };
	cp(e->strDn1, strDn1, 32);
	cp(e->strDn2, strDn2, 32);
	cp(e->strExtInfo, strExtInfo, 1024);
	return 0;
}

// 표에서 키가 strKey 인 행, 없으면 첫 빈 행, 그것도 없거나 키가 비면 NULL
static char *slot(char *pTab, int nSize, int n, const char *strKey) {
	char *pFree = NULL;
	if (EMPTY(strKey)) return NULL;
	for (int i = 0; i < n; i++, pTab += nSize) {
		if (!strcmp(pTab, strKey)) return pTab;
		if (!pFree && !*pTab) pFree = pTab;
	}
	return pFree;
}

static int authOk(const char *strTelNum, const char *strAuthNo) {
	char *a = slot(strAuth[0][0], 64, 16, strTelNum);
	return FOUND(a, strTelNum) && FOUND(strAuthNo, a + 32);
}

int IMS_Init(const char *strAppKey) {
	if (EMPTY(strAppKey)) return E_ARG;
	bInit = 1;
	srand((unsigned)time(NULL));
	return put(1, 1, "", "", "");
}

int IMS_Close(void) {
	NEED(0);
	bInit = nCount = nCall = bCnfr = 0;
	pUser = NULL;
	return 0;
}

int IMS_Login(const char *strUserID, const char *strPasswd) {
	USER *p = USER_OF(strUserID);
	NEED(0);
	if (!FOUND((char *)p, strUserID) || !FOUND(strPasswd, p->strPw)) return E_ARG;
	pUser = p;
	return put(1, 2, p->strId, p->strTel, "");
}

int IMS_Logout(void) {
	NEED(1);
	put(1, 3, pUser->strId, "", "");
	pUser = NULL;
	return 0;
}

static int sendAuth(int nEvtType, const char *strTelNum) {
	char *a = slot(strAuth[0][0], 64, 16, strTelNum);
	NEED(0);
	if (!a) return E_ARG;
	cp(a, strTelNum, 32);
	snprintf(a + 32, 32, "%06d", rand() % 1000000);
	return put(2, nEvtType, strTelNum, "", a + 32);
}

int IMS_AuthSms(const char *strTelNum) {
	return sendAuth(1, strTelNum);
}

int IMS_AuthTts(const char *strTelNum) {
	return sendAuth(2, strTelNum);
}

int IMS_CreateUser(const char *strUserId, const char *strPasswd, const char *strTelNum, const char *strAuthNo) {
	USER *p = USER_OF(strUserId);
	NEED(0);
	if (!p || *p->strId || EMPTY(strPasswd) || !authOk(strTelNum, strAuthNo)) return E_ARG;
	cp(p->strId, strUserId, 32);
	cp(p->strPw, strPasswd, 32);
	cp(p->strTel, strTelNum, 32);
	return put(2, 3, strUserId, strTelNum, "");
}

int IMS_ChgPasswd(const char *strUserId, const char *strPasswd, const char *strTelNum, const char *strAuthNo) {
	USER *p = USER_OF(strUserId);
	NEED(0);
	if (!FOUND((char *)p, strUserId) || EMPTY(strPasswd) || !FOUND(strTelNum, p->strTel) || !authOk(strTelNum, strAuthNo)) return E_ARG;
	cp(p->strPw, strPasswd, 32);
	return put(2, 4, strUserId, strTelNum, "");
}

int IMS_GetEvent(EVTMSG *pEvt) {
	NEED(0);
	if (!nCount) return E_EMPTY;
	*pEvt = q[0];
	memmove(q, q + 1, --nCount * sizeof(EVTMSG));
	return 0;
}

int IMS_GetRest(STREST *pRest) {
	NEED(1);
	snprintf(pRest->strRest, 8, "%d", pUser->nRest);
	return put(3, 1, pUser->strId, "", pRest->strRest);
}

int IMS_SetRest(int nFlag) {
	NEED(1);
	pUser->nRest = nFlag;
	return put(3, 2, pUser->strId, "", "");
}

int IMS_GetProfile(const char *strServiceName, const char *strProfileName) {
	NEED(1);
	if (EMPTY(strServiceName) || EMPTY(strProfileName)) return E_ARG;
	return put(4, 1, pUser->strId, pUser->strTel, strProfileName);
}

// 통화 상태가 nFrom(상태 비트) 중 하나일 때 nTo 로 옮긴다
static int step(int nService, int nEvtType, int nFrom, int nTo, const char *strDn2) {
	NEED(1);
	if (!(nFrom >> nCall & 1)) return E_STATE;
	put(nService, nEvtType, strCallDn, strDn2, strState[nTo]);
	nCall = nTo;
	return 0;
}

int IMS_ClickCall_Start(const char *strDestDn, int nRecordF, int nEventF, int nAutoAnswerF) {
	NEED(1);
	if (EMPTY(strDestDn)) return E_ARG;
	if (nCall) return E_STATE;
	cp(strCallDn, strDestDn, 32);
	nCallRec = nRecordF;
	nCallEvt = nEventF;
	nCall = nAutoAnswerF ? RINGING : nRecordF ? RECORDING : CONNECTED;
	return put(5, 1, strCallDn, pUser->strTel, strState[nCall]);
}

int IMS_ClickCall_Stop(void) {
	return step(5, 2, ~(1 << IDLE), IDLE, "");
}

int IMS_ClickCall_StartRecord(void) {
	return step(5, 3, 1 << CONNECTED, RECORDING, "");
}

int IMS_ClickCall_StopRecord(void) {
	return step(5, 4, 1 << RECORDING, CONNECTED, "");
}

int IMS_ClickCall_CallStatus(void) {
	NEED(1);
	return put(5, 5, strCallDn, "", strState[nCall]);
}

int IMS_Cnfr_Start(const char *strCallee, int nEventF) {
	NEED(1);
	if (EMPTY(strCallee)) return E_ARG;
	if (bCnfr) return E_STATE;
	memset(strCnfr, 0, sizeof(strCnfr));
	cp(strCnfr[0], strCallee, 32);
	bCnfr = 1;
	nCnfrEvt = nEventF;
	return put(6, 1, strCallee, pUser->strTel, "");
}

int IMS_Cnfr_Stop(void) {
	NEED(1);
	if (!bCnfr) return E_STATE;
	put(6, 2, pUser->strTel, "", "");
	bCnfr = 0;
	return 0;
}

int IMS_Cnfr_CallStatus(void) {
	char strExt[1024] = "";
	NEED(1);
	for (int i = 0; bCnfr && i < 8; i++)
		if (*strCnfr[i]) strcat(strcat(strExt, *strExt ? "," : ""), strCnfr[i]);
	return put(6, 3, pUser->strTel, "", strExt);
}

int IMS_Cnfr_Add(const char *strCallee) {
	char *m = slot(strCnfr[0], 32, 8, strCallee);
	NEED(1);
	if (EMPTY(strCallee)) return E_ARG;
	if (!bCnfr || !m || *m) return E_STATE;
	cp(m, strCallee, 32);
	return put(6, 4, strCallee, "", "");
}

int IMS_Cnfr_Del(const char *strCallee) {
	char *m = slot(strCnfr[0], 32, 8, strCallee);
	NEED(1);
	if (!bCnfr || !FOUND(m, strCallee)) return E_STATE;
	put(6, 5, strCallee, "", "");
	*m = 0;
	return 0;
}

int IMS_CallTransfer_Start(const char *strDn, int nDisplayType) {
	NEED(1);
	if (EMPTY(strDn)) return E_ARG;
	return step(7, 1, 1 << CONNECTED | 1 << RECORDING, IDLE, strDn);
}

int IMS_CallPickup_Start(int nAutoAnswerF, int nDisplayType) {
	NEED(1);
	return step(8, 1, 1 << RINGING, nCallRec ? RECORDING : CONNECTED, pUser->strTel);
}

int IMS_CallForward_Get(void) {
	char strExt[1024] = "";
	NEED(1);
	for (int i = 0; i < 4; i++)
		if (*pUser->strCf[i][0]) sprintf(strExt + strlen(strExt), "%s%s=%s", *strExt ? "," : "", pUser->strCf[i][0], pUser->strCf[i][1]);
	return put(9, 1, pUser->strId, "", strExt);
}

int IMS_CallForward_Reg(const char *strCfType, const char *strCfDn) {
	char *c;
	NEED(1);
	c = slot(pUser->strCf[0][0], 64, 4, strCfType);
	if (!c || EMPTY(strCfDn)) return E_ARG;
	cp(c, strCfType, 32);
	cp(c + 32, strCfDn, 32);
	return put(9, 2, strCfType, strCfDn, "");
}

int IMS_CallForward_Rel(const char *strCfType) {
	char *c;
	NEED(1);
	c = slot(pUser->strCf[0][0], 64, 4, strCfType);
	if (!FOUND(c, strCfType)) return E_ARG;
	*c = 0;
	return put(9, 3, strCfType, "", "");
}
