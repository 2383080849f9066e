/*
 * Stand-in for Windows' shell32.dll: only SHGetFolderPath, which ProductUtil calls. Mono loads
 * this library, built as libshell32.so, for shell32.dll. The folder is <root>/<folder number>,
 * where the root is $SHELL_FOLDERS_ROOT, or the user's home folder when that is unset. It
 * creates nothing.
 */
#include <stdio.h>
#include <stdlib.h>

int SHGetFolderPath(void *hwndOwner, int nFolder, void *hToken, unsigned int dwFlags, char *pszPath)
{
    const char *root = getenv("SHELL_FOLDERS_ROOT");
    if (root == NULL)
        root = getenv("HOME");
    snprintf(pszPath, 260, "%s/%d", root ? root : "", nFolder);
    return 0;
}
