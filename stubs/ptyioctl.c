/*
 * Stand-in support for tests, not part of GX103: a pseudo-terminal has no modem lines, so
 * Linux refuses TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC on it, and Mono's SerialPort.Open fails
 * when it sets DTR and RTS. Loaded with LD_PRELOAD, this lets those four requests succeed where
 * the device refuses them as not a terminal's (TIOCMGET then reports no lines); every other
 * ioctl, and every answer but that refusal, passes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
