/* Stand-in for the Windows shell's SHGetFileInfo (shell32.dll), which these machines lack.
 * Mono loads this library as libshell32.so for DllImport("shell32.dll"). Every file gets the
 * same blank 32 x 32 icon: under Mono an icon handle is a libgdiplus image, so the icon is a
 * transparent 32 bpp ARGB bitmap made by libgdiplus. A path that does not exist fails, as the
 * shell's call does. */
#include <stdint.h>
#include <stdlib.h>
#include <unistd.h>

#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, uint8_t *scan0, void **bitmap);

/* The SHFILEINFO that the caller passes starts with its icon handle. */
struct shfileinfo_start {
    void *hIcon;
};

intptr_t SHGetFileInfo(const char *path, uint32_t attributes, struct shfileinfo_start *info, uint32_t size, uint32_t flags)
{
    void *bitmap = NULL;
    if (access(path, F_OK) != 0)
        return 0;
    /* The bitmap keeps using these pixels, so they are never freed. */
    uint8_t *pixels = calloc(32 * 32, 4);
    if (pixels == NULL || GdipCreateBitmapFromScan0(32, 32, 32 * 4, PIXEL_FORMAT_32BPP_ARGB, pixels, &bitmap) != 0)
        return 0;
    info->hIcon = bitmap;
    return 1;
}
