/* Stand-in for the modem-control lines (DTR, RTS, CTS, DSR, DCD) of the GSM modem stand-in's pseudo-terminal
 * (stubs/Modem/gsm_modem.py). A pty has no such lines: the kernel answers TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC on it
 * with ENOTTY, and Mono's SerialPort.Open sets DTR through them and throws "Inappropriate ioctl for device" on any
 * pty. Loaded with LD_PRELOAD into the program that opens the port, this answers those four requests for a pty
 * slave as a serial port with a powered modem would: DTR/RTS read back as set, CTS, DSR and DCD are on. Every other
 * ioctl, and these four on every other device, go to the real call unchanged.
 * Build: gcc -shared -fPIC -o bin/ptylines.so stubs/Modem/ptylines.c -ldl   (tests/run.sh does this)
 * Use:   LD_PRELOAD=$PWD/bin/ptylines.so mono bin/Gateway.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int lines = TIOCM_DTR | TIOCM_RTS;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    struct stat st;
    int *arg;

    va_start(ap, request);
    arg = va_arg(ap, int *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    if ((request != TIOCMGET && request != TIOCMSET && request != TIOCMBIS && request != TIOCMBIC)
        || fstat(fd, &st) != 0 || !S_ISCHR(st.st_mode) || major(st.st_rdev) < 136 || major(st.st_rdev) > 143)
        return real(fd, request, arg);  /* 136..143: Unix98 pty slaves */
    if (request == TIOCMGET)
        *arg = lines | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
    else if (request == TIOCMSET)
        lines = *arg & (TIOCM_DTR | TIOCM_RTS);
    else if (request == TIOCMBIS)
        lines |= *arg & (TIOCM_DTR | TIOCM_RTS);
    else
        lines &= ~*arg;
    return 0;
}
