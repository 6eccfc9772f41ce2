/*
 * Stand-in for the Windows kernel32 functions that the program's Utility.cs declares, for running
 * it on Mono outside Windows: GetPrivateProfileString and WritePrivateProfileString on real ini
 * files (backslash is a path separator, as on Windows; section and key names ignore case), and
 * SetThreadExecutionState, which has no power manager to tell and only keeps and returns the
 * state. Signatures as declared there; Mono passes C# strings as UTF-8 char*.
 * The program's project builds it into libkernel32.so; its .config maps kernel32.dll to it.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ES_CONTINUOUS 0x80000000u

static __thread uint32_t s_state = ES_CONTINUOUS;

uint32_t SetThreadExecutionState(uint32_t flags)
{
    uint32_t prev = s_state;
    /* without ES_CONTINUOUS the flags only reset the idle timers once */
    if (flags & ES_CONTINUOUS)
        s_state = flags;
    return prev;
}

/* Where a key stands in an ini text: offsets of its line, of the end of its section (-1: no
 * such section) and its value (NULL: no such key). */
struct hit {
    long key_start, key_end, sec_end;
    const char *val;
    size_t val_len;
};

static void scan(const char *t, const char *sec, const char *key, struct hit *h)
{
    size_t ls = strlen(sec), lk = strlen(key);
    int in = 0;
    const char *p = t;

    h->key_start = h->sec_end = -1;
    h->val = NULL;
    while (*p) {
        const char *e = strchr(p, '\n'), *a = p, *b, *q;
        if (!e)
            e = p + strlen(p);
        b = e;
        while (a < b && isspace((unsigned char)*a))
            a++;
        while (b > a && isspace((unsigned char)b[-1]))
            b--;
        if (a < b && *a == '[') {
            q = memchr(a, ']', b - a);
            in = q && (size_t)(q - a - 1) == ls && !strncasecmp(a + 1, sec, ls);
        } else if (in && (q = memchr(a, '=', b - a))) {
            const char *k = q;
            while (k > a && isspace((unsigned char)k[-1]))
                k--;
            if ((size_t)(k - a) == lk && !strncasecmp(a, key, lk)) {
                for (q++; q < b && isspace((unsigned char)*q); q++)
                    ;
                h->key_start = p - t;
                h->key_end = (*e ? e + 1 : e) - t;
                h->val = q;
                h->val_len = b - q;
                return;
            }
        }
        p = *e ? e + 1 : e;
        if (in)
            h->sec_end = p - t;
    }
}

/* Reads the whole file ("" if it cannot be read); file gets the path with '/' for '\\'. */
static char *load(const char *path, char *file, size_t cap)
{
    char *t, *c;
    long n = 0;
    FILE *f;

    snprintf(file, cap, "%s", path);
    for (c = file; *c; c++)
        if (*c == '\\')
            *c = '/';
    f = fopen(file, "rb");
    if (f && fseek(f, 0, SEEK_END) == 0 && (n = ftell(f)) > 0)
        rewind(f);
    else
        n = 0;
    t = calloc(n + 1, 1);
    if (f) {
        n = (long)fread(t, 1, n, f);
        t[n] = 0;
        fclose(f);
    }
    return t;
}

int32_t GetPrivateProfileString(const char *sec, const char *key, const char *def, char *buf, int32_t size,
                                const char *path)
{
    char file[4096];
    char *t = load(path, file, sizeof file);
    struct hit h;
    const char *v;
    size_t n;

    scan(t, sec, key, &h);
    v = h.val ? h.val : def ? def : "";
    n = h.val ? h.val_len : strlen(v);
    if (size <= 0) {
        free(t);
        return 0;
    }
    if (n > (size_t)size - 1)
        n = size - 1;
    memcpy(buf, v, n);
    buf[n] = 0;
    free(t);
    return (int32_t)n;
}

int32_t WritePrivateProfileString(const char *sec, const char *key, const char *val, const char *path)
{
    char file[4096];
    char *t = load(path, file, sizeof file);
    struct hit h;
    long cut, rest;
    int ok;
    FILE *f;

    scan(t, sec, key, &h);
    /* the key's line is replaced; a new key ends its section; a new section ends the file */
    cut = h.key_start >= 0 ? h.key_start : h.sec_end >= 0 ? h.sec_end : (long)strlen(t);
    rest = h.key_start >= 0 ? h.key_end : cut;
    f = fopen(file, "wb");
    if (!f) {
        free(t);
        return 0;
    }
    fwrite(t, 1, cut, f);
    if (cut > 0 && t[cut - 1] != '\n')
        fputs("\r\n", f);
    if (h.sec_end < 0)
        fprintf(f, "[%s]\r\n", sec);
    fprintf(f, "%s=%s\r\n", key, val);
    fputs(t + rest, f);
    ok = fclose(f) == 0;
    free(t);
    return ok;
}
