/*
 * Stand-in for the parts of Windows' user32.dll that SinKey calls, for running it on Linux under
 * Mono (loaded as libuser32.so from LD_LIBRARY_PATH). It plays a keyboard and a text box:
 *
 * - Once a WH_KEYBOARD_LL hook is installed, a thread follows the file named by SINKEY_KEYS from
 *   its start (like tail -f -n +1). Each printable ASCII character is one key press on a US
 *   layout, with Shift pressed around it where the layout needs Shift; {enter}, {backspace},
 *   {esc}, {insert}, {tab}, {left}, {ctrl+space} and {ctrl+shift+c} name the other keys. Other
 *   bytes (line ends) are skipped. Every press reaches the hooks as WM_KEYDOWN then WM_KEYUP.
 * - A key the hooks let through is typed into the text box; SendInput applies its events to the
 *   same text as injected input (LLKHF_INJECTED). After every change the text is written, UTF-8,
 *   to the file named by SINKEY_TEXT.
 * - GetAsyncKeyState/GetKeyState report the keys held (and the toggles) of both sources.
 * Everything else is the plain answer of a desktop with no windows of its own.
 */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef intptr_t LRESULT;
typedef LRESULT (*HOOKPROC)(int code, uintptr_t wParam, intptr_t lParam);

typedef struct { uint32_t vkCode, scanCode, flags, time; uintptr_t dwExtraInfo; } KBDLLHOOKSTRUCT;
typedef struct { uint16_t wVk, wScan; uint32_t dwFlags, time; uintptr_t dwExtraInfo; } KEYBDINPUT;
typedef struct { int32_t dx, dy; uint32_t mouseData, dwFlags, time; uintptr_t dwExtraInfo; } MOUSEINPUT;
typedef struct { uint32_t type; union { MOUSEINPUT mi; KEYBDINPUT ki; } u; } INPUT;

#define WH_KEYBOARD_LL 13
#define WM_KEYDOWN 0x0100
#define WM_KEYUP 0x0101
#define LLKHF_EXTENDED 0x01
#define LLKHF_INJECTED 0x10
#define LLKHF_UP 0x80
#define KEYEVENTF_KEYUP 0x0002
#define KEYEVENTF_UNICODE 0x0004
#define VK_BACK 0x08
#define VK_TAB 0x09
#define VK_RETURN 0x0D
#define VK_SHIFT 0x10
#define VK_CONTROL 0x11
#define VK_MENU 0x12
#define VK_ESCAPE 0x1B
#define VK_SPACE 0x20
#define VK_LEFT 0x25
#define VK_INSERT 0x2D
#define VK_LSHIFT 0xA0
#define VK_LCONTROL 0xA2
#define VK_PACKET 0xE7
#define MAX_HOOKS 16

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static HOOKPROC hooks[MAX_HOOKS];       /* slot i is hook handle i + 1; later slots run first */
static unsigned char down[256], toggled[256];
static uint16_t *text;                  /* the text box, UTF-16 like a Windows edit control */
static size_t text_len, text_cap;
static int follower_started;

/* US layout: the character of each key without and with Shift, with its set-1 scan code. */
static const char plain[]   = "`1234567890-=qwertyuiop[]\\asdfghjkl;'zxcvbnm,./ ";
static const char shifted[] = "~!@#$%^&*()_+QWERTYUIOP{}|ASDFGHJKL:\"ZXCVBNM<>? ";
static const unsigned char scans[] = {
    0x29, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D,
    0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1A, 0x1B, 0x2B,
    0x1E, 0x1F, 0x20, 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28,
    0x2C, 0x2D, 0x2E, 0x2F, 0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x39 };

static int vk_of_plain(char c)
{
    if (c >= 'a' && c <= 'z') return c - 'a' + 'A';
    if ((c >= '0' && c <= '9') || c == ' ') return c;
    switch (c) {
    case ';': return 0xBA; case '=': return 0xBB; case ',': return 0xBC; case '-': return 0xBD;
    case '.': return 0xBE; case '/': return 0xBF; case '`': return 0xC0; case '[': return 0xDB;
    case '\\': return 0xDC; case ']': return 0xDD; case '\'': return 0xDE;
    }
    return 0;
}

