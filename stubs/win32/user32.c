/*
 * Stand-in for the Windows user32 functions FrmCover (Core.Mes.ClientManager) P/Invokes
 * ([DllImport("user32.dll")] ShowWindow, [DllImport("User32.dll")] SetWindowPos).
 * Built into bin/libuser32.dll.so and bin/libUser32.dll.so, the names Mono probes next to the
 * assembly. Both only succeed; the window is left as Windows Forms under Mono has it.
 */
int ShowWindow(void *hWnd, int nCmdShow)
{
    return 1;
}

int SetWindowPos(void *hWnd, void *hWndInsertAfter, int x, int y, int cx, int cy, int wFlags)
{
    return 1;
}
