/* Stand-in for shell32.dll's SHGetFileInfo, built as libshell32.so beside BrabeRen.exe. It handles
 * SHGFI_TYPENAME only, naming a type as the Windows shell names one that has no registration:
 * the extension in capitals followed by " File" ("PDF File"), or "File" when there is none. */
#include <ctype.h>
#include <stdio.h>
#include <string.h>

#define SHGFI_TYPENAME 0x400

typedef struct {
    void *hIcon;
    int iIcon;
    unsigned dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

void *SHGetFileInfo(const char *path, unsigned attributes, SHFILEINFO *info, unsigned size, unsigned flags)
{
    const char *name = path, *dot, *p;
    char ext[64];
    size_t i;

    if (!(flags & SHGFI_TYPENAME) || size < sizeof(SHFILEINFO))
        return 0;
    for (p = path; *p; p++)
        if (*p == '/' || *p == '\\')
            name = p + 1;
    dot = strrchr(name, '.');
    if (dot == NULL || dot[1] == '\0') {
        strcpy(info->szTypeName, "File");
        return (void *)1;
    }
    for (i = 0; dot[i + 1] && i < sizeof(ext) - 1; i++)
        ext[i] = (char)toupper((unsigned char)dot[i + 1]);
    ext[i] = '\0';
    snprintf(info->szTypeName, sizeof(info->szTypeName), "%s File", ext);
    return (void *)1;
}
