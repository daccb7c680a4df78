/*
 * Stand-in for the device/server SDK libnetclient.dll, written for the tests: only the JSON
 * transfer calls that MIVOMEX.Service's UserLogService.WriteLogs makes. It sends nothing;
 * it keeps what it was handed so that a test can read it back through the STUB_* getters.
 * Built by tests/MIVOMEX.Service.Tests with gcc as a shared library named libnetclient.dll,
 * the name the bindings import.
 */
#include <stdlib.h>
#include <string.h>

typedef void (*FUNDownStatusCB)(int nType, void *pData, void *pUsr);

typedef struct
{
    int mainType, subReqType, subRespType;
    void *usr;
    FUNDownStatusCB statusCb;
    char *request;
    int requestLength;
    int started;
} JsonDown;

static JsonDown *last;
static int callCount;

int NETCLIENT_JsonOpenDown(void **lpHandle, int nMainMsgType, int nSubMsgReqType, int nSubMsgRespType)
{
    JsonDown *down = calloc(1, sizeof(JsonDown));
    callCount++;
    down->mainType = nMainMsgType;
    down->subReqType = nSubMsgReqType;
    down->subRespType = nSubMsgRespType;
    *lpHandle = down;
    last = down;
    return 0;
}

int NETCLIENT_JsonRegDownCB(void *lHandle, void *pUsr, FUNDownStatusCB cb)
{
    JsonDown *down = lHandle;
    callCount++;
    if (down == NULL) return -1;
    down->usr = pUsr;
    down->statusCb = cb;
    return 0;
}

int NETCLIENT_JsonSetDownReq(void *lHandle, const char *strJsonReq, int nLength)
{
    JsonDown *down = lHandle;
    callCount++;
    if (down == NULL || strJsonReq == NULL) return -1;
    free(down->request);
    down->request = strdup(strJsonReq);
    down->requestLength = nLength;
    return 0;
}

int NETCLIENT_JsonStartDown(void *lHandle)
{
    JsonDown *down = lHandle;
    callCount++;
    if (down == NULL || down->request == NULL) return -1;
    down->started = 1;
    return 0;
}

/* Number of NETCLIENT_Json* calls since the last reset. */
int STUB_JsonCallCount(void)
{
    return callCount;
}

/* Forgets every call (the transfers stay allocated, as the caller holds their handles). */
void STUB_JsonReset(void)
{
    callCount = 0;
    last = NULL;
}

/* 1 when the last opened transfer was started. */
int STUB_JsonStarted(void)
{
    return last != NULL && last->started;
}

/* The request the last transfer was handed: the length argument is returned, the text (as
   marshalled, up to its terminating zero) copied into buf. */
int STUB_JsonRequest(char *buf, int bufSize)
{
    if (last == NULL || last->request == NULL) return -1;
    strncpy(buf, last->request, bufSize - 1);
    buf[bufSize - 1] = '\0';
    return last->requestLength;
}
