/*
 * Stand-in for the native backup engine OlbEng.dll (built as libOlbEng.so, which Mono loads for
 * DllImport("OlbEng.dll") when it sits beside the program). It is a plain local engine, not the
 * product's: settings in an ini file and include rules in rules.icl, both in the folder given to
 * SetAppDataPath; a backup copies new and changed files into a store folder (SetBackupUrl), one
 * folder a backup set, with an index of what it holds; a restore copies files back out of it.
 *
 * Every function has the signature, calling convention (cdecl) and marshalling that
 * src/OlbEngine.cs declares: strings are UTF-16 (IndexGetNextFile's short name is ANSI), bool is
 * a 4-byte BOOL, and the paths it reports use backslashes, directories with a trailing one.
 */
#include <dirent.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t wchar16;
typedef uint32_t (*CancelCheckFn)(void);
typedef uint32_t (*ScanFn)(int32_t reason, const wchar16 *directory, const wchar16 *file,
                           uint64_t byteCount, int64_t deltaByteCount);
typedef uint32_t (*TransferFn)(int32_t phase, uint64_t bytesToTransfer, uint64_t bytesCompleted);
typedef uint32_t (*FailedFileFn)(const wchar16 *pathname, uint32_t errcode);

#define NON_MS_BIT              0x20000000u
#define ERR_BAD_PARAM           (NON_MS_BIT | 0x0069)   /* BadParam */
#define ERR_ENTRY_NOT_FOUND     (NON_MS_BIT | 0x04b0)   /* Ini_EntryNotFound */
#define ERR_BUFFER_TOO_SMALL    (NON_MS_BIT | 0x089a)   /* what OlbEngine.cs retries on */
#define ERR_FILE_EXISTS         (NON_MS_BIT | 0x089d)   /* ENG_FileExists */
#define ERR_FILE_NOT_FOUND      (NON_MS_BIT | 0x08ad)   /* ENG_FileNotFoundError */
#define ERR_CANCELLED           (NON_MS_BIT | 0x08b5)   /* ENG_EngineCancelled */
#define ERR_SET_NOT_FOUND       (NON_MS_BIT | 0x08f8)   /* ENG_HistoricalArchiveSetNotFound */
#define ERR_NOT_INITIALISED     (NON_MS_BIT | 0x0960)   /* BCV_ContainerNotInit */
#define ERR_LOGIN               (NON_MS_BIT | 0x0a2b)   /* Archive_Login */
#define ERR_NO_MORE_DATA        (NON_MS_BIT | 0x2143)   /* VDRest_NoMoreData */
#define WIN_ERROR_FILE_NOT_FOUND 2
#define WIN_ERROR_ACCESS_DENIED  5

/* OlbEngineEnums.Progress.PROGRESS_COMPRESS_OR_DECOMPRESS_FILE */
#define PROGRESS_COMPRESS_OR_DECOMPRESS_FILE 3
#define SCAN_REASON_FILE 0
#define FILETIME_UNIX_EPOCH 116444736000000000ULL

static CancelCheckFn cancelCheck;
static ScanFn scanCallback;
static TransferFn transferCallback;
static FailedFileFn failedFileCallback;

static char appDataPath[4096];
static char storePath[4096];
static char setName[256] = "Default";
static uint32_t bandwidthThrottle = 100;

/* ---------- strings ---------- */

static size_t w16len(const wchar16 *s)
{
    size_t n = 0;
    while (s && s[n])
        n++;
    return n;
}

/* UTF-16 to a malloc'ed UTF-8 string; backslashes become slashes when asked. */
static char *to_utf8(const wchar16 *s, int slashes)
{
    size_t n = w16len(s), o = 0;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        }
        if (slashes && c == '\\')
            c = '/';
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
    return out;
}

/* UTF-8 to a malloc'ed UTF-16 string; slashes become backslashes when asked. */
static wchar16 *to_utf16(const char *s, int backslashes)
{
    size_t n = strlen(s), o = 0;
    wchar16 *out = malloc((n + 1) * sizeof(wchar16));
    const unsigned char *p = (const unsigned char *)s;
    while (*p) {
        uint32_t c = *p++;
        if (c >= 0xF0) {
            c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
            p += 3;
        } else if (c >= 0xE0) {
            c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F);
            p += 2;
        } else if (c >= 0xC0) {
            c = ((c & 0x1F) << 6) | (p[0] & 0x3F);
            p += 1;
        }
        if (backslashes && c == '/')
            c = '\\';
        if (c >= 0x10000) {
            c -= 0x10000;
            out[o++] = (wchar16)(0xD800 + (c >> 10));
            out[o++] = (wchar16)(0xDC00 + (c & 0x3FF));
        } else {
            out[o++] = (wchar16)c;
        }
    }
    out[o] = 0;
    return out;
}

