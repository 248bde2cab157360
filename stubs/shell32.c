/* Stand-in for Windows' shell32.dll on Linux: not the project's code and not Windows.
 * Mono loads it as libshell32.so for DllImport("shell32.dll") (WinShell.API).
 * ShellExecute runs lpFile with lpParameters, a Windows command line, in lpDirectory and waits
 * for it to end. Returns a value above 32 when it started it, else 2 (file not found) or 5. */
#define _GNU_SOURCE
#include <errno.h>
#include <spawn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>

extern char **environ;

/* Splits a Windows command line in place: blanks part arguments, double quotes group them. */
static int split(char *line, char **argv, int max)
{
    int argc = 0, quoted = 0;
    char *out = line;
    while (*line && argc < max) {
        while (*line == ' ' || *line == '\t')
            line++;
        if (!*line)
            break;
        argv[argc++] = out;
        for (; *line && (quoted || (*line != ' ' && *line != '\t')); line++) {
            if (*line == '"')
                quoted = !quoted;
            else
                *out++ = *line;
        }
        if (*line)
            line++;
        *out++ = '\0';
    }
    return argc;
}

intptr_t ShellExecuteA(void *hwnd, const char *lpOperation, const char *lpFile, const char *lpParameters,
                       const char *lpDirectory, int nShowCmd)
{
    char file[4096] = "", parameters[8192] = "";
    char *argv[256] = { file };
    posix_spawn_file_actions_t actions;
    pid_t pid;
    int argc, error;
    size_t n = 0;

    /* lpFile may come in quotes, as Windows accepts it. */
    for (; lpFile && *lpFile && n < sizeof file - 1; lpFile++)
        if (*lpFile != '"')
            file[n++] = *lpFile;
    if (n == 0)
        return 2;
    argc = 1 + split(strncpy(parameters, lpParameters ? lpParameters : "", sizeof parameters - 1), argv + 1, 254);
    argv[argc] = NULL;
    posix_spawn_file_actions_init(&actions);
    if (lpDirectory && *lpDirectory)
        posix_spawn_file_actions_addchdir_np(&actions, lpDirectory);
    error = posix_spawnp(&pid, argv[0], &actions, NULL, argv, environ);
    posix_spawn_file_actions_destroy(&actions);
    if (error)
        return error == ENOENT ? 2 : 5;
    waitpid(pid, NULL, 0);
    return 33;
}
