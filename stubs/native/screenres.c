/* Stand-in for user32.dll's EnumDisplaySettings (Windows), as Framework.exe's ScreenRes calls it:
   fills DEVMODE.dmBitsPerPel with the bits per pixel of the X display's default depth
   (the pixmap format of that depth, e.g. depth 24 -> 32 bits, as Windows reports it).
   libX11 is opened at run time, so no X headers are needed to build. */
#include <dlfcn.h>
#include <string.h>

typedef struct { int depth, bits_per_pixel, scanline_pad; } PixmapFormat;

int EnumDisplaySettings(const void *deviceName, int modeNum, unsigned char *mode)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
    if (!x11) return 0;
    void *(*openDisplay)(const char *) = dlsym(x11, "XOpenDisplay");
    int (*defaultScreen)(void *) = dlsym(x11, "XDefaultScreen");
    int (*defaultDepth)(void *, int) = dlsym(x11, "XDefaultDepth");
    PixmapFormat *(*listFormats)(void *, int *) = dlsym(x11, "XListPixmapFormats");
    int (*xfree)(void *) = dlsym(x11, "XFree");
    int (*closeDisplay)(void *) = dlsym(x11, "XCloseDisplay");
    void *display = openDisplay ? openDisplay(NULL) : NULL;
    if (!display) { dlclose(x11); return 0; }

    int depth = defaultDepth(display, defaultScreen(display)), bits = depth, count = 0;
    PixmapFormat *formats = listFormats(display, &count);
    for (int i = 0; i < count; i++)
        if (formats[i].depth == depth) bits = formats[i].bits_per_pixel;
    if (formats) xfree(formats);
    closeDisplay(display);
    dlclose(x11);

    /* DEVMODE: dmDeviceName (32 chars), two shorts, dmSize; dmBitsPerPel is followed by 12 more ints. */
    short size;
    memcpy(&size, mode + 36, 2);          /* 1-byte chars */
    if (size != 156) memcpy(&size, mode + 68, 2);   /* 2-byte chars */
    if (size != 156 && size != 220) return 0;
    memcpy(mode + size - 52, &bits, 4);
    return 1;
}