/* Copies a UTF-8 text into a caller's UTF-16 buffer of *size characters, following the buffer
 * protocol of OlbEngine.cs: too small a buffer gets the size it needs and ERR_BUFFER_TOO_SMALL. */
static uint32_t fill_buffer(const char *text, wchar16 *buffer, int32_t *size, int backslashes)
{
    wchar16 *w = to_utf16(text, backslashes);
    int32_t needed = (int32_t)w16len(w) + 1;
    uint32_t rc = 0;
    if (buffer == NULL || *size < needed) {
        if (buffer && *size > 0)
            buffer[0] = 0;
        *size = needed;
        rc = ERR_BUFFER_TOO_SMALL;
    } else {
        memcpy(buffer, w, needed * sizeof(wchar16));
    }
    free(w);
    return rc;
}

static void copy_path(char *dst, size_t cap, const wchar16 *src)
{
    char *s = to_utf8(src, 1);
    snprintf(dst, cap, "%s", s);
    free(s);
    size_t n = strlen(dst);
    while (n > 1 && dst[n - 1] == '/')
        dst[--n] = 0;
}

/* ---------- settings (ini file) ---------- */

typedef struct {
    char *section, *key, *value;
} Setting;

static Setting *settings;
static size_t settingCount;

static void settings_file(char *out, size_t cap)
{
    snprintf(out, cap, "%s/settings.ini", appDataPath);
}

static void settings_save(void)
{
    char path[4200];
    if (!appDataPath[0])
        return;
    settings_file(path, sizeof path);
    FILE *f = fopen(path, "w");
    if (!f)
        return;
    for (size_t i = 0; i < settingCount; i++) {
        int first = 1;
        for (size_t j = 0; j < i; j++)
            if (strcmp(settings[j].section, settings[i].section) == 0)
                first = 0;
        if (!first)
            continue;
        fprintf(f, "[%s]\n", settings[i].section);
        for (size_t j = i; j < settingCount; j++)
            if (strcmp(settings[j].section, settings[i].section) == 0)
                fprintf(f, "%s=%s\n", settings[j].key, settings[j].value);
    }
    fclose(f);
}

static Setting *settings_find(const char *section, const char *key)
{
    for (size_t i = 0; i < settingCount; i++)
        if (strcmp(settings[i].section, section) == 0 && strcmp(settings[i].key, key) == 0)
            return &settings[i];
    return NULL;
}

static void settings_put(const char *section, const char *key, const char *value)
{
    Setting *s = settings_find(section, key);
    if (!s) {
        settings = realloc(settings, (settingCount + 1) * sizeof(Setting));
        s = &settings[settingCount++];
        s->section = strdup(section);
        s->key = strdup(key);
    } else {
        free(s->value);
    }
    s->value = strdup(value);
}

static void settings_load(void)
{
    char path[4200], line[65536], section[256] = "";
    for (size_t i = 0; i < settingCount; i++) {
        free(settings[i].section);
        free(settings[i].key);
        free(settings[i].value);
    }
    settingCount = 0;
    settings_file(path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f)
        return;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *eq = strchr(line, '=');
        if (line[0] == '[' && strchr(line, ']')) {
            *strchr(line, ']') = 0;
            snprintf(section, sizeof section, "%s", line + 1);
        } else if (eq) {
            *eq = 0;
            settings_put(section, line, eq + 1);
        }
    }
    fclose(f);
}

static const char *setting(const char *section, const char *key)
{
    Setting *s = settings_find(section, key);
    return s ? s->value : "";
}

/* ---------- rules (rules.icl) ---------- */

typedef struct {
    int type;
    char *path;
} Rule;

static Rule *rules;
static size_t ruleCount, ruleCursor;

