/* Stand-in for the serial device (part 2 of 2): an LD_PRELOAD library for the socat
 * pseudo-terminal of serial-device.sh. Mono's SerialPort.Open sets DTR and RTS through
 * ioctl TIOCMGET/TIOCMSET (called from libMonoPosixHelper), and a pseudo-terminal refuses
 * these with ENOTTY. Where the real ioctl refuses one of the modem-line requests with ENOTTY,
 * this answers it from one set of lines kept in the process; every other call goes through. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    int *arg = va_arg(ap, int *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (rc != -1 || errno != ENOTTY)
        return rc;
    switch (request) {
    case TIOCMGET: *arg = lines; return 0;
    case TIOCMSET: lines = *arg; return 0;
    case TIOCMBIS: lines |= *arg; return 0;
    case TIOCMBIC: lines &= ~*arg; return 0;
    }
    return rc;
}
