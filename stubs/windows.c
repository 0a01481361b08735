/* Stand-in for Windows under Mono on Linux: a library preloaded with LD_PRELOAD when AutoInstaller starts.
   uname reports the release of Windows 10 22H2, from which Mono builds Environment.OSVersion (10.0.19045). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <sys/utsname.h>

int uname(struct utsname *name)
{
    int (*real)(struct utsname *) = dlsym(RTLD_NEXT, "uname");
    int result = real(name);
    if (result == 0)
        strcpy(name->release, "10.0.19045");
    return result;
}