static void rules_load(void)
{
    char path[4200], line[8192];
    for (size_t i = 0; i < ruleCount; i++)
        free(rules[i].path);
    ruleCount = ruleCursor = 0;
    snprintf(path, sizeof path, "%s/rules.icl", appDataPath);
    FILE *f = fopen(path, "r");
    if (!f)
        return;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *tab = strchr(line, '\t');
        if (!tab)
            continue;
        *tab = 0;
        rules = realloc(rules, (ruleCount + 1) * sizeof(Rule));
        rules[ruleCount].type = atoi(line);
        rules[ruleCount++].path = strdup(tab + 1);
    }
    fclose(f);
}

static void rules_save(void)
{
    char path[4200];
    snprintf(path, sizeof path, "%s/rules.icl", appDataPath);
    FILE *f = fopen(path, "w");
    if (!f)
        return;
    for (size_t i = 0; i < ruleCount; i++)
        fprintf(f, "%d\t%s\n", rules[i].type, rules[i].path);
    fclose(f);
}

/* ---------- the store's index ---------- */

typedef struct {
    uint64_t id, size;
    int64_t mtime, ctime, atime, backupTime;
    char *root, *rel; /* the rule's folder and the path under it */
} Entry;

static Entry *entries;
static size_t entryCount, indexCursor;

static void set_folder(char *out, size_t cap, const char *set)
{
    snprintf(out, cap, "%s/%s", storePath, set);
}

static void index_free(void)
{
    for (size_t i = 0; i < entryCount; i++) {
        free(entries[i].root);
        free(entries[i].rel);
    }
    free(entries);
    entries = NULL;
    entryCount = 0;
}

static Entry *index_add(void)
{
    entries = realloc(entries, (entryCount + 1) * sizeof(Entry));
    memset(&entries[entryCount], 0, sizeof(Entry));
    return &entries[entryCount++];
}

static int index_load(const char *set)
{
    char path[8400], line[16384];
    index_free();
    set_folder(path, sizeof path - 16, set);
    strcat(path, "/index.txt");
    FILE *f = fopen(path, "r");
    if (!f)
        return 0;
    while (fgets(line, sizeof line, f)) {
        char root[8192], rel[8192];
        Entry e;
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%lu\t%lu\t%ld\t%ld\t%ld\t%ld\t%8191[^\t]\t%8191[^\n]", &e.id, &e.size,
                   &e.mtime, &e.ctime, &e.atime, &e.backupTime, root, rel) != 8)
            continue;
        e.root = strdup(root);
        e.rel = strdup(rel);
        *index_add() = e;
    }
    fclose(f);
    return 1;
}

static void index_save(const char *set)
{
    char path[8400];
    set_folder(path, sizeof path - 16, set);
    strcat(path, "/index.txt");
    FILE *f = fopen(path, "w");
    if (!f)
        return;
    for (size_t i = 0; i < entryCount; i++) {
        Entry *e = &entries[i];
        fprintf(f, "%lu\t%lu\t%ld\t%ld\t%ld\t%ld\t%s\t%s\n", e->id, e->size, e->mtime, e->ctime,
                e->atime, e->backupTime, e->root, e->rel);
    }
    fclose(f);
}

static Entry *index_find(const char *root, const char *rel)
{
    for (size_t i = 0; i < entryCount; i++)
        if (strcmp(entries[i].root, root) == 0 && strcmp(entries[i].rel, rel) == 0)
            return &entries[i];
    return NULL;
}

/* ---------- files ---------- */

static void make_dirs(const char *path)
{
    char tmp[8400];
    snprintf(tmp, sizeof tmp, "%s", path);
    for (char *p = tmp + 1; *p; p++) {
        if (*p == '/') {
            *p = 0;
            mkdir(tmp, 0755);
            *p = '/';
        }
    }
    mkdir(tmp, 0755);
}

static void make_parent_dirs(const char *file)
{
    char tmp[8400];
    snprintf(tmp, sizeof tmp, "%s", file);
    char *slash = strrchr(tmp, '/');
    if (slash && slash != tmp) {
        *slash = 0;
        make_dirs(tmp);
    }
}

static uint32_t errno_code(int err)
{
    return (err == EACCES || err == EPERM) ? WIN_ERROR_ACCESS_DENIED : WIN_ERROR_FILE_NOT_FOUND;
}

