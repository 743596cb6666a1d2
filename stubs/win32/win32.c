/* Stand-in for the Windows functions that officeconvert12 calls (KERNEL32, the print spooler in
 * winspool, the C runtime's _cexit and the C++ runtime's exception_ptr), built as libwin32.so
 * for Mono on Linux and mapped to by src/officeconvert12.dll.config. Wide strings are UTF-16.
 * The spooler keeps printers, opened by any non-empty name, and one list of forms in memory,
 * seeded with Letter and A4. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t wchar16;

/* Pointer encoding: a per-process secret mixed in and rotated. */
static uintptr_t cookie;

static uintptr_t get_cookie(void)
{
    if (cookie == 0)
        cookie = ((uintptr_t) getpid() * 0x9E3779B97F4A7C15u) ^ (uintptr_t) time(NULL) ^ (uintptr_t) &cookie;
    return cookie;
}

void *EncodePointer(void *ptr)
{
    uintptr_t value = (uintptr_t) ptr ^ get_cookie();
    unsigned shift = (unsigned) (get_cookie() & 63);
    return (void *) (shift ? (value >> shift) | (value << (64 - shift)) : value);
}

void *DecodePointer(void *ptr)
{
    uintptr_t value = (uintptr_t) ptr;
    unsigned shift = (unsigned) (get_cookie() & 63);
    value = shift ? (value << shift) | (value >> (64 - shift)) : value;
    return (void *) (value ^ get_cookie());
}

static size_t wlen(const wchar16 *text)
{
    size_t length = 0;
    while (text[length])
        ++length;
    return length;
}

static wchar16 *wdup(const wchar16 *text)
{
    size_t bytes = (wlen(text) + 1) * sizeof(wchar16);
    return memcpy(malloc(bytes), text, bytes);
}

static int wequal(const wchar16 *left, const wchar16 *right)
{
    while (*left && *left == *right)
        ++left, ++right;
    return *left == *right;
}

/* GetEnvironmentVariableW: the length without the terminator when it fits, else the size
 * needed with it; 0 when the variable is not set. Characters of the Basic Multilingual Plane. */
