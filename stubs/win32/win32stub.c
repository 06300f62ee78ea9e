/*
 * Stand-in for the Windows API that PowerCamPPT imports (user32, gdi32, kernel32, shell32), to
 * run the add-in on Linux under Mono (mapped by PowerCamPPT.dll.config): one 96-DPI monitor with
 * a plain list of display modes, one fixed Windows version (10.0 build 19045), a table of window
 * procedures behind SetWindowLong, CallWindowProc, SendMessage and FindWindow, and low-level
 * keyboard hooks. The host stand-in hands over its keys, mouse buttons and message loop through
 * the Stub* exports at the end, as Windows would deliver them.
 */
#include <pthread.h>
#include <stdio.h>
#include <string.h>
#include <time.h>
#include "win32stub.h"

#define DEVICE "\\\\.\\DISPLAY1"
#define MONITOR 1
#define HDC 0x100
#define DESKTOP 0x10
#define DM_BITSPERPEL 0x40000
#define DM_PELSWIDTH 0x80000
#define DM_PELSHEIGHT 0x100000
#define DM_DISPLAYFREQUENCY 0x400000

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int cbSize; RECT rcMonitor, rcWork; int dwFlags; char szDevice[32]; } MONITORINFOEX;
typedef struct {
    char dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int dmFields, dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    short dmLogPixels;
    int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
    int dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2, dmPanningWidth, dmPanningHeight;
} DEVMODE;
typedef struct {
    unsigned size, major, minor, build, platform;
    char csd[128];
    unsigned short spMajor, spMinor, suite;
    unsigned char product, reserved;
} OSVERSIONINFOEX;
typedef struct { unsigned vkCode, scanCode, flags, time; uintptr_t extra; } KBDLLHOOKSTRUCT;
typedef intptr_t (*HOOKPROC)(int code, intptr_t wparam, intptr_t lparam);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