static int held(int vk) { return down[vk] || (vk == VK_SHIFT && (down[0xA0] || down[0xA1]))
    || (vk == VK_CONTROL && (down[0xA2] || down[0xA3])) || (vk == VK_MENU && (down[0xA4] || down[0xA5])); }

static void write_text(void)  /* caller holds lock */
{
    const char *path = getenv("SINKEY_TEXT");
    if (!path) return;
    char tmp[4096];
    snprintf(tmp, sizeof tmp, "%s.tmp", path);
    FILE *f = fopen(tmp, "wb");
    if (!f) return;
    for (size_t i = 0; i < text_len; i++) {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < text_len && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80) fputc(c, f);
        else if (c < 0x800) { fputc(0xC0 | c >> 6, f); fputc(0x80 | (c & 0x3F), f); }
        else if (c < 0x10000) { fputc(0xE0 | c >> 12, f); fputc(0x80 | (c >> 6 & 0x3F), f); fputc(0x80 | (c & 0x3F), f); }
        else { fputc(0xF0 | c >> 18, f); fputc(0x80 | (c >> 12 & 0x3F), f); fputc(0x80 | (c >> 6 & 0x3F), f); fputc(0x80 | (c & 0x3F), f); }
    }
    fclose(f);
    rename(tmp, path);  /* readers never see a half-written file */
}

static void type_unit(uint16_t c)  /* caller holds lock */
{
    if (text_len == text_cap) {
        text_cap = text_cap ? text_cap * 2 : 256;
        text = realloc(text, text_cap * sizeof *text);
    }
    text[text_len++] = c;
}

/* A key event the hooks let through: update the key state and the text box. */
static void apply_key(int vk, int up, int unicode)
{
    pthread_mutex_lock(&lock);
    if (unicode) {
        if (!up) { type_unit((uint16_t)unicode); write_text(); }
    } else if (up) {
        down[vk] = 0;
    } else {
        if (!down[vk]) toggled[vk] ^= 1;
        down[vk] = 1;
        if (vk == VK_BACK) { if (text_len) text_len--; write_text(); }
        else if (vk == VK_RETURN) { type_unit('\n'); write_text(); }
        else if (!held(VK_CONTROL) && !held(VK_MENU)) {
            for (int i = 0; plain[i]; i++)
                if (vk_of_plain(plain[i]) == vk) {
                    int shift = held(VK_SHIFT);
                    if (vk >= 'A' && vk <= 'Z' && (toggled[0x14] & 1)) shift = !shift;  /* Caps Lock */
                    type_unit((uint16_t)(shift ? shifted[i] : plain[i]));
                    write_text();
                    break;
                }
        }
    }
    pthread_mutex_unlock(&lock);
}

static LRESULT call_hooks_from(int slot, int code, uintptr_t wParam, intptr_t lParam)
{
    HOOKPROC proc = NULL;
    pthread_mutex_lock(&lock);
    while (slot >= 0 && !(proc = hooks[slot])) slot--;
    pthread_mutex_unlock(&lock);
    return proc ? proc(code, wParam, lParam) : 0;
}

struct hook_call { KBDLLHOOKSTRUCT info; LRESULT result; };

static void *hook_call_thread(void *arg)
{
    struct hook_call *call = arg;
    call->result = call_hooks_from(MAX_HOOKS - 1, 0, call->info.flags & LLKHF_UP ? WM_KEYUP : WM_KEYDOWN,
                                   (intptr_t)&call->info);
    return NULL;
}

/* One key event through the hook chain; returns nonzero when a hook swallowed it. Keys from the
 * file are handed to the hooks on a thread that ends after the call: the runtime adopts a thread
 * that runs a hook, and an adopted thread that lived on would keep the program from exiting. */
static LRESULT dispatch(int vk, int scan, int up, uint32_t flags)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    struct hook_call call = { { (uint32_t)vk, (uint32_t)scan, flags | (up ? LLKHF_UP : 0),
                                (uint32_t)(ts.tv_sec * 1000 + ts.tv_nsec / 1000000), 0 }, 0 };
    pthread_t thread;
    if (flags & LLKHF_INJECTED || pthread_create(&thread, NULL, hook_call_thread, &call))
        hook_call_thread(&call);
    else
        pthread_join(thread, NULL);
    return call.result;
}

