/* Stand-in for the two Windows user32.dll functions that USBForm calls, built as
   libuser32.dll.so beside USBTest.exe. There is no Windows taskbar here: no window is found,
   and no window is moved. */

void *FindWindowEx(int hwndParent, int hwndChildAfter, const char *lpszClass, const char *lpszWindow)
{
    return 0;
}

int SetWindowPos(void *hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags)
{
    return 0;
}
