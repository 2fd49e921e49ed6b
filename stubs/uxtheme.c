/* Stand-in for Windows' uxtheme.dll, which Mono lacks: only SetWindowTheme, which themes nothing here and reports success (S_OK). */
typedef unsigned short wchar16;

int SetWindowTheme(void *hwnd, const wchar16 *subAppName, const wchar16 *subIdList)
{
    (void)hwnd;
    (void)subAppName;
    (void)subIdList;
    return 0;
}
