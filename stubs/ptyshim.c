/* Test shim for this machine, not part of the product. Mono 6.8's SerialPort cannot open a
 * pseudo-terminal on these kernels: the modem-line ioctls TIOCMGET and TIOCMSET answer ENOTTY, which
 * that Mono does not take as a pseudo-terminal. Preloaded (LD_PRELOAD), this makes the two succeed on a
 * terminal that has no modem lines; TIOCMGET then reports none set. Built by stubs/with-device.sh. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    r = real_ioctl(fd, request, arg);
    if (r == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET) && isatty(fd)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return r;
}
