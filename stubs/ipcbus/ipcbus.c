/* Stand-in for the Windows-only native ipcbus.dll (not available here).
 * A bus is a named POSIX shared-memory block holding the last bid/ask sent on it,
 * so any process that opens the bus by name reads what another one sent.
 * Build: gcc -shared -fPIC -o stubs/ipcbus/libipcbus.so stubs/ipcbus/ipcbus.c -lrt
 * Mono's DllImport("ipcbus.dll") finds libipcbus.so beside the exe. */
#include <fcntl.h>
#include <stdio.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/time.h>
#include <unistd.h>

typedef struct { double bid, ask; long long sentUs; } Bus;
typedef struct { int used, owner; char shm[256]; Bus *bus; } Connector;

#define MAX_CONNECTORS 1024
static Connector connectors[MAX_CONNECTORS];
static int lastConnection = 0;

static long long nowUs(void)
{
    struct timeval tv;
    gettimeofday(&tv, 0);
    return tv.tv_sec * 1000000LL + tv.tv_usec;
}

static void shmName(char *out, const char *busName)
{
    snprintf(out, 256, "/ipcbus.%s", busName);
    for (char *p = out + 1; *p; p++)
        if (*p == '/') *p = '_';
}

static Connector *get(int id)
{
    return id > 0 && id <= MAX_CONNECTORS && connectors[id - 1].used ? &connectors[id - 1] : 0;
}

static Bus *map(const char *busName, int create)
{
    char name[256];
    shmName(name, busName);
    int fd = shm_open(name, create ? O_RDWR | O_CREAT | O_EXCL : O_RDWR, 0666);
    if (fd < 0) return 0;
    if (create && ftruncate(fd, sizeof(Bus)) != 0) { close(fd); shm_unlink(name); return 0; }
    void *p = mmap(0, sizeof(Bus), PROT_READ | PROT_WRITE, MAP_SHARED, fd, 0);
    close(fd);
    return p == MAP_FAILED ? 0 : (Bus *)p;
}

static int attach(int id, const char *busName, int create)
{
    Connector *c = get(id);
    if (!c || c->bus || !busName) return 0;
    if (!(c->bus = map(busName, create))) return 0;
    c->owner = create;
    shmName(c->shm, busName);
    return 1;
}

int CreateBusConnector(void)
{
    for (int i = 0; i < MAX_CONNECTORS; i++)
        if (!connectors[i].used) { memset(&connectors[i], 0, sizeof(Connector)); connectors[i].used = 1; return i + 1; }
    return 0;
}

int CreateBus(int id, const char *busName) { return attach(id, busName, 1); }

int OpenBus(int id, const char *busName) { return attach(id, busName, 0); }

int CreateConnection(int id, const char *connectionName)
{
    Connector *c = get(id);
    return c && c->bus && connectionName ? ++lastConnection : 0;
}

int SendQuotes(int id, double bid, double ask)
{
    Connector *c = get(id);
    if (!c || !c->bus) return 0;
    c->bus->bid = bid;
    c->bus->ask = ask;
    c->bus->sentUs = nowUs();
    return 1;
}

int GetQuotes(int id, double *bid, double *ask)
{
    Connector *c = get(id);
    if (!c || !c->bus || !bid || !ask) return 0;
    bid[0] = c->bus->bid;
    ask[0] = c->bus->ask;
    return 1;
}

/* The latency data of a bus: its last quote and the microseconds since it was sent. */
int LastLatencyData(const char *busName, char *value)
{
    Bus *bus = busName ? map(busName, 0) : 0;
    if (!bus) return 0;
    int ok = bus->sentUs != 0;
    if (ok)
        sprintf(value, "bid=%.10g;ask=%.10g;latency_us=%lld", bus->bid, bus->ask, nowUs() - bus->sentUs);
    munmap(bus, sizeof(Bus));
    return ok;
}

/* Frees the latency data of a bus: the next LastLatencyData waits for a new quote. */
int FreeBuf(const char *busName)
{
    Bus *bus = busName ? map(busName, 0) : 0;
    if (!bus) return 0;
    bus->sentUs = 0;
    munmap(bus, sizeof(Bus));
    return 1;
}

void CloseBus(int id)
{
    Connector *c = get(id);
    if (!c || !c->bus) return;
    munmap(c->bus, sizeof(Bus));
    if (c->owner) shm_unlink(c->shm);
    c->bus = 0;
}

void DestroyBusConnector(int id)
{
    Connector *c = get(id);
    if (c) { CloseBus(id); c->used = 0; }
}