static void press_event(int vk, int scan, int up, uint32_t flags)
{
    if (!dispatch(vk, scan, up, flags)) apply_key(vk, up, 0);
    /* Keys from the file come at a typist's pace, so what the hooks queued for a key is typed
     * before the next key (a Shift let go, say) changes the state it read. */
    if (!(flags & LLKHF_INJECTED)) usleep(20000);
}

static void press(int vk, int scan, uint32_t flags)
{
    press_event(vk, scan, 0, flags);
    press_event(vk, scan, 1, flags);
}

static void press_char(char c)
{
    for (int i = 0; plain[i]; i++) {
        int shift = shifted[i] == c && plain[i] != c;
        if (plain[i] != c && !shift) continue;
        if (shift) press_event(VK_LSHIFT, 0x2A, 0, 0);
        press(vk_of_plain(plain[i]), scans[i], 0);
        if (shift) press_event(VK_LSHIFT, 0x2A, 1, 0);
        return;
    }
}

/* Handles one {name}; returns 0 when the name is unknown. */
static int press_named(const char *name)
{
    static const struct { const char *name; int vk, scan; uint32_t flags; } keys[] = {
        { "enter", VK_RETURN, 0x1C, 0 }, { "backspace", VK_BACK, 0x0E, 0 }, { "esc", VK_ESCAPE, 0x01, 0 },
        { "insert", VK_INSERT, 0x52, LLKHF_EXTENDED }, { "tab", VK_TAB, 0x0F, 0 },
        { "left", VK_LEFT, 0x4B, LLKHF_EXTENDED } };
    for (size_t i = 0; i < sizeof keys / sizeof keys[0]; i++)
        if (!strcmp(name, keys[i].name)) { press(keys[i].vk, keys[i].scan, keys[i].flags); return 1; }
    int shift = !strcmp(name, "ctrl+shift+c");
    if (!shift && strcmp(name, "ctrl+space")) return 0;
    press_event(VK_LCONTROL, 0x1D, 0, 0);
    if (shift) press_event(VK_LSHIFT, 0x2A, 0, 0);
    if (shift) press('C', 0x2E, 0); else press(VK_SPACE, 0x39, 0);
    if (shift) press_event(VK_LSHIFT, 0x2A, 1, 0);
    press_event(VK_LCONTROL, 0x1D, 1, 0);
    return 1;
}

static void *follow_keys(void *arg)
{
    (void)arg;
    char path[4096] = "";
    char pending[64];
    size_t npending = 0;
    long offset = 0;
    for (;;) {
        /* SINKEY_KEYS is read on every pass, so a file named after the first hook is followed too. */
        const char *keys = getenv("SINKEY_KEYS");
        if (!keys) keys = "";
        if (strcmp(keys, path)) snprintf(path, sizeof path, "%s", keys), offset = 0, npending = 0;
        FILE *f = *path ? fopen(path, "rb") : NULL;
        if (f) {
            fseek(f, 0, SEEK_END);
            if (ftell(f) < offset) offset = 0, npending = 0;  /* truncated: start again */
            fseek(f, offset, SEEK_SET);
            int c;
            while ((c = fgetc(f)) != EOF) {
                offset++;
                if (npending) {
                    pending[npending++] = (char)c;
                    if (c != '}' && npending < sizeof pending - 1) continue;
                    pending[npending] = 0;
                    pending[npending - 1] = 0;
                    if (c != '}' || !press_named(pending + 1)) {
                        pending[npending - 1] = (char)c;  /* not a key name: type it as it is */
                        for (size_t i = 0; i < npending; i++) press_char(pending[i]);
                    }
                    npending = 0;
                } else if (c == '{') {
                    pending[npending++] = '{';
                } else if (c >= 0x20 && c < 0x7F) {
                    press_char((char)c);
                }
            }
            fclose(f);
        }
        usleep(20000);
    }
    return NULL;
}