long long stub_ticks(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

/* Windows paths reach native code as given: backslashes become slashes */
void stub_path(char *dst, const char *src, size_t size)
{
    size_t i;
    for (i = 0; src && src[i] && i + 1 < size; i++)
        dst[i] = src[i] == '\\' ? '/' : src[i];
    dst[i] = 0;
}

/* ---- Display: current mode, registry mode and the mode list ---- */

static int modes[16][2] = { {800, 600}, {1024, 768}, {1280, 720}, {1280, 800}, {1366, 768}, {1600, 900}, {1920, 1080} };
static int nmodes = 7;
static int cur_w = 1024, cur_h = 768, cur_bpp = 32, reg_w = 1024, reg_h = 768;

static int mode_index(int w, int h)
{
    int i;
    for (i = 0; i < nmodes; i++)
        if (modes[i][0] == w && modes[i][1] == h)
            return i;
    return -1;
}

static int is_display(const char *dev)
{
    return !dev || !strcmp(dev, DEVICE);
}

/* The X screen the host runs on: the current mode, added to the list when absent */
void StubSetScreen(int width, int height, int bitsPerPixel)
{
    if (width <= 0 || height <= 0)
        return;
    if (mode_index(width, height) < 0 && nmodes < 16) {
        modes[nmodes][0] = width;
        modes[nmodes++][1] = height;
    }
    cur_w = reg_w = width;
    cur_h = reg_h = height;
    if (bitsPerPixel > 0)
        cur_bpp = bitsPerPixel;
}

int EnumDisplaySettings(const char *dev, int mode, DEVMODE *dm)
{
    int w, h;
    if (!is_display(dev) || !dm)
        return 0;
    if (mode == -1) {
        w = cur_w; h = cur_h;
    } else if (mode == -2) {
        w = reg_w; h = reg_h;
    } else if (mode >= 0 && mode < nmodes) {
        w = modes[mode][0]; h = modes[mode][1];
    } else {
        return 0;
    }
    memset(dm, 0, sizeof *dm);
    dm->dmSize = sizeof *dm;
    dm->dmFields = DM_BITSPERPEL | DM_PELSWIDTH | DM_PELSHEIGHT | DM_DISPLAYFREQUENCY;
    dm->dmLogPixels = 96;
    dm->dmBitsPerPel = cur_bpp;
    dm->dmPelsWidth = w;
    dm->dmPelsHeight = h;
    dm->dmDisplayFrequency = 60;
    return 1;
}

/* Switches to a listed size (DISP_CHANGE_SUCCESSFUL), else DISP_CHANGE_BADMODE; flag 1 = CDS_UPDATEREGISTRY */
int ChangeDisplaySettingsEx(const char *dev, DEVMODE *dm, intptr_t hwnd, int flags, void *param)
{
    int w, h;
    if (!is_display(dev))
        return -2;
    w = dm && (dm->dmFields & DM_PELSWIDTH) ? dm->dmPelsWidth : reg_w;
    h = dm && (dm->dmFields & DM_PELSHEIGHT) ? dm->dmPelsHeight : reg_h;
    if (mode_index(w, h) < 0)
        return -2;
    cur_w = w;
    cur_h = h;
    if (flags & 1) {
        reg_w = w;
        reg_h = h;
    }
    return 0;
}

intptr_t MonitorFromPoint(POINT pt, unsigned flags)
{
    if (pt.x >= 0 && pt.y >= 0 && pt.x < cur_w && pt.y < cur_h)
        return MONITOR;
    return flags ? MONITOR : 0;    /* MONITOR_DEFAULTTONULL = 0 */
}

int GetMonitorInfo(intptr_t monitor, MONITORINFOEX *mi)
{
    RECT r = { 0, 0, cur_w, cur_h };
    if (monitor != MONITOR || !mi || mi->cbSize < 40)
        return 0;
    mi->rcMonitor = r;
    mi->rcWork = r;
    mi->dwFlags = 1;    /* MONITORINFOF_PRIMARY */
    if (mi->cbSize >= (int)sizeof *mi)
        strcpy(mi->szDevice, DEVICE);
    return 1;
}

/* 96 DPI: logical and physical points are the same */
int LogicalToPhysicalPointForPerMonitorDPI(intptr_t hwnd, POINT *pt)
{
    return pt != NULL;
}

int PhysicalToLogicalPointForPerMonitorDPI(intptr_t hwnd, POINT *pt)
{
    return pt != NULL;
}

intptr_t GetDC(intptr_t hwnd)
{
    return HDC;
}

intptr_t GetWindowDC(intptr_t hwnd)
{
    return HDC;
}

/* 1 when the DC was one of GetDC's or GetWindowDC's */
int ReleaseDC(intptr_t hwnd, intptr_t hdc)
{
    return hdc == HDC;
}

intptr_t GetDesktopWindow(void)
{
    return DESKTOP;
}

int GetDeviceCaps(intptr_t hdc, int index)
{
    if ((int)hdc == 0)
        return 0;
    switch (index) {
    case 8: return cur_w;       /* HORZRES */
    case 10: return cur_h;      /* VERTRES */
    case 12: return cur_bpp;    /* BITSPIXEL */
    case 88:                    /* LOGPIXELSX */
    case 90: return 96;         /* LOGPIXELSY */
    }
    return 0;
}

/* ---- Version: Windows 10.0 build 19045, workstation ---- */

static const OSVERSIONINFOEX version = { sizeof(OSVERSIONINFOEX), 10, 0, 19045, 2, "", 0, 0, 0x100, 1, 0 };

int GetVersionEx(OSVERSIONINFOEX *vi)
{
    if (!vi || (vi->size != 148 && vi->size != sizeof *vi))
        return 0;
    memcpy((char *)vi + 4, (const char *)&version + 4, vi->size - 4);
    return 1;
}

uint64_t VerSetConditionMask(uint64_t mask, uint32_t type, uint8_t condition)
{
    int i;
    for (i = 0; i < 8; i++)
        if (type & (1u << i))
            mask |= (uint64_t)(condition & 7) << (3 * i);
    return mask;
}

static int holds(long long diff, int condition)
{
    switch (condition) {
    case 1: return diff == 0;   /* VER_EQUAL */
    case 2: return diff > 0;    /* VER_GREATER */
    case 3: return diff >= 0;   /* VER_GREATER_EQUAL */
    case 4: return diff < 0;    /* VER_LESS */
    case 5: return diff <= 0;   /* VER_LESS_EQUAL */
    }
    return 0;
}

#define CONDITION(bit) ((int)(mask >> (3 * __builtin_ctz(bit))) & 7)

/* Major, minor and service pack are compared as one version, with the condition of the highest part given */
int VerifyVersionInfo(OSVERSIONINFOEX *vi, uint32_t type, uint64_t mask)
{
    static const unsigned bits[4] = { 2, 1, 0x20, 0x10 };
    long long have[4] = { version.major, version.minor, version.spMajor, version.spMinor };
    long long want[4] = { vi->major, vi->minor, vi->spMajor, vi->spMinor };
    long long diff = 0;
    int i, condition = 0;
    if (!type)
        return 0;
    for (i = 0; i < 4; i++) {
        if (!(type & bits[i]))
            continue;
        if (!condition)
            condition = CONDITION(bits[i]);
        if (!diff)
            diff = have[i] - want[i];
    }
    if (condition && !holds(diff, condition))
        return 0;
    if ((type & 4) && !holds((long long)version.build - vi->build, CONDITION(4)))
        return 0;
    if ((type & 8) && !holds((long long)version.platform - vi->platform, CONDITION(8)))
        return 0;
    if ((type & 0x80) && !holds((long long)version.product - vi->product, CONDITION(0x80)))
        return 0;
    return 1;
}

static unsigned exec_state = 0x80000000u;   /* ES_CONTINUOUS */

unsigned SetThreadExecutionState(unsigned state)
{
    unsigned old = exec_state;
    if (state & 0x80000000u)
        exec_state = state;
    return old;
}

intptr_t GetModuleHandle(const char *name)
{
    return name ? 0 : 0x400000;    /* the program's own image */
}

int SHGetSpecialFolderPath(intptr_t hwnd, char *path, int folder, int create)
{
    if (folder != 0x25)    /* CSIDL_SYSTEM */
        return 0;
    strcpy(path, "/usr/lib");
    return 1;
}

/* ---- Windows: the procedure of each handle, and receivers registered by stand-ins ---- */

typedef struct { intptr_t hwnd; WNDPROC proc; char cls[64], title[128]; int registered; } WINDOW;
static WINDOW windows[64];
static int nwindows;
static intptr_t next_hwnd = 0x10000;

static WINDOW *find_window(intptr_t hwnd)
{
    int i;
    for (i = 0; i < nwindows; i++)
        if (windows[i].hwnd == hwnd)
            return &windows[i];
    return NULL;
}

static WINDOW *add_window(intptr_t hwnd)
{
    WINDOW *w;
    if (nwindows == 64)
        return NULL;
    w = &windows[nwindows++];
    memset(w, 0, sizeof *w);
    w->hwnd = hwnd;
    return w;
}

/* Only GWL_WNDPROC (-4) is kept: the new procedure replaces the old one, which is returned */
intptr_t SetWindowLong(intptr_t hwnd, int index, intptr_t value)
{
    intptr_t old = 0;
    WINDOW *w;
    if (index != -4)
        return 0;
    pthread_mutex_lock(&lock);
    w = find_window(hwnd);
    if (!w && value)
        w = add_window(hwnd);
    if (w) {
        old = (intptr_t)w->proc;
        w->proc = (WNDPROC)value;
        if (!value && !w->registered)
            *w = windows[--nwindows];
    }
    pthread_mutex_unlock(&lock);
    return old;
}

intptr_t CallWindowProc(intptr_t proc, intptr_t hwnd, unsigned msg, intptr_t wparam, intptr_t lparam)
{
    return proc ? ((WNDPROC)proc)(hwnd, msg, wparam, lparam) : 0;
}

intptr_t SendMessage(intptr_t hwnd, unsigned msg, intptr_t wparam, intptr_t lparam)
{
    WINDOW *w;
    WNDPROC proc;
    pthread_mutex_lock(&lock);
    w = find_window(hwnd);
    proc = w ? w->proc : NULL;
    pthread_mutex_unlock(&lock);
    return proc ? proc(hwnd, msg, wparam, lparam) : 0;
}

intptr_t FindWindow(const char *cls, const char *title)
{
    intptr_t found = 0;
    int i;
    pthread_mutex_lock(&lock);
    for (i = 0; i < nwindows && !found; i++)
        if (windows[i].registered && (!cls || !strcmp(cls, windows[i].cls)) && (!title || !strcmp(title, windows[i].title)))
            found = windows[i].hwnd;
    pthread_mutex_unlock(&lock);
    return found;
}

int SetWindowPos(intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, unsigned flags)
{
    return 1;
}

int InvalidateRect(intptr_t hwnd, const void *rect, int erase)
{
    return 1;
}

int UpdateWindow(intptr_t hwnd)
{
    return 1;
}

void mouse_event(long flags, long dx, long dy, long data, long extra)
{
}

/* ---- Low-level keyboard hooks (WH_KEYBOARD_LL = 13) ---- */

#define MAXHOOKS 256    /* every loaded add-in keeps its hook for the life of the process */
static struct { intptr_t handle; HOOKPROC proc; } hooks[MAXHOOKS];
static int nhooks;
static intptr_t next_hook = 0x5000;

intptr_t SetWindowsHookEx(int id, HOOKPROC proc, intptr_t module, unsigned thread)
{
    intptr_t handle = 0;
    if (id != 13 || !proc)
        return 0;
    pthread_mutex_lock(&lock);
    if (nhooks < MAXHOOKS) {
        handle = ++next_hook;
        hooks[nhooks].handle = handle;
        hooks[nhooks++].proc = proc;
    }
    pthread_mutex_unlock(&lock);
    return handle;
}

int UnhookWindowsHookEx(intptr_t handle)
{
    int i, found = 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < nhooks; i++)
        if (hooks[i].handle == handle) {
            hooks[i] = hooks[--nhooks];
            found = 1;
            break;
        }
    pthread_mutex_unlock(&lock);
    return found;
}

