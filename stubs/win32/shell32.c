/*
 * Stand-in for the shell32.dll call Velopack makes on Linux under Mono (loaded as libshell32.so
 * from LD_LIBRARY_PATH): the process's AppUserModelID, which Windows uses to group taskbar
 * buttons. It is kept for the process; there is no taskbar to group here.
 */
#include <stdint.h>

static uint16_t app_id[129];

int32_t SetCurrentProcessExplicitAppUserModelID(const uint16_t *id)
{
    int i = 0;
    if (!id) return (int32_t)0x80070057;  /* E_INVALIDARG */
    for (; id[i] && i < 128; i++) app_id[i] = id[i];
    app_id[i] = 0;
    return 0;  /* S_OK */
}
