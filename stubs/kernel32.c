/* Stands in for Windows' kernel32 under Mono: the two INI profile-string functions that OP_INI calls.
   Built into libkernel32.so beside the assemblies, where Mono finds [DllImport("kernel32")]. */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *end = s + strlen(s);
    while (isspace((unsigned char)*s))
    {
        s++;
    }
    while (end > s && isspace((unsigned char)end[-1]))
    {
        *--end = '\0';
    }
    return s;
}

static int read_lines(const char *file, char ***lines)
{
    FILE *f = fopen(file, "r");
    char *line = NULL;
    size_t size = 0;
    int count = 0;
    *lines = NULL;
    if (f == NULL)
    {
        return 0;
    }
    while (getline(&line, &size, f) != -1)
    {
        *lines = realloc(*lines, (count + 1) * sizeof **lines);
        (*lines)[count++] = strdup(line);
    }
    free(line);
    fclose(f);
    return count;
}

static void free_lines(char **lines, int count)
{
    while (count > 0)
    {
        free(lines[--count]);
    }
    free(lines);
}

/* The index of the key's line in the section, else -1. *end is the index after the section's last
   non-blank line, or -1 when there is no such section. */
static int find(char **lines, int count, const char *section, const char *key, int *end)
{
    int found = -1, in = 0;
    *end = -1;
    for (int i = 0; i < count && found < 0; i++)
    {
        char *copy = strdup(lines[i]), *s = trim(copy), *close = strchr(s, ']'), *eq = strchr(s, '=');
        if (*s == '[' && close != NULL)
        {
            *close = '\0';
            in = strcasecmp(trim(s + 1), section) == 0;
            if (in && *end < 0)
            {
                *end = i + 1;
            }
        }
        else if (in && *s != '\0')
        {
            *end = i + 1;
            if (eq != NULL)
            {
                *eq = '\0';
                found = strcasecmp(trim(s), key) == 0 ? i : -1;
            }
        }
        free(copy);
    }
    return found;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *file)
{
    char **lines;
    int count = read_lines(file, &lines), end;
    int at = find(lines, count, section, key, &end);
    strncpy(buffer, at >= 0 ? trim(strchr(lines[at], '=') + 1) : def, size - 1);
    buffer[size - 1] = '\0';
    free_lines(lines, count);
    return (int)strlen(buffer);
}

long long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    char **lines;
    int count = read_lines(file, &lines), end;
    int at = find(lines, count, section, key, &end);
    FILE *f = fopen(file, "w");
    if (f == NULL)
    {
        free_lines(lines, count);
        return 0;
    }
    for (int i = 0; i <= count; i++)
    {
        if (i == at || (i == end && at < 0))
        {
            fprintf(f, "%s=%s\n", key, value);
        }
        if (i < count && i != at)
        {
            fputs(lines[i], f);
            if (lines[i][strlen(lines[i]) - 1] != '\n')
            {
                fputc('\n', f);
            }
        }
    }
    if (end < 0)
    {
        fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    }
    free_lines(lines, count);
    return fclose(f) == 0;
}
