/* Shared declarations of the stand-in for Windows (win32stub.c) and the recording SDK (fsencoder.c). */
#ifndef WIN32STUB_H
#define WIN32STUB_H
#include <stddef.h>
#include <stdint.h>

typedef intptr_t (*WNDPROC)(intptr_t hwnd, unsigned msg, intptr_t wparam, intptr_t lparam);

intptr_t SendMessage(intptr_t hwnd, unsigned msg, intptr_t wparam, intptr_t lparam);
long long stub_ticks(void);
void stub_path(char *dst, const char *src, size_t size);

/* SDK side of the input and message loop handed over by the host */
void fs_key(int vk, int down);
int fs_mouse(int button, int down);
void fs_pump(void);

#endif
