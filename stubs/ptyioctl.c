/*
 * Stand-in for the modem-control lines of a real serial port. Mono's SerialPort.Open() sets
 * DTR/RTS with TIOCMGET/TIOCMSET, which a pseudo-terminal refuses with ENOTTY. Preloaded
 * (LD_PRELOAD), this ioctl answers 0 for TIOCMGET (all lines 0), TIOCMSET, TIOCMBIS and TIOCMBIC
 * where the real call fails with ENOTTY, and passes every other call on.
 * Build: gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
    {
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    }
    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
        {
            *(int *)arg = 0;
        }
        return 0;
    }
    return ret;
}
