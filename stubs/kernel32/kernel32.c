/*
 * Stand-in for the Win32 kernel32 serial calls that DalroZo makes, for systems that are not
 * Windows (Mono maps kernel32.dll here through DalroZo.dll.config). Handles are POSIX file
 * descriptors; the calls keep their Win32 meanings over termios.
 * "\\.\COMn" opens the file "COMn" in the working directory, the link the device stand-in makes.
 */
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

typedef struct {
    unsigned int DCBlength, BaudRate, fFlags;
    unsigned short wReserved, XonLim, XoffLim;
    unsigned char ByteSize, Parity, StopBits, XonChar, XoffChar, ErrorChar, EofChar, EvtChar;
    unsigned short wReserved1;
} DCB;

typedef struct {
    unsigned int ReadIntervalTimeout, ReadTotalTimeoutMultiplier, ReadTotalTimeoutConstant,
                 WriteTotalTimeoutMultiplier, WriteTotalTimeoutConstant;
} COMMTIMEOUTS;

#define MAX_HANDLES 1024
#define SETRTS 3
#define CLRRTS 4

static COMMTIMEOUTS g_timeouts[MAX_HANDLES];

int CreateFileA(const char *name, unsigned int access, unsigned int share, void *security,
                unsigned int disposition, unsigned int flags, void *templ)
{
    const char *prefix = "\\\\.\\";
    int fd;

    if (strncmp(name, prefix, strlen(prefix)) == 0)
        name += strlen(prefix);
    fd = open(name, O_RDWR | O_NOCTTY | O_CLOEXEC);
    if (fd >= MAX_HANDLES) {
        close(fd);
        return -1;
    }
    if (fd >= 0)
        memset(&g_timeouts[fd], 0, sizeof(COMMTIMEOUTS));
    return fd;
}

int CloseHandle(int h)
{
    return (h >= 0 && close(h) == 0) ? 1 : 0;
}

static speed_t baud2speed(unsigned int baud)
{
    switch (baud) {
    case 1200: return B1200;
    case 2400: return B2400;
    case 4800: return B4800;
    case 19200: return B19200;
    case 38400: return B38400;
    case 57600: return B57600;
    case 115200: return B115200;
    default: return B9600;
    }
}

int SetCommState(int h, const DCB *dcb)
{
    struct termios tio;

    if (tcgetattr(h, &tio) != 0)
        return 0;
    cfmakeraw(&tio);
    tio.c_cflag |= CLOCAL | CREAD;
    /* 8 data bits, no parity, one stop bit: the DCB DalroZo sends */
    tio.c_cflag &= ~CSTOPB;
    cfsetispeed(&tio, baud2speed(dcb->BaudRate));
    cfsetospeed(&tio, baud2speed(dcb->BaudRate));
    return tcsetattr(h, TCSANOW, &tio) == 0 ? 1 : 0;
}

int SetCommTimeouts(int h, const COMMTIMEOUTS *timeouts)
{
    if (h < 0 || h >= MAX_HANDLES || fcntl(h, F_GETFD) < 0)
        return 0;
    g_timeouts[h] = *timeouts;
    return 1;
}

static long long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (long long)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

/* Waits up to the total timeout for the data; after a byte, ends when the line stays quiet
 * longer than the interval timeout. A total of 0 waits without limit. */
int ReadFile(int h, unsigned char *buf, unsigned int toRead, unsigned int *nRead, void *overlapped)
{
    const COMMTIMEOUTS *t;
    long long total, deadline;
    unsigned int got = 0;

    *nRead = 0;
    if (h < 0 || h >= MAX_HANDLES)
        return 0;
    t = &g_timeouts[h];
    total = (long long)t->ReadTotalTimeoutMultiplier * toRead + t->ReadTotalTimeoutConstant;
    deadline = now_ms() + total;
    while (got < toRead) {
        struct pollfd pfd = { h, POLLIN, 0 };
        long long wait = total ? deadline - now_ms() : -1;
        ssize_t n;
        int r;

        if (total && wait < 0)
            wait = 0;
        if (got > 0 && t->ReadIntervalTimeout && (wait < 0 || wait > t->ReadIntervalTimeout))
            wait = t->ReadIntervalTimeout;
        r = poll(&pfd, 1, (int)wait);
        if (r < 0 && errno == EINTR)
            continue;
        if (r < 0)
            return 0;
        if (r == 0)
            break;
        n = read(h, buf + got, toRead - got);
        if (n < 0 && (errno == EINTR || errno == EAGAIN))
            continue;
        if (n < 0)
            return got > 0;
        if (n == 0)
            break;
        got += (unsigned int)n;
        *nRead = got;
    }
    return 1;
}

int WriteFile(int h, const unsigned char *buf, unsigned int toWrite, unsigned int *written, void *overlapped)
{
    ssize_t n;

    *written = 0;
    do {
        n = write(h, buf, toWrite);
    } while (n < 0 && errno == EINTR);
    if (n < 0)
        return 0;
    *written = (unsigned int)n;
    return 1;
}

/* Sets or clears RTS. A pseudo-terminal has no modem lines, so there the call reports success. */
int EscapeCommFunction(int h, unsigned int func)
{
    int bits = TIOCM_RTS;

    if (func != SETRTS && func != CLRRTS)
        return 0;
    if (ioctl(h, func == SETRTS ? TIOCMBIS : TIOCMBIC, &bits) == 0)
        return 1;
    return isatty(h) ? 1 : 0;
}
