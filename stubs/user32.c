/*
 * Stand-in for the Windows API (user32.dll, gdi32.dll) under Mono on Linux.
 * Only the functions that Splash, AppBody and OptionUtility import. The display
 * queries answer from the X display; the drawing and window calls are plain
 * stand-ins that succeed and draw nothing.
 */
#include <dlfcn.h>
#include <string.h>

typedef void *(*open_display_fn)(const char *);
typedef int (*screen_fn)(void *);
typedef int (*screen_size_fn)(void *, int);

/* DISPLAY_DEVICEA as Windows lays it out. */
typedef struct {
    int cb;
    char DeviceName[32];
    char DeviceString[128];
    int StateFlags;
    char DeviceID[128];
    char DeviceKey[128];
} DISPLAY_DEVICEA;

/* DEVMODEA as Windows lays it out, up to dmDisplayFrequency. */
typedef struct {
    char dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int dmFields;
    short dmOrientation, dmPaperSize, dmPaperLength, dmPaperWidth, dmScale, dmCopies,
          dmDefaultSource, dmPrintQuality, dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    short dmLogPixels;
    int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
} DEVMODEA;

/* Reads the default screen's size and depth; 0 when no X display can be opened. */
static int x_screen(int *width, int *height, int *depth)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
    if (!x11)
        return 0;
    open_display_fn open_display = (open_display_fn)dlsym(x11, "XOpenDisplay");
    void *display = open_display ? open_display(NULL) : NULL;
    if (!display)
        return 0;
    int screen = ((screen_fn)dlsym(x11, "XDefaultScreen"))(display);
    *width = ((screen_size_fn)dlsym(x11, "XDisplayWidth"))(display, screen);
    *height = ((screen_size_fn)dlsym(x11, "XDisplayHeight"))(display, screen);
    *depth = ((screen_size_fn)dlsym(x11, "XDefaultDepth"))(display, screen);
    ((screen_fn)dlsym(x11, "XCloseDisplay"))(display);
    return 1;
}

int EnumDisplayDevices(const char *device, int devNum, DISPLAY_DEVICEA *dd, int flags)
{
    int width, height, depth;
    if (devNum != 0 || !x_screen(&width, &height, &depth))
        return 0;
    strcpy(dd->DeviceName, "\\\\.\\DISPLAY1");
    strcpy(dd->DeviceString, "X display");
    dd->StateFlags = 0x04; /* attached to the primary desktop */
    return 1;
}

/* As on Windows, the caller's dmSize must cover the fields that are filled in. */
int EnumDisplaySettings(const char *device, int modeNum, DEVMODEA *dm)
{
    int width, height, depth;
    if (dm->dmSize < (short)sizeof(DEVMODEA) || modeNum != -1 || !device || strcmp(device, "\\\\.\\DISPLAY1") != 0 || !x_screen(&width, &height, &depth))
        return 0;
    dm->dmPelsWidth = width;
    dm->dmPelsHeight = height;
    dm->dmBitsPerPel = depth;
    return 1;
}

void *GetDC(void *hwnd) { return (void *)1; }
int ReleaseDC(void *hwnd, void *hdc) { return 1; }
void *CreateCompatibleDC(void *hdc) { return (void *)1; }
void *SelectObject(void *hdc, void *object) { return (void *)1; }
int DeleteObject(void *object) { return 1; }
int DeleteDC(void *hdc) { return 1; }
int UpdateLayeredWindow(void *hwnd, void *hdcDst, void *pptDst, void *psize, void *hdcSrc, void *pptSrc,
                        int crKey, void *pblend, int flags) { return 1; }
int SendMessage(void *hwnd, int msg, int wParam, int lParam) { return 0; }
int ReleaseCapture(void) { return 1; }
