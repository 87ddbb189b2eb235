/* Stand-in, not the maker's code: a plain replacement for the COM runtime ("ole32.dll", which Mono
 * loads as libole32.so) and for the invoice-recognition component, so that the library runs on Linux.
 * It recognises no image: it reads a UTF-8 text file in its place, one field a line, name=value.
 * Build: cc -shared -fPIC -o stubs/libole32.so stubs/invocr.c */
#define _GNU_SOURCE
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define VERSION "1.0"
#define E_NOINTERFACE 0x80004002
#define E_NOTIMPL 0x80004001
#define REGDB_E_CLASSNOTREG 0x80040154

typedef uint16_t *BSTR; /* UTF-16 units after a 32-bit length in bytes, ended by a 0 unit */
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { char *name, *value; int line; } Field;
typedef struct { void **vtbl; int refs, started, n; Field *fields; char *file; } Obj;

static const GUID CLSID_InvOCR = {0x3C3508C1, 0x5BBC, 0x4C76, {0x9B, 0x47, 0x83, 0x32, 0x39, 0x79, 0x79, 0xD3}};
static const GUID IID_IUnknown = {0, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDispatch = {0x00020400, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_DInvOCR = {0x8B0DB54E, 0xEE9B, 0x4829, {0xB1, 0xEA, 0x44, 0xEA, 0xCA, 0xAE, 0xA8, 0xFA}};

/* Converts n bytes at s into a zeroed malloc'ed buffer; head 4 leaves room for a BSTR's length. */
static char *conv(const char *to, const char *from, char *s, size_t n, int head)
{
    size_t out = n * 2;
    char *buf = calloc(1, out + 6), *dst = buf + head;
    iconv_t cd = iconv_open(to, from);
    iconv(cd, &s, &n, &dst, &out);
    iconv_close(cd);
    if (head)
        *(uint32_t *)buf = dst - buf - head;
    return buf + head;
}

/* Mono frees a returned BSTR itself, and frees an argument after the call, so both are copies. */
static BSTR bstr(const char *s) { return (BSTR)conv("UTF-16LE", "UTF-8", (char *)s, strlen(s), 4); }
static char *utf8(BSTR b) { return conv("UTF-8", "UTF-16LE", (char *)b, b ? ((uint32_t *)b)[-1] : 0, 0); }

static void clear(Obj *o)
{
    for (int i = 0; i < o->n; i++) {
        free(o->fields[i].name);
        free(o->fields[i].value);
    }
    free(o->fields);
    free(o->file);
    o->fields = NULL;
    o->file = NULL;
    o->n = 0;
}

static Field *at(Obj *o, short i) { return i >= 0 && i < o->n ? &o->fields[i] : NULL; }

static const char *find(Obj *o, const char *name)
{
    for (int i = 0; i < o->n; i++)
        if (!strcmp(o->fields[i].name, name))
            return o->fields[i].value;
    return "";
}

static int QueryInterface(Obj *o, const GUID *iid, void **out)
{
    if (memcmp(iid, &IID_IUnknown, 16) && memcmp(iid, &IID_IDispatch, 16) && memcmp(iid, &IID_DInvOCR, 16)) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    o->refs++;
    *out = o;
    return 0;
}

static int AddRef(Obj *o) { return ++o->refs; }

static int ReleaseRef(Obj *o)
{
    if (--o->refs)
        return o->refs;
    clear(o);
    free(o);
    return 0;
}

static int NotImpl(void) { return E_NOTIMPL; }

static short FpCheckVersion(Obj *o, BSTR v)
{
    char *s = utf8(v);
    short same = !strcmp(s, VERSION);
    free(s);
    return same;
}

static void FpRecoInitialize(Obj *o) { o->started = 1; }

static short FpAcquireRecog(Obj *o, BSTR id, BSTR sFileName)
{
    if (!o->started)
        return -1;
    clear(o);
    o->file = utf8(sFileName);
    FILE *f = fopen(o->file, "r");
    if (!f)
        return -2;
    char *line = NULL, *eq;
    size_t cap = 0;
    for (int no = 1; getline(&line, &cap, f) > 0; no++) {
        if (!(eq = strchr(line, '=')))
            continue;
        line[strcspn(line, "\r\n")] = 0;
        *eq = 0;
        o->fields = realloc(o->fields, (o->n + 1) * sizeof *o->fields);
        o->fields[o->n++] = (Field){strdup(line), strdup(eq + 1), no};
    }
    free(line);
    fclose(f);
    return 0;
}

static void FpRecoTerminate(Obj *o)
{
    o->started = 0;
    clear(o);
}

static BSTR GetFpRecoFieldName(Obj *o, short i) { return bstr(at(o, i) ? at(o, i)->name : ""); }
static BSTR GetFpRecoFieldValue(Obj *o, short i) { return bstr(at(o, i) ? at(o, i)->value : ""); }

static BSTR GetFpRecoFieldPos(Obj *o, short i)
{
    char s[12] = "";
    if (at(o, i))
        sprintf(s, "%d", at(o, i)->line);
    return bstr(s);
}

static BSTR GetFpRecoSerialNumber(Obj *o) { return bstr(find(o, "SerialNumber")); }
static int GetFpRecoIsBarCode(Obj *o) { return atoi(find(o, "IsBarCode")); }
static int GetFpVatType(Obj *o) { return atoi(find(o, "VatType")); }
static BSTR GetFpImageFileName(Obj *o) { return bstr(o->file ? o->file : ""); }
static void Release(Obj *o) { clear(o); }

static void AboutBox(Obj *o)
{
    puts("INVOCRLib stand-in component (stubs/invocr.c), version " VERSION);
    fflush(stdout);
}

/* IUnknown, IDispatch (E_NOTIMPL: Mono calls through the vtable), then _DInvOCR in declared order. */
static void *vtbl[] = {QueryInterface, AddRef, ReleaseRef, NotImpl, NotImpl, NotImpl, NotImpl,
    FpCheckVersion, FpRecoInitialize, FpAcquireRecog, FpRecoTerminate, GetFpRecoFieldName,
    GetFpRecoFieldValue, GetFpRecoFieldPos, GetFpRecoSerialNumber, GetFpRecoIsBarCode, GetFpVatType,
    GetFpImageFileName, Release, AboutBox};

int CoCreateInstance(const GUID *clsid, void *outer, uint32_t ctx, const GUID *iid, void **out)
{
    *out = NULL;
    if (memcmp(clsid, &CLSID_InvOCR, 16))
        return REGDB_E_CLASSNOTREG;
    Obj *o = calloc(1, sizeof *o);
    o->vtbl = vtbl;
    int hr = QueryInterface(o, iid, out);
    if (hr)
        free(o);
    return hr;
}