/* Copies a file, reporting progress through the transfer callback; 0 or a Windows error. */
static uint32_t copy_file(const char *from, const char *to, uint64_t total, uint64_t *done)
{
    char buf[65536];
    size_t n;
    FILE *in = fopen(from, "rb");
    if (!in)
        return errno_code(errno);
    make_parent_dirs(to);
    FILE *out = fopen(to, "wb");
    if (!out) {
        uint32_t rc = errno_code(errno);
        fclose(in);
        return rc;
    }
    while ((n = fread(buf, 1, sizeof buf, in)) > 0) {
        fwrite(buf, 1, n, out);
        *done += n;
        if (transferCallback)
            transferCallback(PROGRESS_COMPRESS_OR_DECOMPRESS_FILE, total, *done);
    }
    fclose(in);
    fclose(out);
    return 0;
}

/* Polls the cancel callback once: nonzero when the run is to stop, with *rc set to how it ends
 * (1: with success, any other code: aborted). */
static int cancelled(uint32_t *rc)
{
    uint32_t code = cancelCheck ? cancelCheck() : 0;
    if (code)
        *rc = (code == 1) ? 0 : ERR_CANCELLED;
    return code != 0;
}

/* The included files: each rule gives a file, a folder's tree, or a folder's tree limited to one
 * extension ("folder\*.ext"). */
typedef struct {
    char *root, *rel, *path; /* path: root and rel joined */
    struct stat st;
    int error; /* 0, or the Windows error of a file that cannot be read */
} Found;

static Found *found;
static size_t foundCount;

static void found_free(void)
{
    for (size_t i = 0; i < foundCount; i++) {
        free(found[i].root);
        free(found[i].rel);
        free(found[i].path);
    }
    free(found);
    found = NULL;
    foundCount = 0;
}

static int ends_with_ext(const char *name, const char *ext)
{
    size_t n = strlen(name), e = strlen(ext);
    return n > e + 1 && name[n - e - 1] == '.' && strcasecmp(name + n - e, ext) == 0;
}

static char *full_path(const char *root, const char *rel)
{
    char *p = malloc(strlen(root) + strlen(rel) + 2);
    sprintf(p, "%s/%s", strcmp(root, "/") ? root : "", rel);
    return p;
}

/* Adds a file unless an earlier rule has reached the same full path. */
static void found_add(const char *root, const char *rel)
{
    char *path = full_path(root, rel);
    for (size_t i = 0; i < foundCount; i++)
        if (strcmp(found[i].path, path) == 0) {
            free(path);
            return;
        }
    found = realloc(found, (foundCount + 1) * sizeof(Found));
    Found *f = &found[foundCount++];
    f->root = strdup(root);
    f->rel = strdup(rel);
    f->path = path;
    f->error = 0;
    if (stat(path, &f->st) != 0 || access(path, R_OK) != 0)
        f->error = errno_code(errno);
}

static void walk(const char *root, const char *rel, const char *ext)
{
    char dirPath[8400];
    if (rel[0])
        snprintf(dirPath, sizeof dirPath, "%s/%s", root, rel);
    else
        snprintf(dirPath, sizeof dirPath, "%s", root);
    DIR *d = opendir(dirPath);
    if (!d)
        return;
    struct dirent *de;
    while ((de = readdir(d)) != NULL) {
        char full[8400], childRel[8400];
        struct stat st;
        if (strcmp(de->d_name, ".") == 0 || strcmp(de->d_name, "..") == 0)
            continue;
        snprintf(full, sizeof full, "%s/%s", dirPath, de->d_name);
        if (rel[0])
            snprintf(childRel, sizeof childRel, "%s/%s", rel, de->d_name);
        else
            snprintf(childRel, sizeof childRel, "%s", de->d_name);
        if (lstat(full, &st) != 0)
            continue;
        if (S_ISDIR(st.st_mode))
            walk(root, childRel, ext);
        else if (!ext || ends_with_ext(de->d_name, ext))
            found_add(root, childRel);
    }
    closedir(d);
}

static int compare_found(const void *a, const void *b)
{
    const Found *x = a, *y = b;
    int c = strcmp(x->root, y->root);
    return c ? c : strcmp(x->rel, y->rel);
}

