/*
 * Stand-in for Windows' user32, for running ZenroZa.UI.Input under Mono on Linux.
 * It holds only the functions that the library calls through [DllImport("user32")].
 * The keyboard state comes from the X server; characters follow the US layout.
 * Built into libuser32.so beside each program that loads the library (user32.targets).
 */
#include <stddef.h>
#include <X11/Xlib.h>

#define VK_SHIFT   0x10
#define VK_CONTROL 0x11
#define VK_MENU    0x12
#define VK_CAPITAL 0x14
#define VK_NUMLOCK 0x90

static Display *display;

int GetKeyboardState(unsigned char *keyState)
{
    Window root, child;
    int rootX, rootY, winX, winY;
    unsigned int mask = 0;

    for (int i = 0; i < 256; i++)
        keyState[i] = 0;
    if (display == NULL)
        display = XOpenDisplay(NULL);
    if (display != NULL &&
        XQueryPointer(display, DefaultRootWindow(display), &root, &child,
                      &rootX, &rootY, &winX, &winY, &mask)) {
        if (mask & ShiftMask)   keyState[VK_SHIFT] |= 0x80;
        if (mask & ControlMask) keyState[VK_CONTROL] |= 0x80;
        if (mask & Mod1Mask)    keyState[VK_MENU] |= 0x80;
        if (mask & LockMask)    keyState[VK_CAPITAL] |= 0x01;
        if (mask & Mod2Mask)    keyState[VK_NUMLOCK] |= 0x01;
    }
    return 1;
}

int ToAsciiEx(unsigned int vk, unsigned int scanCode, const unsigned char *keyState,
              unsigned char *lpChar, unsigned int flags, void *hkl)
{
    static const char digitsShifted[] = ")!@#$%^&*(";
    /* OEM keys 186-192, then 219-222: plain and shifted. */
    static const char oem1[] = ";=,-./`", oem1Shifted[] = ":+<_>?~";
    static const char oem2[] = "[\\]'", oem2Shifted[] = "{|}\"";
    int shift = (keyState[VK_SHIFT] & 0x80) != 0;
    int control = (keyState[VK_CONTROL] & 0x80) != 0;
    int caps = (keyState[VK_CAPITAL] & 0x01) != 0;
    int c = 0;

    if (vk >= 'A' && vk <= 'Z')
        c = control ? (int)(vk - 'A' + 1) : ((shift != caps) ? (int)vk : (int)(vk - 'A' + 'a'));
    else if (vk >= '0' && vk <= '9')
        c = shift ? digitsShifted[vk - '0'] : (int)vk;
    else if (vk == 0x20 || vk == 0x0D || vk == 0x08 || vk == 0x09 || vk == 0x1B)
        c = (int)vk;
    else if (vk >= 0x60 && vk <= 0x69)
        c = (int)(vk - 0x60 + '0');
    else if (vk == 0x6A) c = '*';
    else if (vk == 0x6B) c = '+';
    else if (vk == 0x6D) c = '-';
    else if (vk == 0x6E) c = '.';
    else if (vk == 0x6F) c = '/';
    else if (vk >= 186 && vk <= 192)
        c = shift ? oem1Shifted[vk - 186] : oem1[vk - 186];
    else if (vk >= 219 && vk <= 222)
        c = shift ? oem2Shifted[vk - 219] : oem2[vk - 219];

    if (c == 0)
        return 0;
    lpChar[0] = (unsigned char)c;
    lpChar[1] = 0;
    return 1;
}

/* No window of another thread is ever reported, so thread input is never attached. */
void *GetForegroundWindow(void)
{
    return NULL;
}

unsigned int GetWindowThreadProcessId(void *hWnd, unsigned int *processId)
{
    return 0;
}

int AttachThreadInput(unsigned int idAttach, unsigned int idAttachTo, int attach)
{
    return 0;
}