intptr_t SetWindowsHookExW(int idHook, HOOKPROC lpfn, void *hmod, uint32_t threadId)
{
    (void)hmod; (void)threadId;
    if (idHook != WH_KEYBOARD_LL || !lpfn) return 0;
    pthread_mutex_lock(&lock);
    int slot = MAX_HOOKS;
    while (slot > 0 && !hooks[slot - 1]) slot--;  /* above the newest hook */
    intptr_t handle = slot < MAX_HOOKS ? slot + 1 : 0;
    if (handle) hooks[slot] = lpfn;
    int start = handle && !follower_started;
    follower_started |= start;
    if (start) write_text();
    pthread_mutex_unlock(&lock);
    if (start) {
        pthread_t thread;
        pthread_create(&thread, NULL, follow_keys, NULL);
        pthread_detach(thread);
    }
    return handle;
}

int UnhookWindowsHookEx(intptr_t hhk)
{
    int ok = 0;
    pthread_mutex_lock(&lock);
    if (hhk >= 1 && hhk <= MAX_HOOKS && hooks[hhk - 1]) { hooks[hhk - 1] = NULL; ok = 1; }
    pthread_mutex_unlock(&lock);
    return ok;
}

LRESULT CallNextHookEx(intptr_t hhk, int code, uintptr_t wParam, intptr_t lParam)
{
    return call_hooks_from((int)hhk - 2, code, wParam, lParam);
}

uint32_t SendInput(uint32_t count, INPUT *inputs, int size)
{
    if (size != (int)sizeof(INPUT)) return 0;
    for (uint32_t i = 0; i < count; i++) {
        if (inputs[i].type != 1) continue;  /* INPUT_KEYBOARD */
        KEYBDINPUT *k = &inputs[i].u.ki;
        int up = (k->dwFlags & KEYEVENTF_KEYUP) != 0;
        if (k->dwFlags & KEYEVENTF_UNICODE) {
            if (!dispatch(VK_PACKET, k->wScan, up, LLKHF_INJECTED)) apply_key(VK_PACKET, up, k->wScan);
        } else {
            int vk = k->wVk & 0xFF, scan = k->wScan;
            if (vk >= VK_SHIFT && vk <= VK_MENU) vk = VK_LSHIFT + (vk - VK_SHIFT) * 2;  /* as Windows: the left key */
            for (int j = 0; !scan && plain[j]; j++) if (vk_of_plain(plain[j]) == vk) scan = scans[j];
            press_event(vk, scan, up, LLKHF_INJECTED);
        }
    }
    return count;
}

short GetAsyncKeyState(int vk)
{
    pthread_mutex_lock(&lock);
    short state = vk >= 0 && vk < 256 && held(vk) ? (short)0x8000 : 0;
    pthread_mutex_unlock(&lock);
    return state;
}

short GetKeyState(int vk)
{
    pthread_mutex_lock(&lock);
    short state = vk >= 0 && vk < 256 ? (short)((held(vk) ? 0x8000 : 0) | (toggled[vk] & 1)) : 0;
    pthread_mutex_unlock(&lock);
    return state;
}

/* The text box has no window, so no thread shows a caret: the info comes back empty. */
int GetGUIThreadInfo(uint32_t threadId, uint32_t *info)
{
    (void)threadId;
    if (!info || info[0] < 2 * sizeof(uint32_t)) return 0;
    memset(info + 1, 0, info[0] - sizeof(uint32_t));
    return 1;
}

/* System.Drawing on Mono hands out icon handles as GDI+ images; destroying one frees it. */
int DestroyIcon(void *icon)
{
    void *gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY | RTLD_NOLOAD);
    if (!gdiplus) gdiplus = dlopen("libgdiplus.so", RTLD_LAZY | RTLD_NOLOAD);
    int (*dispose)(void *) = gdiplus ? (int (*)(void *))dlsym(gdiplus, "GdipDisposeImage") : NULL;
    int ok = icon && dispose && dispose(icon) == 0;
    if (gdiplus) dlclose(gdiplus);
    return ok;
}

/* No window of this desktop holds the mouse capture or moves by messages. */
int ReleaseCapture(void) { return 1; }

intptr_t SendMessage(void *hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    (void)hwnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}