static void find_included_files(void)
{
    found_free();
    for (size_t i = 0; i < ruleCount; i++) {
        char path[8192];
        struct stat st;
        if (rules[i].type != 0)
            continue;
        snprintf(path, sizeof path, "%s", rules[i].path);
        char *star = strstr(path, "/*.");
        if (star && strchr(star + 3, '/') == NULL) {
            *star = 0;
            walk(path, "", star + 3);
        } else if (stat(path, &st) == 0 && S_ISDIR(st.st_mode)) {
            walk(path, "", NULL);
        } else {
            char *slash = strrchr(path, '/');
            if (!slash)
                continue;
            *slash = 0;
            found_add(path[0] ? path : "/", slash + 1);
        }
    }
    qsort(found, foundCount, sizeof(Found), compare_found);
}

/* Reports a file through the scan callback: its folder with backslashes and a trailing one. */
static uint32_t report_scan(const Found *f, uint64_t delta)
{
    char dir[16800];
    if (!scanCallback)
        return 0;
    char *slash = strrchr(f->path, '/');
    snprintf(dir, sizeof dir, "%.*s/", (int)(slash - f->path), f->path);
    wchar16 *wdir = to_utf16(dir, 1), *wfile = to_utf16(slash + 1, 0);
    uint32_t rc = scanCallback(SCAN_REASON_FILE, wdir, wfile, (uint64_t)f->st.st_size, (int64_t)delta);
    free(wdir);
    free(wfile);
    return rc;
}

static void report_failed(const char *path, uint32_t code)
{
    if (failedFileCallback) {
        wchar16 *w = to_utf16(path, 1);
        failedFileCallback(w, code);
        free(w);
    }
}

static int is_new_or_changed(const Found *f, Entry **entry)
{
    *entry = index_find(f->root, f->rel);
    return *entry == NULL || (*entry)->size != (uint64_t)f->st.st_size ||
           (*entry)->mtime != (int64_t)f->st.st_mtime;
}

static uint64_t to_filetime(int64_t t)
{
    return (uint64_t)t * 10000000ULL + FILETIME_UNIX_EPOCH;
}

/* ---------- callbacks and paths ---------- */

uint32_t SetCancelCheckCallback(CancelCheckFn cb) { cancelCheck = cb; return 0; }
uint32_t SetScanCallback(ScanFn cb) { scanCallback = cb; return 0; }
uint32_t SetTransferCallback(TransferFn cb) { transferCallback = cb; return 0; }
uint32_t SetFailedFileCallback(FailedFileFn cb) { failedFileCallback = cb; return 0; }

uint32_t SetAppDataPath(const wchar16 *path)
{
    if (!path)
        return ERR_BAD_PARAM;
    copy_path(appDataPath, sizeof appDataPath, path);
    make_dirs(appDataPath);
    settings_load();
    rules_load();
    return 0;
}

uint32_t SetBackupUrl(const wchar16 *url)
{
    if (!url)
        return ERR_BAD_PARAM;
    copy_path(storePath, sizeof storePath, url);
    if (strncmp(storePath, "file://", 7) == 0)
        memmove(storePath, storePath + 7, strlen(storePath + 7) + 1);
    make_dirs(storePath);
    return 0;
}

uint32_t SetBackupSetName(const wchar16 *name)
{
    if (!name)
        return ERR_BAD_PARAM;
    char *s = to_utf8(name, 0);
    snprintf(setName, sizeof setName, "%s", s);
    free(s);
    return 0;
}

/* The engine keeps these for its own server, which this stand-in has none of. */
uint32_t SetRegistryPath(const wchar16 *path) { return path ? 0 : ERR_BAD_PARAM; }
uint32_t SetWebServicesHost(const wchar16 *host) { return host ? 0 : ERR_BAD_PARAM; }
uint32_t SetWebServicesUrl(const wchar16 *url) { return url ? 0 : ERR_BAD_PARAM; }
void SetBandwidthThrottle(uint32_t percent) { bandwidthThrottle = percent; }

/* ---------- settings ---------- */

uint32_t GetSettings(const wchar16 *section, const wchar16 *key, wchar16 *buffer, int32_t *size)
{
    char *s = to_utf8(section, 0), *k = to_utf8(key, 0);
    Setting *found = settings_find(s, k);
    uint32_t rc = fill_buffer(found ? found->value : "", buffer, size, 0);
    free(s);
    free(k);
    return (rc == 0 && !found) ? ERR_ENTRY_NOT_FOUND : rc;
}

