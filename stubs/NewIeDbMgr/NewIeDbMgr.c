/*
 * Stand-in for the host's native NewIeDbMgr.dll (the database manager that holds the login).
 * The host's sign-in is not rebuilt: the login "user\password\server" is taken from the
 * environment variable EG_DB_LOGIN, and EGLib_ConnectDB fails when it is not set.
 * Built with gcc into libNewIeDbMgr.so beside FenlaLin.exe (see src/FenlaLin.csproj).
 */
#include <stdlib.h>
#include <string.h>

static const char *login(void)
{
    const char *szLogin = getenv("EG_DB_LOGIN");
    return (szLogin != NULL && szLogin[0] != '\0') ? szLogin : NULL;
}

int EGLib_ConnectDB(int bNewConnect)
{
    (void)bNewConnect;
    return login() != NULL;
}

int GetLoginInfoLength(int lpBuffer, int *nSize)
{
    const char *szLogin = login();
    (void)lpBuffer;
    nSize[0] = (szLogin != NULL) ? (int)strlen(szLogin) : 0;
    return szLogin != NULL;
}

int GetLoginInfo(unsigned char *lpBuffer, int *nSize)
{
    const char *szLogin = login();
    size_t nLen;
    if (szLogin == NULL)
        return 0;
    nLen = strlen(szLogin);
    if ((size_t)nSize[0] < nLen)
        nLen = (size_t)nSize[0];
    memcpy(lpBuffer, szLogin, nLen);
    return 1;
}
