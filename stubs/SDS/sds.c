/* Stand-in for the native SDS library that reaches a meter's storage. The disc is kept on this
 * machine in the folder named by the environment variable SDS_DISC: its files and folders under
 * files/, its raw pages in disc.img (SDS_PAGES pages of 1056 bytes). A path "A:/dir/name" names
 * files/dir/name. Status results are DOSStatus codes; upload and download return 1 on success. */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

enum { OK = 0, INVALIDARGUMENT = 2, NOTFOUND = 3, IOERROR = 14, PAGE = 1056, BLOCK = 1024, PAGES = 256 };

typedef int (*progress_cb)(int percent);
static progress_cb progress;
static DIR *listing;

static const char *disc(void) { const char *d = getenv("SDS_DISC"); return d ? d : "."; }

static void local(const char *path, char *out, size_t size)
{
    const char *colon = strchr(path, ':');
    if (colon) path = colon + 1;
    while (*path == '/') path++;
    snprintf(out, size, "%s/files/%s", disc(), path);
}

static FILE *image(const char *mode)
{
    char name[4096];
    snprintf(name, sizeof name, "%s/disc.img", disc());
    FILE *f = fopen(name, mode);
    if (!f && mode[0] == 'r' && mode[1] == '+') {
        f = fopen(name, "w+");
        if (f) { static char zero[PAGE]; for (int i = 0; i < PAGES; i++) fwrite(zero, 1, PAGE, f); }
    }
    return f;
}

static void report(int percent) { if (progress) progress(percent); }

unsigned char OpenDisc(const char *path)
{
    char files[4096];
    snprintf(files, sizeof files, "%s/files", disc());
    mkdir(disc(), 0755);
    mkdir(files, 0755);
    return path != NULL && strchr(path, ':') != NULL;
}

unsigned char diskInfo(const char *discPath, unsigned *pageCount, unsigned *pageSize)
{
    FILE *f = image("r+b");
    if (!f) return IOERROR;
    fseek(f, 0, SEEK_END);
    *pageCount = (unsigned)(ftell(f) / PAGE);
    *pageSize = PAGE;
    fclose(f);
    return OK;
}

unsigned char firstRawPageNumber(const char *discPath, unsigned *first) { *first = 0; return OK; }

static unsigned char raw(unsigned long offset, void *buffer, unsigned size, int write)
{
    FILE *f = image("r+b");
    if (!f) return IOERROR;
    fseek(f, 0, SEEK_END);
    if (offset + size > (unsigned long)ftell(f)) { fclose(f); return INVALIDARGUMENT; }
    fseek(f, (long)offset, SEEK_SET);
    size_t done = write ? fwrite(buffer, 1, size, f) : fread(buffer, 1, size, f);
    fclose(f);
    return done == size ? OK : IOERROR;
}

unsigned char readRawBlock(const char *d, unsigned block, void *buffer, unsigned size) { return raw((unsigned long)block * BLOCK, buffer, size < BLOCK ? size : BLOCK, 0); }
unsigned char readRawPage(const char *d, unsigned page, void *buffer) { return raw((unsigned long)page * PAGE, buffer, PAGE, 0); }
unsigned char writeRawPage(const char *d, unsigned page, void *buffer) { return raw((unsigned long)page * PAGE, buffer, PAGE, 1); }

unsigned char upload(const char *path, void *buffer, unsigned *size)
{
    FILE *f = image("r+b");
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    *size = (unsigned)ftell(f);
    rewind(f);
    size_t done = buffer ? fread(buffer, 1, *size, f) : *size;
    fclose(f);
    report(100);
    return done == *size;
}

unsigned char download(const char *path, void *buffer, unsigned size)
{
    FILE *f = image("wb");
    if (!f) return 0;
    size_t done = fwrite(buffer, 1, size, f);
    fclose(f);
    report(100);
    return done == size;
}

unsigned char writeEntry(const char *path, const void *data, unsigned length)
{
    char name[4096];
    local(path, name, sizeof name);
    FILE *f = fopen(name, "wb");
    if (!f) return NOTFOUND;
    size_t done = length ? fwrite(data, 1, length, f) : 0;
    fclose(f);
    report(100);
    return done == length ? OK : IOERROR;
}

unsigned char removeEntry(const char *path)
{
    char name[4096];
    local(path, name, sizeof name);
    report(100);
    return remove(name) == 0 ? OK : NOTFOUND;
}

static unsigned char entryOf(const char *file, const char *base, char *name, unsigned char *attributes, unsigned char *fileSystemType, unsigned *size)
{
    struct stat st;
    if (stat(file, &st) != 0) return NOTFOUND;
    snprintf(name, 16, "%.15s", base);
    *attributes = S_ISDIR(st.st_mode) ? 0x10 : 0;
    *fileSystemType = (st.st_mode & S_IWUSR) ? 3 : 1;
    *size = (unsigned)st.st_size;
    return OK;
}

/* A folder path starts listing that folder and gives its first entry; "" gives the next one.
 * A file path gives that file's own entry. */
unsigned char getEntry(const char *path, char *name, unsigned char *attributes, unsigned char *fileSystemType, unsigned *size)
{
    char entry[8192];
    static char current[4096];
    struct dirent *e;
    struct stat st;
    if (path[0]) {
        local(path, entry, sizeof current);
        if (stat(entry, &st) == 0 && !S_ISDIR(st.st_mode))
            return entryOf(entry, strrchr(entry, '/') + 1, name, attributes, fileSystemType, size);
        if (listing) closedir(listing);
        snprintf(current, sizeof current, "%.4095s", entry);
        listing = opendir(current);
    }
    if (!listing) return NOTFOUND;
    do e = readdir(listing); while (e && e->d_name[0] == '.');
    if (!e) { closedir(listing); listing = NULL; return NOTFOUND; }
    snprintf(entry, sizeof entry, "%s/%s", current, e->d_name);
    return entryOf(entry, e->d_name, name, attributes, fileSystemType, size);
}

unsigned char readEntry(const char *path, void *buffer, unsigned offset, unsigned length)
{
    char name[4096];
    local(path, name, sizeof name);
    FILE *f = fopen(name, "rb");
    if (!f) return NOTFOUND;
    fseek(f, offset, SEEK_SET);
    size_t done = fread(buffer, 1, length, f);
    fclose(f);
    report(100);
    return done == length ? OK : IOERROR;
}

void setProgressCallback(progress_cb callback) { progress = callback; }