void SetSettings(const wchar16 *section, const wchar16 *key, const wchar16 *value)
{
    char *s = to_utf8(section, 0), *k = to_utf8(key, 0), *v = to_utf8(value, 0);
    settings_put(s, k, v);
    settings_save();
    free(s);
    free(k);
    free(v);
}

uint32_t AccountLogin(const wchar16 *username, const wchar16 *password)
{
    char *u = to_utf8(username, 0), *p = to_utf8(password, 0);
    const char *user = setting("Account", "Username");
    uint32_t rc = (user[0] && strcmp(u, user) == 0 && strcmp(p, setting("Account", "Password")) == 0)
                      ? 0 : ERR_LOGIN;
    free(u);
    free(p);
    return rc;
}

uint32_t GetErrorString(uint32_t error, wchar16 *buffer, int32_t *size)
{
    static const struct { uint32_t code; const char *text; } texts[] = {
        {0, "The operation completed successfully."},
        {ERR_BAD_PARAM, "A parameter is missing or not valid."},
        {ERR_ENTRY_NOT_FOUND, "The setting does not exist."},
        {ERR_BUFFER_TOO_SMALL, "The buffer is too small for the text."},
        {ERR_FILE_EXISTS, "The file already exists and was not overwritten."},
        {ERR_FILE_NOT_FOUND, "The file was not found."},
        {ERR_CANCELLED, "The operation was cancelled."},
        {ERR_SET_NOT_FOUND, "The backup set was not found in the store."},
        {ERR_NOT_INITIALISED, "The engine has no data folder or store yet."},
        {ERR_LOGIN, "The user name or password is not correct."},
        {ERR_NO_MORE_DATA, "There are no more entries."},
    };
    char text[64];
    snprintf(text, sizeof text, "Unknown error 0x%08X.", error);
    for (size_t i = 0; i < sizeof texts / sizeof texts[0]; i++)
        if (texts[i].code == error)
            return fill_buffer(texts[i].text, buffer, size, 0);
    return fill_buffer(text, buffer, size, 0);
}

/* ---------- rules ---------- */

uint32_t RuleAdd(int32_t type, const wchar16 *path)
{
    if (!path || !appDataPath[0])
        return path ? ERR_NOT_INITIALISED : ERR_BAD_PARAM;
    char p[8192];
    copy_path(p, sizeof p, path);
    for (size_t i = 0; i < ruleCount; i++)
        if (rules[i].type == type && strcmp(rules[i].path, p) == 0)
            return 0;
    rules = realloc(rules, (ruleCount + 1) * sizeof(Rule));
    rules[ruleCount].type = type;
    rules[ruleCount++].path = strdup(p);
    rules_save();
    return 0;
}

uint32_t RuleResetEnumeration(void)
{
    rules_load();
    return 0;
}

/* Gives the next rule; after the last one, type -1, an empty path and ERR_NO_MORE_DATA. */
uint32_t RuleGetNext(int32_t *type, wchar16 *path, int32_t *pathAmt)
{
    if (ruleCursor >= ruleCount) {
        *type = -1;
        fill_buffer("", path, pathAmt, 0);
        return ERR_NO_MORE_DATA;
    }
    uint32_t rc = fill_buffer(rules[ruleCursor].path, path, pathAmt, 1);
    if (rc == 0)
        *type = rules[ruleCursor++].type;
    return rc;
}

/* ---------- scan and backup ---------- */

uint32_t RuleStat(uint64_t *fileCount, uint64_t *byteCount, uint64_t *deltaByteCount)
{
    uint32_t rc = 0;
    *fileCount = *byteCount = *deltaByteCount = 0;
    find_included_files();
    index_load(setName);
    for (size_t i = 0; i < foundCount; i++) {
        Entry *e;
        if (cancelled(&rc)) {
            break;
        }
        if (found[i].error)
            continue;
        uint64_t delta = is_new_or_changed(&found[i], &e) ? (uint64_t)found[i].st.st_size : 0;
        report_scan(&found[i], delta);
        (*fileCount)++;
        *byteCount += (uint64_t)found[i].st.st_size;
        *deltaByteCount += delta;
    }
    return rc;
}

