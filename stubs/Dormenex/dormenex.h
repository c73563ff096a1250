/* Stand-in for the tablet's native library Dormenex.dll: the definitions its parts share.
 * What the device senses comes from the text file named by DORMENEX_DEVICE (see device.c). */
#ifndef DORMENEX_H
#define DORMENEX_H

#include <stddef.h>
#include <stdint.h>

/* The shared error codes, as UhfRfidException lists them. */
#define TBERR_OK 0
#define TBERR_INVALID_ARGUMENT 1
#define TBERR_INVALID_STATE 2
#define TBERR_OP_UNSUPPORTED 4
#define TBERR_BUFFER_OVERFLOW 6

/* A UTF-16 character, as the library marshals Unicode strings. */
typedef uint16_t wchar16;

/* Finds the index-th line (counting from 0) of the device file that starts with keyword and
 * splits the rest of it at '|' into at most max trimmed fields, which point into line; fields
 * the line does not give are empty. Returns the number of fields the line gives, or -1 when
 * there is no such line or no device file. */
int dev_line(const char *keyword, int index, char *line, size_t size, char **fields, int max);

/* Reads a whole number, decimal or 0x hexadecimal; an empty field reads as 0. */
long dev_number(const char *field);

/* Decodes hexadecimal digits into at most max bytes; returns the count, or -1 for a bad digit. */
int dev_hex(const char *field, uint8_t *bytes, int max);

/* Copies text into a UTF-16 buffer of size characters, always terminated. */
void dev_wide(wchar16 *target, const char *text, size_t size);

#endif
