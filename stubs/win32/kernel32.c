/*
 * Stand-in for the kernel32.dll call SinKey makes on Linux under Mono (loaded as libkernel32.so
 * from LD_LIBRARY_PATH): GetModuleHandleW(NULL), the module handle the keyboard hook is installed
 * with, is the handle of the running program.
 */
#include <dlfcn.h>
#include <stddef.h>
#include <stdint.h>

void *GetModuleHandleW(const uint16_t *name)
{
    return name ? NULL : dlopen(NULL, RTLD_LAZY);
}