uint32_t RunBackup(void)
{
    char dataFolder[8400];
    uint64_t total = 0, done = 0;
    uint32_t rc = 0;
    if (!appDataPath[0] || !storePath[0])
        return ERR_NOT_INITIALISED;
    find_included_files();
    index_load(setName);
    set_folder(dataFolder, sizeof dataFolder - 8, setName);
    strcat(dataFolder, "/data");
    make_dirs(dataFolder);

    for (size_t i = 0; i < foundCount; i++) {
        Entry *e;
        if (!found[i].error && is_new_or_changed(&found[i], &e))
            total += (uint64_t)found[i].st.st_size;
    }
    for (size_t i = 0; i < foundCount; i++) {
        Found *f = &found[i];
        Entry *e;
        if (cancelled(&rc))
            break;
        if (f->error) {
            report_failed(f->path, f->error);
            continue;
        }
        int changed = is_new_or_changed(f, &e);
        report_scan(f, changed ? (uint64_t)f->st.st_size : 0);
        if (changed) {
            char to[8500];
            uint64_t id = e ? e->id : entryCount + 1;
            snprintf(to, sizeof to, "%s/%lu", dataFolder, id);
            uint32_t err = copy_file(f->path, to, total, &done);
            if (err) {
                report_failed(f->path, err);
            } else {
                if (!e) {
                    e = index_add();
                    e->id = id;
                    e->root = strdup(f->root);
                    e->rel = strdup(f->rel);
                }
                e->size = (uint64_t)f->st.st_size;
                e->mtime = f->st.st_mtime;
                e->ctime = f->st.st_ctime;
                e->atime = f->st.st_atime;
                e->backupTime = time(NULL);
            }
        }
    }
    index_save(setName);
    return rc;
}

uint64_t GetBackupFileCount(void)
{
    index_load(setName);
    return entryCount;
}

/* ---------- profiles (the store's backup sets) ---------- */

static char **profiles;
static uint32_t profileCount;

static int compare_names(const void *a, const void *b)
{
    return strcmp(*(char *const *)a, *(char *const *)b);
}

static void profiles_load(void)
{
    for (uint32_t i = 0; i < profileCount; i++)
        free(profiles[i]);
    profileCount = 0;
    DIR *d = storePath[0] ? opendir(storePath) : NULL;
    if (!d)
        return;
    struct dirent *de;
    while ((de = readdir(d)) != NULL) {
        char path[8400];
        struct stat st;
        if (de->d_name[0] == '.')
            continue;
        snprintf(path, sizeof path, "%s/%s/index.txt", storePath, de->d_name);
        if (stat(path, &st) != 0)
            continue;
        profiles = realloc(profiles, (profileCount + 1) * sizeof(char *));
        profiles[profileCount++] = strdup(de->d_name);
    }
    closedir(d);
    qsort(profiles, profileCount, sizeof(char *), compare_names);
}

uint32_t GetBackupProfileCount(uint32_t *count)
{
    profiles_load();
    *count = profileCount;
    return 0;
}

/* The name is handed back as a new string, which the marshaller frees; always replaced, since
 * Mono frees what it finds there after the call. */
uint32_t GetBackupProfile(uint32_t index, wchar16 **name)
{
    profiles_load();
    if (index >= profileCount) {
        *name = NULL;
        return ERR_SET_NOT_FOUND;
    }
    *name = to_utf16(profiles[index], 0);
    return 0;
}

/* ---------- index enumeration and restore ---------- */

static uint64_t *restoreList;
static size_t restoreCount;

uint32_t IndexResetEnumeration(void)
{
    indexCursor = 0;
    index_load(setName);
    return 0;
}

