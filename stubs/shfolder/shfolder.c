/* Stand-in for Windows' shfolder.dll: the one member that IconChangeTool calls. The all-users
   desktop (CSIDL_COMMON_DESKTOPDIRECTORY) is $PUBLIC/Desktop, with $HOME/Public for an unset PUBLIC. */
#include <stdio.h>
#include <stdlib.h>

#define MAX_PATH 260
#define CSIDL_COMMON_DESKTOPDIRECTORY 0x19
#define E_FAIL 0x80004005

int SHGetFolderPath(void *hwndOwner, int nFolder, void *hToken, int dwFlags, char *pszPath)
{
    const char *publicDir = getenv("PUBLIC");
    const char *home = getenv("HOME");
    if (nFolder != CSIDL_COMMON_DESKTOPDIRECTORY)
    {
        return (int)E_FAIL;
    }
    if (publicDir)
    {
        snprintf(pszPath, MAX_PATH, "%s/Desktop", publicDir);
    }
    else
    {
        snprintf(pszPath, MAX_PATH, "%s/Public/Desktop", home ? home : "");
    }
    return 0;
}