uint32_t GetEnvironmentVariableW(const wchar16 *name, wchar16 *buffer, uint32_t size)
{
    char narrow[1024], *out = narrow;
    for (; *name && out < narrow + sizeof(narrow) - 4; ++name) {
        wchar16 c = *name;
        if (c < 0x80) *out++ = (char) c;
        else if (c < 0x800) { *out++ = (char) (0xC0 | c >> 6); *out++ = (char) (0x80 | (c & 0x3F)); }
        else { *out++ = (char) (0xE0 | c >> 12); *out++ = (char) (0x80 | (c >> 6 & 0x3F)); *out++ = (char) (0x80 | (c & 0x3F)); }
    }
    *out = 0;
    const unsigned char *value = (const unsigned char *) getenv(narrow);
    if (value == NULL)
        return 0;
    uint32_t length = 0;
    for (const unsigned char *p = value; *p; ++p)
        length += (*p & 0xC0) != 0x80;
    if (buffer == NULL || size <= length)
        return length + 1;
    for (const unsigned char *p = value; *p;) {
        uint32_t c = *p++;
        if (c >= 0xE0) { c = (c & 0x0F) << 12; c |= (uint32_t) (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
        else if (c >= 0xC0) { c = (c & 0x1F) << 6; c |= *p++ & 0x3F; }
        *buffer++ = (wchar16) c;
    }
    *buffer = 0;
    return length;
}

/* The print spooler. FORM_INFO_1W as 64-bit Windows lays it out. */
typedef struct {
    uint32_t Flags;
    wchar16 *pName;
    int32_t cx, cy;
    int32_t left, top, right, bottom;
} FORM_INFO_1W;

typedef struct form {
    FORM_INFO_1W info;
    struct form *next;
} form;

static form *forms;

static void add_form(const wchar16 *name, int32_t cx, int32_t cy, uint32_t flags)
{
    form *entry = calloc(1, sizeof(form));
    entry->info.Flags = flags;
    entry->info.pName = wdup(name);
    entry->info.cx = entry->info.right = cx;
    entry->info.cy = entry->info.bottom = cy;
    form **tail = &forms;
    while (*tail)
        tail = &(*tail)->next;
    *tail = entry;
}

static void seed_forms(void)
{
    static const wchar16 letter[] = {'L', 'e', 't', 't', 'e', 'r', 0};
    static const wchar16 a4[] = {'A', '4', 0};
    if (forms == NULL) {
        add_form(letter, 215900, 279400, 1);
        add_form(a4, 210000, 297000, 1);
    }
}

typedef struct {
    wchar16 *name;
} printer;

int OpenPrinterW(const wchar16 *name, void **handle, void *defaults)
{
    if (name == NULL || *name == 0) {
        *handle = NULL;
        return 0;
    }
    seed_forms();
    printer *opened = malloc(sizeof(printer));
    opened->name = wdup(name);
    *handle = opened;
    return 1;
}

int ClosePrinter(void *handle)
{
    printer *opened = handle;
    if (opened == NULL)
        return 0;
    free(opened->name);
    free(opened);
    return 1;
}

int EnumFormsW(void *handle, uint32_t level, unsigned char *buffer, uint32_t size, uint32_t *needed, uint32_t *returned)
{
    if (handle == NULL || level != 1)
        return 0;
    uint32_t count = 0, bytes = 0;
    for (form *entry = forms; entry; entry = entry->next, ++count)
        bytes += sizeof(FORM_INFO_1W) + (uint32_t) ((wlen(entry->info.pName) + 1) * sizeof(wchar16));
    *needed = bytes;
    *returned = 0;
    if (buffer == NULL || size < bytes)
        return 0;
    FORM_INFO_1W *info = (FORM_INFO_1W *) buffer;
    unsigned char *strings = buffer + count * sizeof(FORM_INFO_1W);
    for (form *entry = forms; entry; entry = entry->next, ++info) {
        size_t length = (wlen(entry->info.pName) + 1) * sizeof(wchar16);
        *info = entry->info;
        info->pName = memcpy(strings, entry->info.pName, length);
        strings += length;
    }
    *returned = count;
    return 1;
}

int AddFormW(void *handle, uint32_t level, unsigned char *data)
{
    FORM_INFO_1W *info = (FORM_INFO_1W *) data;
    if (handle == NULL || level != 1 || info->pName == NULL)
        return 0;
    for (form *entry = forms; entry; entry = entry->next)
        if (wequal(entry->info.pName, info->pName))
            return 0;
    add_form(info->pName, info->cx, info->cy, info->Flags);
    return 1;
}

int DeleteFormW(void *handle, const wchar16 *name)
{
    if (handle == NULL)
        return 0;
    for (form **link = &forms; *link; link = &(*link)->next) {
        if (wequal((*link)->info.pName, name)) {
            form *entry = *link;
            *link = entry->next;
            free(entry->info.pName);
            free(entry);
            return 1;
        }
    }
    return 0;
}

/* _cexit: the C runtime's tidy-up without ending the process; here, flushing its streams. */
void _cexit(void)
{
    fflush(NULL);
}

/* exception_ptr: the exception object and the count of its owners, freed with the last one. */
typedef struct {
    void *exception;
    long *owners;
} exception_ptr;

void __ExceptionPtrDestroy(exception_ptr *self)
{
    if (self->owners != NULL && --*self->owners == 0) {
        free(self->exception);
        free(self->owners);
    }
    self->exception = NULL;
    self->owners = NULL;
}

void __ExceptionPtrCopy(exception_ptr *self, const exception_ptr *other)
{
    if (other->owners != NULL)
        ++*other->owners;
    exception_ptr copy = *other;
    __ExceptionPtrDestroy(self);
    *self = copy;
}