uint32_t IndexGetNextFile(uint64_t *index, uint32_t *fileAttributes, uint64_t *createDateTime,
                          uint64_t *accessDateTime, uint64_t *writeDateTime, uint64_t *size,
                          char *shortName, wchar16 *longFileName, uint64_t *backupDateTime,
                          int32_t *fileState, wchar16 *directory, int32_t *directorySize)
{
    if (indexCursor >= entryCount)
        return ERR_NO_MORE_DATA;
    Entry *e = &entries[indexCursor];
    char *full = full_path(e->root, e->rel);
    char *slash = strrchr(full, '/');
    uint32_t rc;
    *slash = 0;
    strcat(full, "/");
    rc = fill_buffer(full, directory, directorySize, 1);
    if (rc == 0) {
        const char *name = strrchr(e->rel, '/') ? strrchr(e->rel, '/') + 1 : e->rel;
        int32_t nameSize = 260;
        fill_buffer(name, longFileName, &nameSize, 0);
        /* An 8.3 form of the name: the first eight characters and the extension's first three. */
        const char *dot = strrchr(name, '.');
        size_t base = dot ? (size_t)(dot - name) : strlen(name);
        snprintf(shortName, 13, "%.*s%s%.3s", (int)(base > 8 ? 8 : base), name, dot ? "." : "",
                 dot ? dot + 1 : "");
        *index = e->id;
        *fileAttributes = 0x20; /* FILE_ATTRIBUTE_ARCHIVE */
        *createDateTime = to_filetime(e->ctime);
        *accessDateTime = to_filetime(e->atime);
        *writeDateTime = to_filetime(e->mtime);
        *backupDateTime = to_filetime(e->backupTime);
        *size = e->size;
        *fileState = 0;
        indexCursor++;
    }
    free(full);
    return rc;
}

uint32_t RestoreListReset(void)
{
    free(restoreList);
    restoreList = NULL;
    restoreCount = 0;
    return 0;
}

uint32_t RestoreListAdd(uint64_t fileId, uint32_t fileRev)
{
    (void)fileRev;
    restoreList = realloc(restoreList, (restoreCount + 1) * sizeof(uint64_t));
    restoreList[restoreCount++] = fileId;
    return 0;
}

static int chosen(uint64_t id)
{
    if (restoreCount == 0)
        return 1;
    for (size_t i = 0; i < restoreCount; i++)
        if (restoreList[i] == id)
            return 1;
    return 0;
}

/* Copies the chosen files (every file when none is chosen) of a set under a folder, each at its
 * path under the folder of the rule that took it. */
static uint32_t restore_set(const char *set, const char *folder, int overwrite, int all)
{
    char dataFolder[8400];
    uint64_t total = 0, done = 0;
    uint32_t rc = 0;
    if (!storePath[0])
        return ERR_NOT_INITIALISED;
    if (!index_load(set))
        return ERR_SET_NOT_FOUND;
    set_folder(dataFolder, sizeof dataFolder - 8, set);
    strcat(dataFolder, "/data");
    for (size_t i = 0; i < entryCount; i++)
        if (all || chosen(entries[i].id))
            total += entries[i].size;
    for (size_t i = 0; i < entryCount; i++) {
        char from[8500], to[16800];
        struct stat st;
        if (!all && !chosen(entries[i].id))
            continue;
        if (cancelled(&rc)) {
            break;
        }
        snprintf(from, sizeof from, "%s/%lu", dataFolder, entries[i].id);
        snprintf(to, sizeof to, "%s/%s", folder, entries[i].rel);
        if (!overwrite && stat(to, &st) == 0) {
            report_failed(to, ERR_FILE_EXISTS);
            continue;
        }
        uint32_t err = copy_file(from, to, total, &done);
        if (err)
            report_failed(to, err);
    }
    return rc;
}

uint32_t RunOverwriteRestore(const wchar16 *path, int32_t overwrite)
{
    char folder[4096];
    if (!path)
        return ERR_BAD_PARAM;
    copy_path(folder, sizeof folder, path);
    return restore_set(setName, folder, overwrite, 0);
}

uint32_t RunRestore(const wchar16 *path)
{
    return RunOverwriteRestore(path, 0);
}

/* A restore package is a backup set's folder of a store: all of its files are unpacked. */
uint32_t UnpackRestorePackage(const wchar16 *packagePath, const wchar16 *unpackPath)
{
    char package[4096], folder[4096], savedStore[4096];
    if (!packagePath || !unpackPath)
        return ERR_BAD_PARAM;
    copy_path(package, sizeof package, packagePath);
    copy_path(folder, sizeof folder, unpackPath);
    char *slash = strrchr(package, '/');
    if (!slash)
        return ERR_SET_NOT_FOUND;
    *slash = 0;
    snprintf(savedStore, sizeof savedStore, "%s", storePath);
    snprintf(storePath, sizeof storePath, "%s", package[0] ? package : "/");
    uint32_t rc = restore_set(slash + 1, folder, 1, 1);
    snprintf(storePath, sizeof storePath, "%s", savedStore);
    return rc;
}
