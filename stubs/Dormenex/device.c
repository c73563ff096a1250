/* Stand-in for the tablet's native library Dormenex.dll: reads the device file.
 *
 * The file named by the environment variable DORMENEX_DEVICE describes what the device senses,
 * one item a line: a keyword first, then its fields separated by '|'; '#' starts a comment.
 * Each part documents its keywords at the top of its own source file. A missing file, or no
 * line for a part, means that no such device is present. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "dormenex.h"

static char empty[1];

static char *trim(char *text)
{
    char *end = text + strlen(text);
    while (isspace((unsigned char)*text))
        text++;
    while (end > text && isspace((unsigned char)end[-1]))
        *--end = 0;
    return text;
}

int dev_line(const char *keyword, int index, char *line, size_t size, char **fields, int max)
{
    const char *path = getenv("DORMENEX_DEVICE");
    FILE *file = path ? fopen(path, "r") : NULL;
    int count = -1;
    if (!file)
        return -1;
    while (count < 0 && fgets(line, (int)size, file)) {
        char *rest = strchr(line, '#');
        size_t length;
        if (rest)
            *rest = 0;
        rest = trim(line);
        length = strcspn(rest, " \t");
        if (length != strlen(keyword) || strncmp(rest, keyword, length) != 0 || index-- > 0)
            continue;
        rest += length;
        for (count = 0; count < max; rest++) {
            char *end = strchr(rest, '|');
            if (end)
                *end = 0;
            fields[count++] = trim(rest);
            if (!end)
                break;
            rest = end;
        }
    }
    fclose(file);
    for (index = count; index >= 0 && index < max; index++)
        fields[index] = empty;
    return count;
}

long dev_number(const char *field)
{
    return strtol(field, NULL, 0);
}

int dev_hex(const char *field, uint8_t *bytes, int max)
{
    int count = 0;
    for (; field[0] && field[1] && count < max; field += 2) {
        char pair[3] = { field[0], field[1], 0 };
        if (!isxdigit((unsigned char)pair[0]) || !isxdigit((unsigned char)pair[1]))
            return -1;
        bytes[count++] = (uint8_t)strtol(pair, NULL, 16);
    }
    return field[0] ? -1 : count;
}

void dev_wide(wchar16 *target, const char *text, size_t size)
{
    size_t i;
    for (i = 0; i + 1 < size && text && text[i]; i++)
        target[i] = (unsigned char)text[i];
    target[i] = 0;
}
