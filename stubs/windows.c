/* Stand-in for Windows under Mono on Linux: a library preloaded with LD_PRELOAD when AutoInstaller starts.
   uname reports the release of Windows 10 22H2, from which Mono builds Environment.OSVersion (10.0.19045).
   Drive C: is the folder named "C:" in the working folder: a path that holds "C:\" has its backslashes switched
   to slashes in open, access, stat, lstat and unlink, and access asks there for read instead of execute,
   since Windows runs any file by its name (a downloaded file has no execute bit). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <limits.h>
#include <stdarg.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/utsname.h>
#include <unistd.h>

#define REAL(name) ((__typeof__(&name))dlsym(RTLD_NEXT, #name))

int uname(struct utsname *name)
{
    int result = REAL(uname)(name);
    if (result == 0)
        strcpy(name->release, "10.0.19045");
    return result;
}

/* Returns path itself, or its copy in buffer with backslashes switched to slashes where it is on drive C:. */
static const char *on_drive(const char *path, char *buffer)
{
    if (path == NULL || strstr(path, "C:\\") == NULL || strlen(path) >= PATH_MAX)
        return path;
    for (size_t i = 0; (buffer[i] = path[i] == '\\' ? '/' : path[i]) != '\0'; i++)
        ;
    return buffer;
}

int open(const char *path, int flags, ...)
{
    char buffer[PATH_MAX];
    va_list args;
    va_start(args, flags);
    mode_t mode = (flags & (O_CREAT | O_TMPFILE)) ? va_arg(args, mode_t) : 0;
    va_end(args);
    return REAL(open)(on_drive(path, buffer), flags, mode);
}

int access(const char *path, int mode)
{
    char buffer[PATH_MAX];
    const char *mapped = on_drive(path, buffer);
    if (mapped != path && (mode & X_OK))
        mode = (mode & ~X_OK) | R_OK;
    return REAL(access)(mapped, mode);
}

int stat(const char *path, struct stat *result)
{
    char buffer[PATH_MAX];
    return REAL(stat)(on_drive(path, buffer), result);
}

int lstat(const char *path, struct stat *result)
{
    char buffer[PATH_MAX];
    return REAL(lstat)(on_drive(path, buffer), result);
}

int unlink(const char *path)
{
    char buffer[PATH_MAX];
    return REAL(unlink)(on_drive(path, buffer));
}