intptr_t CallNextHookEx(intptr_t handle, int code, intptr_t wparam, intptr_t lparam)
{
    return 0;
}

/* ---- Exports for the host stand-in ---- */

/* A key of the slide-show window: the hooks get it (latest first; non-zero = swallowed, returned),
   then the SDK's message hook */
int StubKey(int vk, int down)
{
    KBDLLHOOKSTRUCT kb = { (unsigned)vk, 0, down ? 0 : 0x80, (unsigned)stub_ticks(), 0 };
    HOOKPROC procs[MAXHOOKS];
    int i, n, swallowed = 0;
    pthread_mutex_lock(&lock);
    n = nhooks;
    for (i = 0; i < n; i++)
        procs[i] = hooks[n - 1 - i].proc;
    pthread_mutex_unlock(&lock);
    for (i = 0; i < n && !swallowed; i++)
        swallowed = procs[i](0, down ? 0x100 : 0x101, (intptr_t)&kb) != 0;   /* WM_KEYDOWN, WM_KEYUP */
    if (!swallowed)
        fs_key(vk, down);
    return swallowed;
}

/* A mouse button of the slide-show window (0 = left); 1 when the SDK's message hook took it */
int StubMouse(int button, int down)
{
    return fs_mouse(button, down);
}

intptr_t StubRegisterWindow(const char *cls, const char *title, WNDPROC proc)
{
    WINDOW *w;
    intptr_t hwnd = 0;
    pthread_mutex_lock(&lock);
    if ((w = add_window(next_hwnd))) {
        hwnd = next_hwnd++;
        w->proc = proc;
        w->registered = 1;
        snprintf(w->cls, sizeof w->cls, "%s", cls ? cls : "");
        snprintf(w->title, sizeof w->title, "%s", title ? title : "");
    }
    pthread_mutex_unlock(&lock);
    return hwnd;
}

void StubUnregisterWindow(intptr_t hwnd)
{
    WINDOW *w;
    pthread_mutex_lock(&lock);
    if ((w = find_window(hwnd)))
        *w = windows[--nwindows];
    pthread_mutex_unlock(&lock);
}

/* Called by the host's message loop every 100 ms on its UI thread */
void StubPump(void)
{
    fs_pump();
}
