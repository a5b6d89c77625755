/*
 * Stand-in for the native phone library libSmartSwitch.dll, the device layer that talks to a phone
 * over USB, runs the backup engine on it and reaches Outlook. None of that exists here, so this
 * plain stand-in lets the core's own code run: it exports every entry point the core imports, with
 * the C layout of the core's marshaled structs (strings are UTF-16, char16_t), and calls the core
 * back in the order its handlers expect.
 *
 * The phone it pretends to be, and everything it keeps, live in the folder that the environment
 * variable SMARTSWITCH_STUB_DIR names (see README):
 *   phone/device.txt           the device's details, one Key=Value a line (ModelName=..., ...;
 *                              Status=<DeviceEvent> reports that event instead of getting ready;
 *                              FailingJob=<CommandType> ends that device job with an error;
 *                              ToDoSupport=0 reports a phone that cannot sync tasks)
 *   phone/<category>/...       the items: contacts, messages, apps, wearable, homescreen, settings,
 *                              images, videos, audio, documents (folders below media count), and
 *                              calendar, tasks for Outlook sync; phone/sdcard/<media> is the card
 *   outlook/<kind>/<folder>/   Outlook's folders for contacts, calendar and tasks
 *   network/notice.txt         the notice the update server would give; its presence means online
 *   settings.txt, history.txt  preferences and app settings, the backup history
 *   log.txt                    what SendLogMessage writes
 * Counts, sizes, lists and results are computed from these files and the calls made.
 *
 * Built with: cc -shared -fPIC -O2 -o ExternalReferences/libSmartSwitch.dll libSmartSwitch.c -lpthread
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t w16;
typedef int8_t b1;
typedef int32_t B4;
#define EXPORT __attribute__((visibility("default")))

/* ---------------------------------------------------------------- strings */

static w16 *W(const char *s)
{
    size_t n = s ? strlen(s) : 0, j = 0;
    w16 *out = calloc(n + 1, sizeof(w16));
    for (size_t i = 0; i < n;) {
        unsigned char c = (unsigned char)s[i];
        uint32_t cp;
        int len = c < 0x80 ? 1 : c < 0xE0 ? 2 : c < 0xF0 ? 3 : 4;
        cp = len == 1 ? c : len == 2 ? (c & 0x1F) : len == 3 ? (c & 0x0F) : (c & 0x07);
        for (int k = 1; k < len && i + k < n; k++)
            cp = (cp << 6) | ((unsigned char)s[i + k] & 0x3F);
        i += len;
        if (cp >= 0x10000) {
            cp -= 0x10000;
            out[j++] = (w16)(0xD800 + (cp >> 10));
            out[j++] = (w16)(0xDC00 + (cp & 0x3FF));
        } else {
            out[j++] = (w16)cp;
        }
    }
    return out;
}

static char *U(const w16 *s)
{
    size_t n = 0, j = 0;
    while (s && s[n]) n++;
    char *out = calloc(n * 3 + 1, 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t cp = s[i];
        if (cp >= 0xD800 && cp < 0xDC00 && i + 1 < n) cp = 0x10000 + ((cp - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (cp < 0x80) out[j++] = (char)cp;
        else if (cp < 0x800) { out[j++] = (char)(0xC0 | (cp >> 6)); out[j++] = (char)(0x80 | (cp & 0x3F)); }
        else if (cp < 0x10000) { out[j++] = (char)(0xE0 | (cp >> 12)); out[j++] = (char)(0x80 | ((cp >> 6) & 0x3F)); out[j++] = (char)(0x80 | (cp & 0x3F)); }
        else { out[j++] = (char)(0xF0 | (cp >> 18)); out[j++] = (char)(0x80 | ((cp >> 12) & 0x3F)); out[j++] = (char)(0x80 | ((cp >> 6) & 0x3F)); out[j++] = (char)(0x80 | (cp & 0x3F)); }
    }
    out = realloc(out, j + 1);
    return out;
}

/* A BSTR: the byte length before the text; .NET copies and frees it. */
static w16 *bstr(const char *s)
{
    w16 *w = W(s);
    size_t n = 0;
    while (w[n]) n++;
    char *p = malloc(8 + 2 * n + 2);
    *(uint32_t *)(p + 4) = (uint32_t)(2 * n);
    memcpy(p + 8, w, 2 * n + 2);
    free(w);
    return (w16 *)(p + 8);
}

static char *fmt(const char *f, ...) __attribute__((format(printf, 1, 2)));
static char *fmt(const char *f, ...)
{
    va_list ap;
    char *s = NULL;
    va_start(ap, f);
    if (vasprintf(&s, f, ap) < 0) s = NULL;
    va_end(ap);
    return s;
}

static char *now_text(time_t t)
{
    char buf[32];
    strftime(buf, sizeof buf, "%Y-%m-%d %H:%M:%S", localtime(&t));
    return strdup(buf);
}

/* ---------------------------------------------------------------- files */

static char *stub_dir(void)
{
    const char *d = getenv("SMARTSWITCH_STUB_DIR");
    return strdup(d && *d ? d : "SmartSwitchStub");
}

static char *path2(const char *a, const char *b) { return fmt("%s/%s", a, b); }

static char *stub_path(const char *rel)
{
    char *d = stub_dir(), *p = path2(d, rel);
    free(d);
    return p;
}

static int is_dir(const char *p) { struct stat st; return stat(p, &st) == 0 && S_ISDIR(st.st_mode); }
static int is_file(const char *p) { struct stat st; return stat(p, &st) == 0 && S_ISREG(st.st_mode); }
static long long file_size(const char *p) { struct stat st; return stat(p, &st) == 0 ? st.st_size : 0; }
static time_t file_mtime(const char *p) { struct stat st; return stat(p, &st) == 0 ? st.st_mtime : 0; }

static void mkdirs(const char *p)
{
    char *t = strdup(p);
    for (char *s = t + 1; *s; s++)
        if (*s == '/') { *s = 0; mkdir(t, 0755); *s = '/'; }
    mkdir(t, 0755);
    free(t);
}

static char *read_text(const char *p)
{
    FILE *f = fopen(p, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *s = calloc(n + 1, 1);
    if (fread(s, 1, n, f) != (size_t)n) n = 0;
    fclose(f);
    return s;
}

static int copy_file(const char *from, const char *to)
{
    FILE *in = fopen(from, "rb"), *out;
    if (!in) return 0;
    char *dir = strdup(to), *slash = strrchr(dir, '/');
    if (slash) { *slash = 0; mkdirs(dir); }
    free(dir);
    out = fopen(to, "wb");
    if (!out) { fclose(in); return 0; }
    char buf[65536];
    size_t n;
    while ((n = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, n, out);
    fclose(in);
    fclose(out);
    return 1;
}

typedef struct { char **v; int n, cap; } strs;

static void strs_add(strs *l, char *s)
{
    if (l->n == l->cap) { l->cap = l->cap ? l->cap * 2 : 16; l->v = realloc(l->v, l->cap * sizeof(char *)); }
    l->v[l->n++] = s;
}
static void strs_free(strs *l) { for (int i = 0; i < l->n; i++) free(l->v[i]); free(l->v); l->v = NULL; l->n = l->cap = 0; }
static int strs_has(strs *l, const char *s) { for (int i = 0; i < l->n; i++) if (!strcmp(l->v[i], s)) return 1; return 0; }
static int cmp_str(const void *a, const void *b) { return strcmp(*(char *const *)a, *(char *const *)b); }

/* Names in dir (sorted); want_dirs picks folders, else files. */
static strs list_dir(const char *dir, int want_dirs)
{
    strs l = {0};
    DIR *d = opendir(dir);
    struct dirent *e;
    while (d && (e = readdir(d))) {
        if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
        char *p = path2(dir, e->d_name);
        if (want_dirs ? is_dir(p) : is_file(p)) strs_add(&l, strdup(e->d_name));
        free(p);
    }
    if (d) closedir(d);
    if (l.n) qsort(l.v, l.n, sizeof(char *), cmp_str);
    return l;
}

/* Paths of all files below dir, relative to it. */
static void walk(const char *root, const char *rel, strs *out)
{
    char *dir = rel ? path2(root, rel) : strdup(root);
    strs files = list_dir(dir, 0), dirs = list_dir(dir, 1);
    for (int i = 0; i < files.n; i++) strs_add(out, rel ? path2(rel, files.v[i]) : strdup(files.v[i]));
    for (int i = 0; i < dirs.n; i++) {
        char *sub = rel ? path2(rel, dirs.v[i]) : strdup(dirs.v[i]);
        walk(root, sub, out);
        free(sub);
    }
    strs_free(&files);
    strs_free(&dirs);
    free(dir);
}

static void remove_tree(const char *p)
{
    if (is_dir(p)) {
        strs a = list_dir(p, 0), b = list_dir(p, 1);
        for (int i = 0; i < a.n; i++) { char *q = path2(p, a.v[i]); unlink(q); free(q); }
        for (int i = 0; i < b.n; i++) { char *q = path2(p, b.v[i]); remove_tree(q); free(q); }
        strs_free(&a);
        strs_free(&b);
        rmdir(p);
    } else {
        unlink(p);
    }
}

/* Key=Value files. */
typedef struct { strs k, v; } kv;

static kv kv_load(const char *p)
{
    kv m = {{0}, {0}};
    char *s = read_text(p), *save = NULL;
    for (char *line = s ? strtok_r(s, "\n", &save) : NULL; line; line = strtok_r(NULL, "\n", &save)) {
        char *eq = strchr(line, '=');
        if (!eq) continue;
        *eq = 0;
        char *cr = strchr(eq + 1, '\r');
        if (cr) *cr = 0;
        strs_add(&m.k, strdup(line));
        strs_add(&m.v, strdup(eq + 1));
    }
    free(s);
    return m;
}
static const char *kv_get(kv *m, const char *k, const char *def)
{
    for (int i = m->k.n - 1; i >= 0; i--) if (!strcmp(m->k.v[i], k)) return m->v.v[i];
    return def;
}
static void kv_set(kv *m, const char *k, const char *v)
{
    for (int i = 0; i < m->k.n; i++)
        if (!strcmp(m->k.v[i], k)) { free(m->v.v[i]); m->v.v[i] = strdup(v); return; }
    strs_add(&m->k, strdup(k));
    strs_add(&m->v, strdup(v));
}
static void kv_save(kv *m, const char *p)
{
    FILE *f = fopen(p, "wb");
    for (int i = 0; f && i < m->k.n; i++) fprintf(f, "%s=%s\n", m->k.v[i], m->v.v[i]);
    if (f) fclose(f);
}
static void kv_free(kv *m) { strs_free(&m->k); strs_free(&m->v); }

static pthread_mutex_t settings_lock = PTHREAD_MUTEX_INITIALIZER;

static char *setting(const char *k, const char *def)
{
    pthread_mutex_lock(&settings_lock);
    char *p = stub_path("settings.txt");
    kv m = kv_load(p);
    char *v = strdup(kv_get(&m, k, def));
    kv_free(&m);
    free(p);
    pthread_mutex_unlock(&settings_lock);
    return v;
}
static void set_setting(const char *k, const char *v)
{
    pthread_mutex_lock(&settings_lock);
    char *d = stub_dir(), *p = path2(d, "settings.txt");
    mkdirs(d);
    kv m = kv_load(p);
    kv_set(&m, k, v ? v : "");
    kv_save(&m, p);
    kv_free(&m);
    free(p);
    free(d);
    pthread_mutex_unlock(&settings_lock);
}

/* ---------------------------------------------------------------- the core's enums */

enum { EV_None = 0, EV_Connecting = 1, EV_Ready = 4, EV_AllReady = 5, EV_Disconnected = 6 };
enum { ST_BackupCompleted = 1, ST_RestoreCompleted, ST_Failed, ST_DeviceJob, ST_Progress, ST_Listing, ST_FileJob,
       ST_SupportedItems, ST_TimeLeft, ST_ItemStatus, ST_PopupFailed, ST_PopupEvent, ST_BackupHistory,
       ST_Thumbnail, ST_CheckIOSApp, ST_AlertPopup, ST_CSVInfo, ST_SaveCSV, ST_StartProgress };
enum { STATUS_SUCCESS = 1, STATUS_FAIL = 3, STATUS_NODATA = 5, STATUS_USER_CANCEL = 6 };
enum { IT_Contact = 0, IT_Calendar = 6, IT_Task = 7, IT_Message = 11, IT_GalaxyWatchBackup = 82, IT_Photo = 85,
       IT_Music = 87, IT_Video = 90, IT_Docs = 101, IT_Application = 110, IT_HomeScreen = 117,
       IT_Configuration = 166, IT_I_CSV = 217 };
enum { ACT_Backup = 0, ACT_Restore = 1 };

/* The categories (BnRCategory numbers) and the phone folders that hold their items. */
typedef struct { int category; const char *folder, *name, *icon; int item_type, media; } category_t;
static const category_t CATS[] = {
    {1, "contacts", "MNU_CallAndContacts", "ic_call_and_contacts.png", IT_Contact, 0},
    {2, "messages", "MNU_Message", "ic_messages.png", IT_Message, 0},
    {4, "apps", "MNU_Apps", "ic_apps.png", IT_Application, 0},
    {5, "wearable", "MNU_GalaxyWearable", "ic_wear.png", IT_GalaxyWatchBackup, 0},
    {6, "homescreen", "MSG_HomeScreen", "ic_homescreen.png", IT_HomeScreen, 0},
    {7, "settings", "MNU_Settings", "ic_settings.png", IT_Configuration, 0},
    {8, "images", "MNU_Image1", "ic_images.png", IT_Photo, 1},
    {9, "videos", "MNU_Video", "ic_videos.png", IT_Video, 1},
    {10, "audio", "MNU_Audio_1", "ic_audio.png", IT_Music, 1},
    {11, "documents", "MNU_DocumentsAndFiles", "ic_documents.png", IT_Docs, 1},
    {12, "sdcard/images", "MNU_Image1", "ic_images.png", IT_Photo, 1},
    {13, "sdcard/videos", "MNU_Video", "ic_videos.png", IT_Video, 1},
    {14, "sdcard/audio", "MNU_Audio_1", "ic_audio.png", IT_Music, 1},
    {15, "sdcard/documents", "MNU_DocumentsAndFiles", "ic_documents.png", IT_Docs, 1},
};
#define NCATS ((int)(sizeof CATS / sizeof CATS[0]))

static const category_t *cat_by_number(int c) { for (int i = 0; i < NCATS; i++) if (CATS[i].category == c) return &CATS[i]; return NULL; }
/* The archive a category is kept in inside a backup folder. */
static char *archive_name(const category_t *c)
{
    if (c->category == 1) return strdup("CONTACT/Contact.spbm");
    char *s = fmt("%s.zip", c->folder);
    for (char *p = s; *p; p++) if (*p == '/') *p = '-';
    return s;
}

static char *phone_path(const char *rel)
{
    char *p = stub_path("phone"), *q = rel ? path2(p, rel) : strdup(p);
    free(p);
    return q;
}

/* ---------------------------------------------------------------- the core's structs (see the core's Models) */

typedef struct { w16 *Data; } BasicString;
typedef struct { w16 *volumeName; uint64_t Size, Used, Free, BlockSize; } DeviceFileSystemInfo;
typedef struct {
    w16 *ModelName, *BaseModel, *MarketingName, *DeviceInstancePath, *DeviceID, *UserFriendlyDisplayName, *ProductCode,
        *Platform, *Version, *HiddenVersion, *PhoneNumber, *IMEI, *MNC, *MCC, *SerialNumber, *Con, *Lock, *Limit, *SDP,
        *HVid, *User, *KnoxCustomToolkitUpdate, *CountryCode, *ActivatedID, *USBVersion;
    uint32_t BatteryLevel, Voltage;
    w16 *RootingCheck;
    int32_t nDeviceFileSystemInfos;
    DeviceFileSystemInfo *arrDeviceFileSystemInfo;
} DeviceInfoWrapper;
typedef struct { uint64_t MemoryInternalToTal, MemoryExternalTotal, InternalFreeSize, ExternalFreeSize; w16 *PlatformVersion; } DeviceMemoryInfo;
typedef struct {
    uint32_t NJobID; w16 *StrDeviceId; int32_t DeviceJobType, EventType, ErrorCode; B4 BNoNeedToDisplay;
    w16 *StrReserved1, *StrReserved2, *StrErrorCode; int32_t CommandType;
} DeviceJobArgs;

typedef void (*OnDeviceStatus)(int32_t status, DeviceInfoWrapper info, int32_t dummy);
typedef void (*OnDeviceMemoryRequestCallback)(const DeviceMemoryInfo *);
typedef void (*OnDeviceRequestCallback)(int32_t type, const DeviceInfoWrapper *);
typedef void (*OnDeviceJobEventCallback)(DeviceJobArgs a);
typedef void (*OnDeviceStateCallback)(const DeviceInfoWrapper *, int32_t state);

/* ---------------------------------------------------------------- device */

static pthread_mutex_t device_lock = PTHREAD_MUTEX_INITIALIZER;
static OnDeviceStatus device_cb;
static OnDeviceJobEventCallback job_cb;
static volatile int device_status = EV_None, device_generation;
static uint32_t next_job_id = 1;

static const char *DEVICE_KEYS[25] = {
    "ModelName", "BaseModel", "MarketingName", "DeviceInstancePath", "DeviceID", "UserFriendlyDisplayName", "ProductCode",
    "Platform", "Version", "HiddenVersion", "PhoneNumber", "IMEI", "MNC", "MCC", "SerialNumber", "Con", "Lock", "Limit",
    "SDP", "HVid", "User", "KnoxCustomToolkitUpdate", "CountryCode", "ActivatedID", "USBVersion"};

static kv device_file(void)
{
    char *p = phone_path("device.txt");
    kv m = kv_load(p);
    free(p);
    return m;
}

static int phone_present(void)
{
    char *p = phone_path(NULL);
    int r = is_dir(p);
    free(p);
    return r;
}

/* Bytes taken by the files below a phone folder. */
static uint64_t files_size(const char *root, strs *files)
{
    uint64_t total = 0;
    for (int i = 0; i < files->n; i++) { char *p = path2(root, files->v[i]); total += file_size(p); free(p); }
    return total;
}

static uint64_t tree_size(const char *root)
{
    strs files = {0};
    walk(root, NULL, &files);
    uint64_t total = files_size(root, &files);
    strs_free(&files);
    return total;
}

static uint64_t gb(kv *m, const char *k, const char *def) { return (uint64_t)strtoull(kv_get(m, k, def), NULL, 10) << 30; }

/* The wrapper built from phone/device.txt: every string is set, as the core reads their lengths. */
static DeviceInfoWrapper device_wrapper(void)
{
    kv m = device_file();
    DeviceInfoWrapper w;
    memset(&w, 0, sizeof w);
    w16 **fields = &w.ModelName;
    for (int i = 0; i < 25; i++) fields[i] = W(kv_get(&m, DEVICE_KEYS[i], ""));
    w.BatteryLevel = (uint32_t)atoi(kv_get(&m, "BatteryLevel", "100"));
    w.Voltage = (uint32_t)atoi(kv_get(&m, "Voltage", "4000"));
    w.RootingCheck = W(kv_get(&m, "RootingCheck", "0"));
    char *root = phone_path(NULL), *card = phone_path("sdcard");
    int n = is_dir(card) ? 2 : 1;
    w.nDeviceFileSystemInfos = n;
    w.arrDeviceFileSystemInfo = calloc(n, sizeof(DeviceFileSystemInfo));
    for (int i = 0; i < n; i++) {
        DeviceFileSystemInfo *fs = &w.arrDeviceFileSystemInfo[i];
        fs->volumeName = W(i ? "External" : "Internal");
        fs->Size = gb(&m, i ? "ExternalGB" : "InternalGB", i ? "64" : "128");
        fs->Used = tree_size(i ? card : root);
        fs->Free = fs->Size > fs->Used ? fs->Size - fs->Used : 0;
        fs->BlockSize = 4096;
    }
    free(root);
    free(card);
    kv_free(&m);
    return w;
}

static void free_wrapper(DeviceInfoWrapper *w)
{
    w16 **fields = &w->ModelName;
    for (int i = 0; i < 25; i++) free(fields[i]);
    free(w->RootingCheck);
    for (int i = 0; i < w->nDeviceFileSystemInfos; i++) free(w->arrDeviceFileSystemInfo[i].volumeName);
    free(w->arrDeviceFileSystemInfo);
}

static void report(int event, int with_profile)
{
    DeviceInfoWrapper w;
    memset(&w, 0, sizeof w);
    if (with_profile) w = device_wrapper();
    device_status = event;
    if (device_cb) device_cb(event, w, 0);
    if (with_profile) free_wrapper(&w);
}

/* Connecting, then Ready with the profile and AllReady; a Status= line in device.txt reports that event instead. */
static void *connect_thread(void *arg)
{
    int generation = (int)(intptr_t)arg;
    usleep(100 * 1000);
    pthread_mutex_lock(&device_lock);
    if (generation == device_generation) {
        if (!phone_present()) {
            report(EV_Disconnected, 0);
        } else {
            kv m = device_file();
            int status = atoi(kv_get(&m, "Status", "5"));
            kv_free(&m);
            report(EV_Connecting, 1);
            if (status == EV_AllReady) {
                report(EV_Ready, 1);
                report(EV_AllReady, 0);
            } else {
                report(status, 0);
            }
        }
    }
    pthread_mutex_unlock(&device_lock);
    return NULL;
}

static void start_connecting(void)
{
    pthread_t t;
    int generation = ++device_generation;
    pthread_create(&t, NULL, connect_thread, (void *)(intptr_t)generation);
    pthread_detach(t);
}

EXPORT void InitDeviceManager(OnDeviceStatus cb) { device_cb = cb; start_connecting(); }
EXPORT void StopDeviceManager(void) { pthread_mutex_lock(&device_lock); device_generation++; device_cb = NULL; pthread_mutex_unlock(&device_lock); }
EXPORT void ReconnectDevice(void) { start_connecting(); }
EXPORT int32_t GetDeviceStatus(void) { return device_status; }
EXPORT B4 IsExternalMemoryExist(void)
{
    char *p = phone_path("sdcard");
    int r = is_dir(p);
    free(p);
    return r;
}
EXPORT void StopDeviceController(B4 close) { (void)close; }
EXPORT void RunDeviceController(void) {}
EXPORT int32_t GetCurrentDeviceJob(void) { return 0; }
EXPORT int32_t IsExistWaitingTask(void) { return 0; }
EXPORT B4 IsFUSOnlyDevice(void) { return 0; }

EXPORT void GetDeviceInfo(OnDeviceRequestCallback cb)
{
    DeviceInfoWrapper w = device_wrapper();
    cb(1, &w);
    free_wrapper(&w);
}

EXPORT void GetConnectedDeviceInfo(OnDeviceStateCallback cb)
{
    DeviceInfoWrapper w = device_wrapper();
    cb(&w, device_status);
    free_wrapper(&w);
}

EXPORT void GetDeviceMemoryInfo(OnDeviceMemoryRequestCallback cb)
{
    DeviceInfoWrapper w = device_wrapper();
    DeviceMemoryInfo info = {0};
    info.MemoryInternalToTal = w.arrDeviceFileSystemInfo[0].Size;
    info.InternalFreeSize = w.arrDeviceFileSystemInfo[0].Free;
    if (w.nDeviceFileSystemInfos > 1) {
        info.MemoryExternalTotal = w.arrDeviceFileSystemInfo[1].Size;
        info.ExternalFreeSize = w.arrDeviceFileSystemInfo[1].Free;
    }
    info.PlatformVersion = w.Platform;
    cb(&info);
    free_wrapper(&w);
}

EXPORT void RegisterDeviceJobHandler(OnDeviceJobEventCallback cb) { job_cb = cb; }

typedef struct { uint32_t id; int32_t command; char *device; } job_t;

/* The job's end, after RunFUSDeviceJob has returned; GetOdeStatus answers with device.txt's OdeStatus,
 * and the command that device.txt's FailingJob names ends with an error. */
static void *job_thread(void *arg)
{
    job_t *job = arg;
    usleep(50 * 1000);
    kv m = device_file();
    DeviceJobArgs a;
    memset(&a, 0, sizeof a);
    a.NJobID = job->id;
    a.StrDeviceId = W(job->device);
    a.DeviceJobType = job->command;
    a.EventType = 1;
    a.ErrorCode = atoi(kv_get(&m, "FailingJob", "-1")) == job->command;
    a.CommandType = job->command;
    a.StrReserved1 = W(job->command == 36 ? kv_get(&m, "OdeStatus", "0") : "0");
    a.StrReserved2 = W("");
    a.StrErrorCode = W("");
    if (job_cb) job_cb(a);
    free(a.StrDeviceId); free(a.StrReserved1); free(a.StrReserved2); free(a.StrErrorCode);
    kv_free(&m);
    free(job->device);
    free(job);
    return NULL;
}

EXPORT int32_t RunFUSDeviceJob(int32_t command, const w16 *deviceId)
{
    job_t *job = calloc(1, sizeof *job);
    pthread_mutex_lock(&device_lock);
    uint32_t id = job->id = next_job_id++;
    pthread_mutex_unlock(&device_lock);
    job->command = command;
    job->device = U(deviceId);
    pthread_t t;
    pthread_create(&t, NULL, job_thread, job);
    pthread_detach(t);
    return (int32_t)id;
}

/* ---------------------------------------------------------------- backup and restore: structs */

typedef struct { int32_t ItemType, BnrUIType; } BnRSelectedItem;
typedef struct { int32_t ItemType, StorageType; } BnRMediaStorageType;
typedef struct { w16 *Period; double CalcTime; int32_t Count, CountSms, CountMms, CountRcs, CountRcsFt, CountRcsIm; uint64_t Size, SizeRcsFt; } MessagePeriodsItem;
typedef struct { int32_t Period; MessagePeriodsItem PeriodItem; } MessagePeriod;
typedef struct {
    w16 *FileName, *FilePath, *PcFilePath; int64_t Length; int32_t SameExist; int64_t Taken, GrpId; int32_t GrpType, BestImage;
    int64_t Id; int32_t Orientation; int64_t RecentPrimary; w16 *CategoryType, *OriginHash; int64_t OriginSize; w16 *BackupFilePath;
    b1 isHidden, Selected;
} IsAppListFileInfo;
typedef struct { int32_t _itemType; IsAppListFileInfo _fileInfo; w16 *_strThumbPath; int32_t _category; } SFile;
typedef struct { w16 *_strFolderImgPath, *_strFolderName, *_strFolderPath; SFile *_vtFile; int32_t countOfFiles; b1 IsHidden; } SFolderWrapper;
typedef struct { w16 *FileName, *FilePath; int64_t Length, SameExist; } Obbfiles;
typedef struct {
    w16 *ApkName, *ApkPkgName, *BaseApkFileName, *AppDataFileName; int64_t Size; int32_t VersionCode; int64_t codeSize;
    b1 HasBootAction, IsDenyList, AllowBackup; w16 *InstPkgName, *Path, *VersionName; int64_t LastTimeUsed, DataSize, AsyncDataSize;
    b1 Selected, IsSupportChatHistory; Obbfiles *pOBBFiles; int32_t countOfObbFiles; w16 *splitFiles; int32_t countOfSplitFiles;
    w16 *splitFileNames; int32_t countOfSplitfileNames; w16 *dependencyFiles; int32_t countOfDependencyFiles;
} ApkListWrapper;
typedef struct { w16 *Type, *Name, *AppName, *PackageName; uint64_t DataSize, ApkSize, BackupExpSize; int32_t Count; w16 *CategoryIconPath; B4 IsSupport, IsSelected; } AdaptiveItem;
typedef struct { w16 *Type; int32_t Count; int64_t Size, BackupExpSize; b1 IsSelected; w16 *PackageName, *AppName; } SecurefolderCategoryItem;
typedef struct { w16 *_strName; uint64_t _ulSize; w16 *_strPackageName; B4 _bSelected, _bEnabled; w16 *_strIconPath; SecurefolderCategoryItem *_pSecureFolderCategoryItem; int32_t _countOfSecureFolderCategoryItem; } SecureFolderWrapper;
typedef struct { w16 *AppPath, *AppDataPath, *AppExternalDataPath, *AppMediaPath, *ApkPath, *ObbPath, *ApkNameFolderPath, *AppDataRestorePath, *SplitTempFilePath; int32_t CountOfIsAppInfoArray; void *IsAppInfoArray; } IsAppWrapper;
typedef struct {
    int32_t AppType, ItemType; w16 *AppName, *IconPath; int32_t Count; uint64_t Size; b1 Enabled; w16 *Tooltip, *NotSupportReason;
    int32_t CountOfSecureFolder; SecureFolderWrapper *SecureFolder; IsAppWrapper IsApp; ApkListWrapper Apk; AdaptiveItem AdaptiveItem;
} ApplicationWrapper;
typedef struct { w16 *Name, *Description; uint64_t Size; int32_t ItemType; b1 Checked; } SSettings;
typedef struct { SSettings *Global; int32_t CountOfGlobal; SSettings *Connections; int32_t CountOfconnections; SSettings *Personal; int32_t CountOfpersonal; } SettingsWrapper;
typedef struct { w16 *WatchBackupId, *Name, *Description; uint64_t Size; int32_t ItemType; b1 Checked; } SWearable;
typedef struct { SWearable *WatchBackups; int32_t CountOfWatchBackups; SWearable *WearablePlugin; int32_t CountOfWearablePlugin; } WearableWrapper;
typedef struct {
    int32_t _category; b1 _bIsExternal; w16 *_strCategoryName, *_iconResource; int32_t *_vtItem; int32_t countOfItem;
    int32_t *_vtBackupAlertItem; int32_t countOfBackupAlertItem; b1 _bChecked;
} CategoryInfoWrapper;
typedef struct { uint64_t NCurrent, NTotal; int32_t TypeTask, TypePims; uint32_t UCurrentTotalPos; } BnRProgressChangedInfo;
typedef struct { w16 *StrFileName, *StrFileJobType; } FileNameJobChangedInfo;
typedef struct { uint64_t Seconds; } BnRTimeLeftInfo;
typedef struct { int32_t bnrActionType, nCurrentItemCountDisplay, nTotalItemCountDisplay; w16 *strResID, *strCurrentFileNameTransfer; int32_t itemType; b1 isMultimediaType; int32_t restoreDataType; } BnRItemStatusInfo;
typedef struct { int32_t type; uint64_t lackSize; } BnRPopupInfo;
typedef struct {
    int32_t itemType, itemCategory, bnrStatus, nItemCount; uint64_t fileSize; w16 *strErrorCode; int32_t error;
    b1 bPartialSuccess, messagesNotTransfer, bIncludeIWorkData; int32_t nMessagePeriodType;
} BackupItemResult;
typedef struct { int32_t csvFileInfo, headerFieldsCount; BasicString *csvHeader; } BnRCSVFileInfoWrapper;
typedef struct { w16 *Path, *Name, *Date, *DataMode, *UserInputName; int32_t DataType; b1 IsOldMode, IsRemoved; } SBackupDataInfo;
typedef struct { SBackupDataInfo BackupData; int32_t Status; w16 *ErrorMessage; } SBackupDataInfoWrapper;
typedef struct { int32_t Category, Count, CountOfCallog; uint64_t Size, ExternalSize; b1 Supported; w16 *Description; } SCategoryItemInfo;
typedef struct { w16 *ContactType; int32_t Count; uint64_t Size; b1 Supported; } SContactItem;
typedef struct { int32_t Category, CountOfData; SFolderWrapper *MediaData; } SMediaItemWrapper;
typedef struct {
    int32_t *BnRSupportedItems; int32_t BnRSupportedItemsCount; SContactItem *ContactAccounts; int32_t ContactAccountsCount;
    MessagePeriod *MessagePeriods; int32_t MessagePeriodsCount; ApplicationWrapper *Applications; int32_t ApplicationsCount;
    WearableWrapper *Wearables; SettingsWrapper *Settings; SMediaItemWrapper *Multimedias; int32_t MultimediasCount;
} SCategoryItemDataWrapper;
typedef struct { w16 *Path, *Name, *SavedTime; int32_t ItemType; } SManualRestoreInfo;
typedef struct { w16 *CSVHeaderItem; int32_t CSVHeaderIndex; w16 *SSPHeaderItem; int32_t SSPHeaderIndex; } CSVMappingSetting;
typedef struct { int32_t ItemType; w16 *ItemName; int32_t Count; uint64_t Size; w16 *IconPath; } CategoryApplicationItemInfo;
typedef struct { w16 *FolderPath; } BigFolder;
typedef struct { BigFolder *Images; int32_t CountOfImages; BigFolder *Audio; int32_t CountOfAudio; BigFolder *Videos; int32_t CountOfVideos; BigFolder *DocFiles; int32_t CountOfDocFiles; } BigFolderWrapper;
typedef struct { w16 *a, *b; } StrResItem;
typedef struct { w16 *DstPath, *RootPath; BasicString *List; int32_t ListSize; } ZipRequestInfo;
typedef struct { w16 *SrcPath, *DstPath; } UnzipRequestInfo;

_Static_assert(sizeof(DeviceInfoWrapper) == 232, "DeviceInfoWrapper");
_Static_assert(sizeof(DeviceJobArgs) == 64, "DeviceJobArgs");
_Static_assert(sizeof(MessagePeriod) == 64, "MessagePeriod");
_Static_assert(sizeof(SFile) == 152, "SFile");
_Static_assert(sizeof(SFolderWrapper) == 40, "SFolderWrapper");
_Static_assert(sizeof(ApplicationWrapper) == 432, "ApplicationWrapper");
_Static_assert(sizeof(CategoryInfoWrapper) == 56, "CategoryInfoWrapper");
_Static_assert(sizeof(BnRItemStatusInfo) == 48, "BnRItemStatusInfo");
_Static_assert(sizeof(BackupItemResult) == 48, "BackupItemResult");
_Static_assert(sizeof(SBackupDataInfoWrapper) == 64, "SBackupDataInfoWrapper");
_Static_assert(sizeof(SCategoryItemDataWrapper) == 96, "SCategoryItemDataWrapper");
_Static_assert(sizeof(BigFolderWrapper) == 64, "BigFolderWrapper");

typedef void (*OnBnRStatus)(int32_t status, void *arg1, void *arg2);
typedef void (*OnBnRCategoryDataLoaded)(int32_t category, void *items, int32_t count);
typedef void (*OnBnRBackupResultInfo)(int32_t type, void *items, int32_t count);
typedef void (*OnRestoreSelectionCallback)(int32_t type, void *data, void *items, int32_t size);
typedef B4 (*OnZipUnzip)(int32_t type, void *arg);

static OnBnRStatus bnr_cb;
static OnRestoreSelectionCallback selection_cb;
static OnZipUnzip zip_cb;
static pthread_mutex_t bnr_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t bnr_cond = PTHREAD_COND_INITIALIZER;
static volatile int bnr_cancelled, bnr_held;

static void status(int code, void *arg1, void *arg2) { if (bnr_cb) bnr_cb(code, arg1, arg2); }

/* Waits while HoldBnRService holds the work; tells whether BnRCancel was called. */
static int cancelled(void)
{
    pthread_mutex_lock(&bnr_lock);
    while (bnr_held && !bnr_cancelled) pthread_cond_wait(&bnr_cond, &bnr_lock);
    int c = bnr_cancelled;
    pthread_mutex_unlock(&bnr_lock);
    return c;
}

/* ---------------------------------------------------------------- the phone's items */

static const char *PERIOD_NAMES[6] = {"All", "Last2Years", "Last1Years", "Last6Months", "Last3Months", "Last30Days"};
static const int PERIOD_DAYS[6] = {0, 730, 365, 182, 91, 30};

static char *stem(const char *name)
{
    char *s = strdup(name), *dot = strrchr(s, '.');
    if (dot && dot != s) *dot = 0;
    return s;
}
static const char *base_name(const char *p) { const char *s = strrchr(p, '/'); return s ? s + 1 : p; }

/* Files of a category on the phone, relative to its folder. */
static strs category_files(const category_t *c)
{
    strs files = {0};
    char *root = phone_path(c->folder);
    walk(root, NULL, &files);
    free(root);
    return files;
}

/* The six periods (All, 2 years ... 30 days) with the messages whose times fall in each. */
static MessagePeriod *message_periods(const long long *times, const long long *sizes, int n, time_t now)
{
    MessagePeriod *p = calloc(6, sizeof *p);
    for (int i = 0; i < 6; i++) {
        p[i].Period = i;
        p[i].PeriodItem.Period = W(PERIOD_NAMES[i]);
        p[i].PeriodItem.CalcTime = PERIOD_DAYS[i] ? (double)(now - (time_t)PERIOD_DAYS[i] * 86400) : 0;
        for (int f = 0; f < n; f++)
            if (times[f] >= (long long)p[i].PeriodItem.CalcTime) {
                p[i].PeriodItem.Count++;
                p[i].PeriodItem.CountSms++;
                p[i].PeriodItem.Size += sizes[f];
            }
    }
    return p;
}

static ApplicationWrapper app_wrapper(const char *file, uint64_t size, const char *path)
{
    ApplicationWrapper a;
    memset(&a, 0, sizeof a);
    char *name = stem(base_name(file));
    a.ItemType = IT_Application;
    a.AppName = W(name);
    a.IconPath = W("");
    a.Count = 1;
    a.Size = size;
    a.Enabled = 1;
    a.Tooltip = W("");
    a.NotSupportReason = W("");
    a.Apk.ApkName = W(base_name(file));
    a.Apk.ApkPkgName = W(name);
    a.Apk.BaseApkFileName = W(base_name(file));
    a.Apk.AppDataFileName = W("");
    a.Apk.Size = (int64_t)size;
    a.Apk.VersionCode = 1;
    a.Apk.AllowBackup = 1;
    a.Apk.InstPkgName = W("");
    a.Apk.Path = W(path);
    a.Apk.VersionName = W("1.0");
    a.Apk.Selected = 1;
    free(name);
    return a;
}

/* One SFolderWrapper for each folder holding files (files at the top count as the category's own folder);
 * a folder whose name starts with a dot is hidden.
 * On the phone root is the category's folder and paths become absolute; for a backup root is NULL,
 * paths stay relative to the category and sizes and times come from the manifest. */
static SFolderWrapper *media_folders(const category_t *c, const char *root, strs *files, const long long *sizes,
                                     const long long *times, const char *archive, int *count)
{
    strs folders = {0};
    for (int i = 0; i < files->n; i++) {
        char *dir = strdup(files->v[i]), *slash = strrchr(dir, '/');
        if (slash) *slash = 0; else *dir = 0;
        if (!strs_has(&folders, dir)) strs_add(&folders, dir); else free(dir);
    }
    SFolderWrapper *out = calloc(folders.n ? folders.n : 1, sizeof *out);
    for (int f = 0; f < folders.n; f++) {
        SFolderWrapper *w = &out[f];
        char *dir = !root ? strdup(folders.v[f]) : *folders.v[f] ? path2(root, folders.v[f]) : strdup(root);
        w->_strFolderName = W(*folders.v[f] ? base_name(folders.v[f]) : base_name(c->folder));
        w->_strFolderPath = W(dir);
        w->IsHidden = base_name(folders.v[f])[0] == '.';
        w->_vtFile = calloc(files->n, sizeof(SFile));
        for (int i = 0; i < files->n; i++) {
            char *parent = strdup(files->v[i]), *slash = strrchr(parent, '/');
            if (slash) *slash = 0; else *parent = 0;
            if (!strcmp(parent, folders.v[f])) {
                char *p = root ? path2(root, files->v[i]) : strdup(files->v[i]);
                SFile *s = &w->_vtFile[w->countOfFiles];
                s->_itemType = c->item_type;
                s->_category = c->category;
                s->_fileInfo.FileName = W(base_name(files->v[i]));
                s->_fileInfo.FilePath = W(p);
                s->_fileInfo.PcFilePath = W("");
                s->_fileInfo.Length = root ? file_size(p) : sizes[i];
                s->_fileInfo.Taken = root ? file_mtime(p) : times[i];
                s->_fileInfo.Id = i + 1;
                s->_fileInfo.CategoryType = W(c->folder);
                s->_fileInfo.OriginHash = W("");
                s->_fileInfo.OriginSize = s->_fileInfo.Length;
                s->_fileInfo.BackupFilePath = W(archive ? archive : "");
                s->_fileInfo.Selected = 1;
                s->_strThumbPath = W(root ? p : "");
                if (!w->countOfFiles) w->_strFolderImgPath = W(root ? p : "");
                w->countOfFiles++;
                free(p);
            }
            free(parent);
        }
        free(dir);
    }
    *count = folders.n;
    strs_free(&folders);
    return out;
}

/* The strings these arrays point to are left to the process: the core copies them during the call. */
EXPORT void LoadBnRCategoryData(int32_t category, OnBnRCategoryDataLoaded cb)
{
    const category_t *c = cat_by_number(category);
    if (!c) { cb(category, NULL, 0); return; }
    char *root = phone_path(c->folder);
    strs files = category_files(c);
    if (c->media) {
        int n = 0;
        SFolderWrapper *folders = media_folders(c, root, &files, NULL, NULL, NULL, &n);
        cb(category, folders, n);
    } else if (c->item_type == IT_Message) {
        long long *times = calloc(files.n + 1, sizeof(long long)), *sizes = calloc(files.n + 1, sizeof(long long));
        for (int i = 0; i < files.n; i++) {
            char *p = path2(root, files.v[i]);
            times[i] = file_mtime(p);
            sizes[i] = file_size(p);
            free(p);
        }
        cb(category, message_periods(times, sizes, files.n, time(NULL)), 6);
        free(times);
        free(sizes);
    } else if (c->item_type == IT_Application) {
        ApplicationWrapper *apps = calloc(files.n ? files.n : 1, sizeof *apps);
        for (int i = 0; i < files.n; i++) {
            char *p = path2(root, files.v[i]);
            apps[i] = app_wrapper(files.v[i], file_size(p), p);
            free(p);
        }
        cb(category, apps, files.n);
    } else if (c->item_type == IT_Configuration) {
        SettingsWrapper *s = calloc(1, sizeof *s);
        s->Global = calloc(files.n ? files.n : 1, sizeof(SSettings));
        for (int i = 0; i < files.n; i++) {
            char *p = path2(root, files.v[i]), *name = stem(base_name(files.v[i]));
            s->Global[i] = (SSettings){W(name), W(""), (uint64_t)file_size(p), IT_Configuration, 1};
            free(p);
            free(name);
        }
        s->CountOfGlobal = files.n;
        cb(category, s, 1);
    } else if (c->item_type == IT_GalaxyWatchBackup) {
        strs watches = list_dir(root, 1);
        WearableWrapper *w = calloc(1, sizeof *w);
        w->WatchBackups = calloc(watches.n ? watches.n : 1, sizeof(SWearable));
        for (int i = 0; i < watches.n; i++) {
            char *p = path2(root, watches.v[i]);
            w->WatchBackups[i] = (SWearable){W(watches.v[i]), W(watches.v[i]), W(""), tree_size(p), IT_GalaxyWatchBackup, 1};
            free(p);
        }
        w->CountOfWatchBackups = watches.n;
        strs_free(&watches);
        cb(category, w, 1);
    } else {
        cb(category, NULL, files.n);
    }
    strs_free(&files);
    free(root);
}

/* The App waits for the main category (0) before it asks for the supported ones. */
EXPORT void LoadAllCategories(OnBnRCategoryDataLoaded cb) { cb(0, NULL, 0); }

EXPORT void GetSupportCategories(void)
{
    CategoryInfoWrapper *list = calloc(NCATS, sizeof *list);
    int32_t n = 0;
    int external = IsExternalMemoryExist();
    for (int i = 0; i < NCATS; i++) {
        const category_t *c = &CATS[i];
        if (c->category >= 12 && !external) continue;
        strs files = category_files(c);
        CategoryInfoWrapper *w = &list[n++];
        w->_category = c->category;
        w->_bIsExternal = c->category >= 12;
        w->_strCategoryName = W(c->name);
        w->_iconResource = W(c->icon);
        w->_vtItem = calloc(1, sizeof(int32_t));
        w->_vtItem[0] = c->item_type;
        w->countOfItem = files.n > 0;
        w->_bChecked = files.n > 0;
        strs_free(&files);
    }
    status(ST_SupportedItems, list, &n);
}

/* ---------------------------------------------------------------- backup folders: manifest and history */

#define MANIFEST "backupHistoryInfo.xml"

static char *xml_escape(const char *s)
{
    size_t n = 0;
    for (const char *p = s; *p; p++) n += (*p == '&' || *p == '"' || *p == '<' || *p == '>') ? 6 : 1;
    char *out = malloc(n + 1), *o = out;
    for (const char *p = s; *p; p++) {
        const char *e = *p == '&' ? "&amp;" : *p == '"' ? "&quot;" : *p == '<' ? "&lt;" : *p == '>' ? "&gt;" : NULL;
        if (e) { strcpy(o, e); o += strlen(e); } else *o++ = *p;
    }
    *o = 0;
    return out;
}

/* The value of name="..." in an XML line, unescaped; NULL when absent. */
static char *xml_attr(const char *line, const char *name)
{
    char *key = fmt(" %s=\"", name), *p = strstr(line, key);
    size_t kl = strlen(key);
    free(key);
    if (!p) return NULL;
    p += kl;
    const char *end = strchr(p, '"');
    if (!end) return NULL;
    char *out = calloc(end - p + 1, 1), *o = out;
    static const char *from[] = {"&amp;", "&quot;", "&lt;", "&gt;"}, to[] = "&\"<>";
    while (p < end) {
        int done = 0;
        for (int i = 0; i < 4 && !done; i++)
            if (!strncmp(p, from[i], strlen(from[i]))) { *o++ = to[i]; p += strlen(from[i]); done = 1; }
        if (!done) *o++ = *p++;
    }
    return out;
}

/* One backed-up file: its category, path below the category folder, size and time. */
typedef struct { int category; char *path; long long size; long long time; } entry_t;
typedef struct { char *name, *date, *model; entry_t *v; int n, cap; } manifest_t;

static void manifest_add(manifest_t *m, int category, const char *path, long long size, long long t)
{
    if (m->n == m->cap) { m->cap = m->cap ? m->cap * 2 : 32; m->v = realloc(m->v, m->cap * sizeof(entry_t)); }
    m->v[m->n++] = (entry_t){category, strdup(path), size, t};
}

static int manifest_load(const char *folder, manifest_t *m)
{
    memset(m, 0, sizeof *m);
    char *p = path2(folder, MANIFEST), *s = read_text(p), *save = NULL;
    free(p);
    if (!s) return 0;
    for (char *line = strtok_r(s, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
        if (strstr(line, "<Backup ")) {
            m->name = xml_attr(line, "Name");
            m->date = xml_attr(line, "Date");
            m->model = xml_attr(line, "Model");
        } else if (strstr(line, "<Item ")) {
            char *c = xml_attr(line, "Category"), *path = xml_attr(line, "Path"), *size = xml_attr(line, "Size"), *t = xml_attr(line, "Time");
            if (c && path) manifest_add(m, atoi(c), path, size ? atoll(size) : 0, t ? atoll(t) : 0);
            free(c); free(path); free(size); free(t);
        }
    }
    free(s);
    if (!m->name) m->name = strdup(base_name(folder));
    if (!m->date) m->date = strdup("");
    if (!m->model) m->model = strdup("");
    return 1;
}

static void manifest_save(const char *folder, manifest_t *m)
{
    char *p = path2(folder, MANIFEST);
    FILE *f = fopen(p, "wb");
    char *n = xml_escape(m->name), *d = xml_escape(m->date), *mo = xml_escape(m->model);
    fprintf(f, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Backup Name=\"%s\" Date=\"%s\" Model=\"%s\">\n", n, d, mo);
    for (int i = 0; i < m->n; i++) {
        char *e = xml_escape(m->v[i].path);
        fprintf(f, "<Item Category=\"%d\" Size=\"%lld\" Time=\"%lld\" Path=\"%s\"/>\n", m->v[i].category, m->v[i].size, m->v[i].time, e);
        free(e);
    }
    fputs("</Backup>\n", f);
    fclose(f);
    free(n); free(d); free(mo); free(p);
}

static void manifest_free(manifest_t *m)
{
    for (int i = 0; i < m->n; i++) free(m->v[i].path);
    free(m->v); free(m->name); free(m->date); free(m->model);
    memset(m, 0, sizeof *m);
}

static int manifest_count(manifest_t *m, int category, uint64_t *size)
{
    int n = 0;
    for (int i = 0; i < m->n; i++) if (m->v[i].category == category) { n++; if (size) *size += m->v[i].size; }
    return n;
}

/* history.txt: one backup folder a line. */
static pthread_mutex_t history_lock = PTHREAD_MUTEX_INITIALIZER;

static strs history_load(void)
{
    strs l = {0};
    char *p = stub_path("history.txt"), *s = read_text(p), *save = NULL;
    for (char *line = s ? strtok_r(s, "\n", &save) : NULL; line; line = strtok_r(NULL, "\n", &save))
        if (*line && !strs_has(&l, line)) strs_add(&l, strdup(line));
    free(s);
    free(p);
    return l;
}

static void history_save(strs *l)
{
    char *d = stub_dir(), *p = path2(d, "history.txt");
    mkdirs(d);
    FILE *f = fopen(p, "wb");
    for (int i = 0; f && i < l->n; i++) fprintf(f, "%s\n", l->v[i]);
    if (f) fclose(f);
    free(p);
    free(d);
}

static SBackupDataInfo backup_info(const char *folder, manifest_t *m)
{
    SBackupDataInfo info;
    memset(&info, 0, sizeof info);
    info.Path = W(folder);
    info.Name = W(m->name);
    info.Date = W(m->date);
    info.DataMode = W("SSM");
    info.UserInputName = W(m->model);
    info.DataType = 1;
    return info;
}

/* ---------------------------------------------------------------- zip through the core */

static int zip_folder(const char *dst, const char *root, strs *files)
{
    if (!zip_cb || !files->n) return 0;
    char *dir = strdup(dst), *slash = strrchr(dir, '/');
    if (slash) { *slash = 0; mkdirs(dir); }
    free(dir);
    ZipRequestInfo r = {W(dst), W(root), calloc(files->n, sizeof(BasicString)), files->n};
    for (int i = 0; i < files->n; i++) r.List[i].Data = W(files->v[i]);
    int ok = zip_cb(1, &r);
    for (int i = 0; i < files->n; i++) free(r.List[i].Data);
    free(r.List); free(r.DstPath); free(r.RootPath);
    return ok;
}

static int unzip_to(const char *src, const char *dst)
{
    if (!zip_cb || !is_file(src)) return 0;
    UnzipRequestInfo r = {W(src), W(dst)};
    int ok = zip_cb(2, &r);
    free(r.SrcPath); free(r.DstPath);
    return ok;
}

/* ---------------------------------------------------------------- backup */

static struct {
    char *base, *watch_ids;
    int *items, n_items;
    strs files; int *file_cats;
    int *storage_items, *storage_types, n_storage;
    strs apks;
    double since;
    char *last_folder;
} backup;

static int selected_item(int item) { for (int i = 0; i < backup.n_items; i++) if (backup.items[i] == item) return 1; return 0; }

static int storage_selected(const category_t *c)
{
    for (int i = 0; i < backup.n_storage; i++)
        if (backup.storage_items[i] == c->item_type && (backup.storage_types[i] == (c->category >= 12) || backup.storage_types[i] == 2)) return 1;
    return c->category < 12 && !backup.n_storage;
}

EXPORT B4 BeforeStartBackup(const w16 *path, const BnRSelectedItem *items, int32_t n_items, int32_t contact_save_type,
                            MessagePeriodsItem period, const SFile *files, int32_t n_files, const BnRMediaStorageType *storage,
                            int32_t n_storage, const ApkListWrapper *apks, int32_t n_apks, const SecurefolderCategoryItem *secure,
                            int32_t n_secure, const AdaptiveItem *adaptive, int32_t n_adaptive, const w16 *watch_ids)
{
    (void)contact_save_type; (void)secure; (void)n_secure; (void)adaptive; (void)n_adaptive;
    pthread_mutex_lock(&bnr_lock);
    free(backup.base); free(backup.watch_ids); free(backup.items); free(backup.file_cats);
    free(backup.storage_items); free(backup.storage_types);
    strs_free(&backup.files); strs_free(&backup.apks);
    backup.base = U(path);
    backup.watch_ids = U(watch_ids);
    backup.n_items = n_items;
    backup.items = calloc(n_items + 1, sizeof(int));
    for (int i = 0; i < n_items; i++) backup.items[i] = items[i].ItemType;
    backup.file_cats = calloc(n_files + 1, sizeof(int));
    for (int i = 0; i < n_files; i++) { strs_add(&backup.files, U(files[i]._fileInfo.FilePath)); backup.file_cats[i] = files[i]._category; }
    backup.n_storage = n_storage;
    backup.storage_items = calloc(n_storage + 1, sizeof(int));
    backup.storage_types = calloc(n_storage + 1, sizeof(int));
    for (int i = 0; i < n_storage; i++) { backup.storage_items[i] = storage[i].ItemType; backup.storage_types[i] = storage[i].StorageType; }
    for (int i = 0; i < n_apks; i++) strs_add(&backup.apks, U(apks[i].ApkPkgName));
    backup.since = period.CalcTime;
    bnr_cancelled = 0;
    pthread_mutex_unlock(&bnr_lock);
    return backup.base[0] != 0;
}

/* The files of a category that the selection takes, relative to its folder. */
static strs chosen_files(const category_t *c, const char *root)
{
    strs all = category_files(c), out = {0};
    int picked_files = 0;
    for (int i = 0; i < backup.files.n; i++) if (backup.file_cats[i] == c->category) picked_files = 1;
    for (int i = 0; i < all.n; i++) {
        char *abs = path2(root, all.v[i]), *name = stem(base_name(all.v[i])), *top = strdup(all.v[i]), *slash = strchr(top, '/');
        if (slash) *slash = 0;
        int take;
        if (c->media)
            take = picked_files ? strs_has(&backup.files, abs) : selected_item(c->item_type) && storage_selected(c);
        else if (c->item_type == IT_Message)
            take = selected_item(c->item_type) && file_mtime(abs) >= (time_t)backup.since;
        else if (c->item_type == IT_Application)
            take = selected_item(c->item_type) && (!backup.apks.n || strs_has(&backup.apks, name));
        else if (c->item_type == IT_GalaxyWatchBackup)
            take = selected_item(c->item_type) && (!*backup.watch_ids || strstr(backup.watch_ids, top));
        else
            take = selected_item(c->item_type);
        if (take) strs_add(&out, strdup(all.v[i]));
        free(abs); free(name); free(top);
    }
    strs_free(&all);
    return out;
}

static void item_status(int action, int current, int total, const category_t *c, const char *file)
{
    BnRItemStatusInfo info = {action, current, total, W(c->name), W(file ? file : ""), c->item_type, (b1)c->media, 0};
    status(ST_ItemStatus, &info, NULL);
    free(info.strResID);
    free(info.strCurrentFileNameTransfer);
}

static void progress(int done, int total)
{
    BnRProgressChangedInfo p = {(uint64_t)done, (uint64_t)total, 0, 0, (uint32_t)(total ? done * 100 / total : 100)};
    BnRTimeLeftInfo left = {(uint64_t)(total - done)};
    status(ST_Progress, &p, NULL);
    status(ST_TimeLeft, &left, NULL);
}

static void *backup_thread(void *arg)
{
    char *folder = arg;
    int32_t action = ACT_Backup, n = 0;
    status(ST_StartProgress, &action, NULL);
    BackupItemResult *results = calloc(NCATS, sizeof *results);
    kv dev = device_file();
    manifest_t m = {0};
    m.model = strdup(kv_get(&dev, "ModelName", ""));
    m.name = strdup(base_name(folder));
    m.date = now_text(time(NULL));
    kv_free(&dev);
    for (int i = 0; i < NCATS && !cancelled(); i++) {
        const category_t *c = &CATS[i];
        char *root = phone_path(c->folder);
        strs files = chosen_files(c, root);
        if (files.n || (!c->media && selected_item(c->item_type))) {
            BackupItemResult *r = &results[n++];
            r->itemType = c->item_type;
            r->itemCategory = c->category;
            r->strErrorCode = W("");
            item_status(ACT_Backup, files.n, files.n, c, files.n ? files.v[files.n - 1] : NULL);
            char *arch = archive_name(c), *dst = path2(folder, arch);
            if (!files.n) {
                r->bnrStatus = STATUS_NODATA;
            } else if (zip_folder(dst, root, &files)) {
                r->bnrStatus = STATUS_SUCCESS;
                r->nItemCount = files.n;
                r->fileSize = files_size(root, &files);
                for (int f = 0; f < files.n; f++) {
                    char *p = path2(root, files.v[f]);
                    manifest_add(&m, c->category, files.v[f], file_size(p), file_mtime(p));
                    free(p);
                }
            } else {
                r->bnrStatus = STATUS_FAIL;
                r->error = 1;
            }
            free(arch);
            free(dst);
        }
        progress(i + 1, NCATS);
        strs_free(&files);
        free(root);
    }
    if (cancelled()) {
        remove_tree(folder);
        status(ST_Failed, NULL, NULL);
    } else {
        mkdirs(folder);
        manifest_save(folder, &m);
        pthread_mutex_lock(&history_lock);
        strs h = history_load();
        strs_add(&h, strdup(folder));
        history_save(&h);
        strs_free(&h);
        pthread_mutex_unlock(&history_lock);
        pthread_mutex_lock(&bnr_lock);
        free(backup.last_folder);
        backup.last_folder = strdup(folder);
        pthread_mutex_unlock(&bnr_lock);
        status(ST_BackupCompleted, results, &n);
        SBackupDataInfo info = backup_info(folder, &m);
        status(ST_BackupHistory, &info, NULL);
    }
    manifest_free(&m);
    free(results);
    free(folder);
    return NULL;
}

/* Makes <backup folder>/<model>_<time>, returns it and backs up into it from another thread. */
EXPORT w16 *StartBackup(void)
{
    kv dev = device_file();
    char stamp[32];
    time_t now = time(NULL);
    strftime(stamp, sizeof stamp, "%Y%m%d_%H%M%S", localtime(&now));
    const char *model = kv_get(&dev, "ModelName", "");
    char *folder = fmt("%s/%s_%s", backup.base ? backup.base : ".", *model ? model : "Phone", stamp);
    kv_free(&dev);
    mkdirs(folder);
    w16 *out = bstr(folder);
    pthread_t t;
    pthread_create(&t, NULL, backup_thread, folder);
    pthread_detach(t);
    return out;
}

EXPORT void BnRCancel(void)
{
    pthread_mutex_lock(&bnr_lock);
    bnr_cancelled = 1;
    bnr_held = 0; /* a cancel ends a held job and releases the hold */
    pthread_cond_broadcast(&bnr_cond);
    pthread_mutex_unlock(&bnr_lock);
}
EXPORT void HoldBnRService(void) { pthread_mutex_lock(&bnr_lock); bnr_held = 1; pthread_mutex_unlock(&bnr_lock); }
EXPORT void RestartBnRService(void)
{
    pthread_mutex_lock(&bnr_lock);
    bnr_held = 0;
    pthread_cond_broadcast(&bnr_cond);
    pthread_mutex_unlock(&bnr_lock);
}
EXPORT void ResetEventAndContinue(void) { RestartBnRService(); }
EXPORT void SkipSecureFolder(void) {}
EXPORT void SendPcBnRDone(void) {}
EXPORT void ChangeBackupFolderPath(const w16 *path) { pthread_mutex_lock(&bnr_lock); free(backup.base); backup.base = U(path); pthread_mutex_unlock(&bnr_lock); }
EXPORT void SetMapResourceTemp(const void *items, int32_t n) { (void)items; (void)n; }
EXPORT void LoadThumbnail(const w16 *type, const IsAppListFileInfo *files, int32_t n, const w16 *target)
{
    (void)type; (void)target;
    status(ST_Thumbnail, (void *)files, &n);
}

/* After a backup: 0 lists its apps, 1 the locked items (none here), 2 the big folders (none here). */
EXPORT void GetBackupResultInfo(int32_t type, OnBnRBackupResultInfo cb)
{
    if (type == 0) {
        manifest_t m;
        int n = 0;
        CategoryApplicationItemInfo *apps = NULL;
        if (backup.last_folder && manifest_load(backup.last_folder, &m)) {
            apps = calloc(m.n + 1, sizeof *apps);
            for (int i = 0; i < m.n; i++)
                if (m.v[i].category == 4) {
                    char *name = stem(base_name(m.v[i].path));
                    apps[n++] = (CategoryApplicationItemInfo){IT_Application, W(name), 1, (uint64_t)m.v[i].size, W("")};
                    free(name);
                }
            manifest_free(&m);
        }
        cb(type, apps, n);
    } else if (type == 2) {
        BigFolderWrapper none = {0};
        cb(type, &none, 1);
    } else {
        cb(type, NULL, 0);
    }
}

/* ---------------------------------------------------------------- restore: what a backup holds */

EXPORT void SetRestoreSelectionHandler(OnRestoreSelectionCallback cb) { selection_cb = cb; }
static void selection(int type, void *data, void *items, int32_t n) { if (selection_cb) selection_cb(type, data, items, n); }

/* The backups in history.txt whose folder still holds a manifest. */
EXPORT void LoadBackupDataList(void)
{
    pthread_mutex_lock(&history_lock);
    strs h = history_load();
    pthread_mutex_unlock(&history_lock);
    SBackupDataInfo *list = calloc(h.n + 1, sizeof *list);
    int n = 0;
    for (int i = 0; i < h.n; i++) {
        manifest_t m;
        if (!manifest_load(h.v[i], &m)) continue;
        list[n++] = backup_info(h.v[i], &m);
        manifest_free(&m);
    }
    selection(1, NULL, list, n);
    strs_free(&h);
}

/* Adds a backup folder to the history: 0 added, 1 already there, 2 holds no backup. */
EXPORT void AddBackupHistoryInFolder(const w16 *path)
{
    char *folder = U(path);
    size_t len = strlen(folder);
    while (len > 1 && folder[len - 1] == '/') folder[--len] = 0;
    SBackupDataInfoWrapper r;
    memset(&r, 0, sizeof r);
    manifest_t m;
    if (!manifest_load(folder, &m)) {
        r.BackupData.Path = W(folder);
        r.Status = 2;
        r.ErrorMessage = W("No backup data in this folder");
    } else {
        r.BackupData = backup_info(folder, &m);
        pthread_mutex_lock(&history_lock);
        strs h = history_load();
        if (strs_has(&h, folder)) {
            r.Status = 1;
        } else {
            strs_add(&h, strdup(folder));
            history_save(&h);
        }
        strs_free(&h);
        pthread_mutex_unlock(&history_lock);
        r.ErrorMessage = W("");
        manifest_free(&m);
    }
    selection(2, &r, NULL, 0);
    free(folder);
}

/* "a;b;" leave the history. */
EXPORT void RemoveBackupDataItem(const w16 *paths)
{
    char *s = U(paths), *save = NULL;
    pthread_mutex_lock(&history_lock);
    strs h = history_load(), keep = {0}, gone = {0};
    for (char *p = strtok_r(s, ";", &save); p; p = strtok_r(NULL, ";", &save)) strs_add(&gone, strdup(p));
    for (int i = 0; i < h.n; i++) if (!strs_has(&gone, h.v[i])) strs_add(&keep, strdup(h.v[i]));
    history_save(&keep);
    pthread_mutex_unlock(&history_lock);
    strs_free(&h); strs_free(&keep); strs_free(&gone);
    free(s);
}

/* Media on the card is shown with the phone's category of the same kind. */
static int shown_category(int category) { return category >= 12 ? category - 4 : category; }

EXPORT int32_t FillBackupData(const w16 *path)
{
    char *folder = U(path);
    manifest_t m;
    if (!manifest_load(folder, &m)) { free(folder); return 4; }
    SCategoryItemInfo *cats = calloc(NCATS, sizeof *cats);
    SCategoryItemDataWrapper data;
    memset(&data, 0, sizeof data);
    data.BnRSupportedItems = calloc(NCATS, sizeof(int32_t));
    data.Wearables = calloc(1, sizeof(WearableWrapper));
    data.Settings = calloc(1, sizeof(SettingsWrapper));
    data.Multimedias = calloc(NCATS, sizeof(SMediaItemWrapper));
    int n = 0;
    for (int i = 0; i < NCATS; i++) {
        const category_t *c = &CATS[i];
        if (c->category >= 12) continue;
        uint64_t size = 0, external = 0;
        int count = manifest_count(&m, c->category, &size);
        if (c->media) count += manifest_count(&m, c->category + 4, &external);
        if (!count) continue;
        cats[n++] = (SCategoryItemInfo){c->category, count, 0, size, external, 1, W("")};
        data.BnRSupportedItems[data.BnRSupportedItemsCount++] = c->item_type;

        strs files = {0};
        long long *sizes = calloc(m.n + 1, sizeof(long long)), *times = calloc(m.n + 1, sizeof(long long));
        for (int e = 0; e < m.n; e++)
            if (shown_category(m.v[e].category) == c->category) {
                sizes[files.n] = m.v[e].size;
                times[files.n] = m.v[e].time;
                strs_add(&files, strdup(m.v[e].path));
            }
        if (c->category == 1) {
            data.ContactAccounts = calloc(1, sizeof(SContactItem));
            data.ContactAccounts[0] = (SContactItem){W("Phone"), count, size, 1};
            data.ContactAccountsCount = 1;
        } else if (c->item_type == IT_Message) {
            data.MessagePeriods = message_periods(times, sizes, files.n, time(NULL));
            data.MessagePeriodsCount = 6;
        } else if (c->item_type == IT_Application) {
            data.Applications = calloc(files.n, sizeof(ApplicationWrapper));
            for (int f = 0; f < files.n; f++) data.Applications[f] = app_wrapper(files.v[f], sizes[f], files.v[f]);
            data.ApplicationsCount = files.n;
        } else if (c->item_type == IT_GalaxyWatchBackup) {
            strs watches = {0};
            for (int f = 0; f < files.n; f++) {
                char *top = strdup(files.v[f]), *slash = strchr(top, '/');
                if (slash) *slash = 0;
                if (!strs_has(&watches, top)) strs_add(&watches, top); else free(top);
            }
            data.Wearables->WatchBackups = calloc(watches.n + 1, sizeof(SWearable));
            for (int w = 0; w < watches.n; w++)
                data.Wearables->WatchBackups[w] = (SWearable){W(watches.v[w]), W(watches.v[w]), W(""), 0, IT_GalaxyWatchBackup, 1};
            data.Wearables->CountOfWatchBackups = watches.n;
            strs_free(&watches);
        } else if (c->item_type == IT_Configuration) {
            data.Settings->Global = calloc(files.n, sizeof(SSettings));
            for (int f = 0; f < files.n; f++) {
                char *name = stem(base_name(files.v[f]));
                data.Settings->Global[f] = (SSettings){W(name), W(""), (uint64_t)sizes[f], IT_Configuration, 1};
                free(name);
            }
            data.Settings->CountOfGlobal = files.n;
        } else if (c->media) {
            /* The card's files keep their own category, which tells the restore which archive holds them. */
            SMediaItemWrapper *w = &data.Multimedias[data.MultimediasCount++];
            w->Category = c->category;
            int k = 0;
            for (int card = 0; card < 2; card++) {
                const category_t *from = cat_by_number(c->category + 4 * card);
                strs part = {0};
                long long *ps = calloc(m.n + 1, sizeof(long long)), *pt = calloc(m.n + 1, sizeof(long long));
                for (int e = 0; e < m.n; e++)
                    if (m.v[e].category == from->category) { ps[part.n] = m.v[e].size; pt[part.n] = m.v[e].time; strs_add(&part, strdup(m.v[e].path)); }
                char *arch = archive_name(from), *abs = path2(folder, arch);
                int nf = 0;
                SFolderWrapper *fw = media_folders(from, NULL, &part, ps, pt, abs, &nf);
                w->MediaData = realloc(w->MediaData, (k + nf + 1) * sizeof(SFolderWrapper));
                memcpy(w->MediaData + k, fw, nf * sizeof(SFolderWrapper));
                k += nf;
                free(fw); free(arch); free(abs); free(ps); free(pt);
                strs_free(&part);
            }
            w->CountOfData = k;
        }
        free(sizes);
        free(times);
        strs_free(&files);
    }
    selection(0, &data, cats, n);
    manifest_free(&m);
    free(folder);
    return 0;
}

EXPORT w16 *LoadSupportFiles4FindFile(void) { return bstr("spbm, vcf, csv"); }

static const char *extension(const char *p) { const char *d = strrchr(p, '.'); return d && !strchr(d, '/') ? d + 1 : ""; }

/* Splits one CSV line (quotes allowed) into fields. */
static strs csv_fields(const char *line)
{
    strs out = {0};
    const char *p = line;
    for (;;) {
        char *field = calloc(strlen(p) + 1, 1), *o = field;
        if (*p == '"') {
            for (p++; *p && !(*p == '"' && p[1] != '"'); p++) { if (*p == '"') p++; *o++ = *p; }
            if (*p == '"') p++;
        }
        while (*p && *p != ',' && *p != '\r' && *p != '\n') *o++ = *p++;
        strs_add(&out, field);
        if (*p != ',') break;
        p++;
    }
    return out;
}

/* A file chosen for restore: .spbm and .vcf hold contacts, .csv is read for its header. */
EXPORT void LoadManualFileInfo(const w16 *path)
{
    char *file = U(path), *dir = strdup(file), *slash = strrchr(dir, '/');
    if (slash) *slash = 0; else strcpy(dir, ".");
    const char *ext = extension(file);
    int csv = !strcasecmp(ext, "csv");
    char *saved = now_text(file_mtime(file));
    SManualRestoreInfo info = {W(dir), W(base_name(file)), W(saved), csv ? IT_I_CSV : IT_Contact};
    selection(3, &info, NULL, 0);
    if (csv) {
        char *text = read_text(file), *nl = text ? strchr(text, '\n') : NULL;
        if (nl) *nl = 0;
        strs head = text && *text ? csv_fields(text) : (strs){0};
        BnRCSVFileInfoWrapper w = {head.n ? 0 : 1, head.n, calloc(head.n + 1, sizeof(BasicString))};
        for (int i = 0; i < head.n; i++) w.csvHeader[i].Data = W(head.v[i]);
        status(ST_CSVInfo, &w, NULL);
        for (int i = 0; i < head.n; i++) free(w.csvHeader[i].Data);
        free(w.csvHeader);
        strs_free(&head);
        free(text);
    }
    free(info.Path); free(info.Name); free(info.SavedTime);
    free(saved); free(dir); free(file);
}

/* Appends the FN, TEL and EMAIL values of each vCard in text as rows. */
static void vcards_to_csv(const char *text, FILE *out)
{
    char *s = strdup(text), *save = NULL, *fields[3] = {0};
    static const char *keys[3] = {"FN", "TEL", "EMAIL"};
    for (char *line = strtok_r(s, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
        char *cr = strchr(line, '\r');
        if (cr) *cr = 0;
        if (!strncasecmp(line, "END:VCARD", 9)) {
            for (int i = 0; i < 3; i++) { fprintf(out, "%s\"%s\"", i ? "," : "", fields[i] ? fields[i] : ""); free(fields[i]); fields[i] = NULL; }
            fputc('\n', out);
            continue;
        }
        char *colon = strchr(line, ':');
        if (!colon) continue;
        for (int i = 0; i < 3; i++) {
            size_t k = strlen(keys[i]);
            if (!strncasecmp(line, keys[i], k) && (line[k] == ':' || line[k] == ';') && !fields[i]) fields[i] = strdup(colon + 1);
        }
    }
    for (int i = 0; i < 3; i++) free(fields[i]);
    free(s);
}

static char *temp_dir(const char *name)
{
    char *d = stub_dir(), *t = fmt("%s/tmp/%s_%d", d, name, (int)getpid());
    remove_tree(t);
    mkdirs(t);
    free(d);
    return t;
}

/* Writes the contacts of a .spbm or .vcf as CSV, headed with the list's texts for name, number and mail. */
EXPORT void SaveCSVFile(const w16 *source, const w16 *target, const StrResItem *list, int32_t n)
{
    char *src = U(source), *dst = U(target), *tmp = temp_dir("csv");
    static const char *ids[3] = {"MNU_DisplayName", "MNU_TelephoneNumber", "MNU_Email"};
    B4 ok = 0;
    FILE *out = fopen(dst, "wb");
    if (out) {
        for (int i = 0; i < 3; i++) {
            char *head = strdup(ids[i]);
            for (int k = 0; k < n; k++) {
                char *id = U(list[k].a);
                if (!strcmp(id, ids[i])) { free(head); head = U(list[k].b); }
                free(id);
            }
            fprintf(out, "%s\"%s\"", i ? "," : "", head);
            free(head);
        }
        fputc('\n', out);
        strs files = {0};
        if (!strcasecmp(extension(src), "vcf")) strs_add(&files, strdup(src));
        else if (unzip_to(src, tmp)) {
            strs rel = {0};
            walk(tmp, NULL, &rel);
            for (int i = 0; i < rel.n; i++) strs_add(&files, path2(tmp, rel.v[i]));
            strs_free(&rel);
        }
        for (int i = 0; i < files.n; i++) {
            char *text = read_text(files.v[i]);
            if (text) { vcards_to_csv(text, out); ok = 1; }
            free(text);
        }
        strs_free(&files);
        fclose(out);
    }
    status(ST_SaveCSV, &ok, NULL);
    remove_tree(tmp);
    free(tmp); free(src); free(dst);
}

EXPORT int32_t CheckWhatsApp(const w16 *folder) { (void)folder; return 0; }
EXPORT int32_t GetAppleCountLockedMemo(const w16 *folder) { (void)folder; return 0; }
EXPORT int32_t GetAppleCountVideoMemo(const w16 *folder) { (void)folder; return 0; }

/* ---------------------------------------------------------------- restore */

static struct {
    char *folder, *app_ids, *watch_ids;
    int *cats, n_cats;
    strs files; int *file_cats;
    double since;
    int one_file;
    char *manual_path;
    strs csv_fields_to; int *csv_columns;
} restore;

/* Whether id is one of the "a;b;" list. */
static int id_listed(const char *list, const char *id)
{
    char *all = fmt(";%s", list ? list : ""), *key = fmt(";%s;", id);
    int r = strstr(all, key) != NULL;
    free(all);
    free(key);
    return r;
}

static int has_manifest(const char *folder)
{
    char *p = path2(folder, MANIFEST);
    int r = is_file(p);
    free(p);
    return r;
}

EXPORT B4 BeforeStartRestore(const w16 *path, const int32_t *cats, int32_t n_cats, const int32_t *supported, int32_t n_supported,
                             const SContactItem *contacts, int32_t n_contacts, MessagePeriodsItem period, const int32_t *apps,
                             int32_t n_apps, const w16 *adaptive, const w16 *app_ids, const w16 *watch_ids, const int32_t *sub,
                             int32_t n_sub, const SFile *files, int32_t n_files, const int32_t *orig, int32_t n_orig, B4 one_file,
                             SManualRestoreInfo manual, const CSVMappingSetting *map, int32_t n_map)
{
    (void)supported; (void)n_supported; (void)contacts; (void)n_contacts; (void)apps; (void)n_apps; (void)adaptive;
    (void)sub; (void)n_sub; (void)orig; (void)n_orig;
    pthread_mutex_lock(&bnr_lock);
    free(restore.folder); free(restore.app_ids); free(restore.watch_ids); free(restore.cats); free(restore.file_cats);
    free(restore.manual_path); free(restore.csv_columns);
    strs_free(&restore.files); strs_free(&restore.csv_fields_to);
    restore.folder = U(path);
    restore.app_ids = U(app_ids);
    restore.watch_ids = U(watch_ids);
    restore.n_cats = n_cats;
    restore.cats = calloc(n_cats + 1, sizeof(int));
    memcpy(restore.cats, cats, n_cats * sizeof(int));
    restore.file_cats = calloc(n_files + 1, sizeof(int));
    for (int i = 0; i < n_files; i++) { strs_add(&restore.files, U(files[i]._fileInfo.FilePath)); restore.file_cats[i] = files[i]._category; }
    restore.since = period.CalcTime;
    restore.one_file = one_file;
    restore.manual_path = NULL;
    if (one_file && manual.Path && manual.Name) {
        char *d = U(manual.Path), *n = U(manual.Name);
        restore.manual_path = path2(d, n);
        free(d); free(n);
    }
    restore.csv_columns = calloc(n_map + 1, sizeof(int));
    for (int i = 0; i < n_map; i++) { strs_add(&restore.csv_fields_to, U(map[i].SSPHeaderItem)); restore.csv_columns[i] = map[i].CSVHeaderIndex; }
    bnr_cancelled = 0;
    pthread_mutex_unlock(&bnr_lock);
    return restore.one_file ? restore.manual_path && is_file(restore.manual_path) : has_manifest(restore.folder);
}

/* Copies what the restore takes of one archive's files (unzipped in tmp) to the phone. */
static int restore_files(const category_t *c, manifest_t *m, const char *tmp, uint64_t *size)
{
    int picked = 0, n = 0;
    for (int i = 0; i < restore.files.n; i++) if (restore.file_cats[i] == c->category) picked = 1;
    char *root = phone_path(c->folder);
    for (int e = 0; e < m->n; e++) {
        entry_t *it = &m->v[e];
        if (it->category != c->category) continue;
        char *name = stem(base_name(it->path)), *top = strdup(it->path), *slash = strchr(top, '/');
        if (slash) *slash = 0;
        int take = 1;
        if (c->media && picked) {
            take = 0;
            for (int i = 0; i < restore.files.n; i++) if (restore.file_cats[i] == c->category && !strcmp(restore.files.v[i], it->path)) take = 1;
        } else if (c->item_type == IT_Message) {
            take = it->time >= (long long)restore.since;
        } else if (c->item_type == IT_Application) {
            take = !restore.app_ids || !*restore.app_ids || id_listed(restore.app_ids, name);
        } else if (c->item_type == IT_GalaxyWatchBackup) {
            take = !restore.watch_ids || !*restore.watch_ids || id_listed(restore.watch_ids, top);
        }
        char *from = path2(tmp, it->path), *to = path2(root, it->path);
        if (take && copy_file(from, to)) {
            n++;
            *size += it->size;
        }
        free(from); free(to); free(name); free(top);
    }
    free(root);
    return n;
}

/* Contacts from a CSV file: one vCard a row, with each mapped column under its field's name. */
static int csv_to_vcards(const char *csv, const char *vcf)
{
    char *text = read_text(csv), *save = NULL;
    if (!text) return 0;
    FILE *out = fopen(vcf, "wb");
    int n = 0, first = 1;
    for (char *line = strtok_r(text, "\n", &save); out && line; line = strtok_r(NULL, "\n", &save)) {
        if (first) { first = 0; continue; }
        strs cols = csv_fields(line);
        fputs("BEGIN:VCARD\nVERSION:3.0\n", out);
        for (int i = 0; i < restore.csv_fields_to.n; i++) {
            int col = restore.csv_columns[i];
            if (col >= 0 && col < cols.n && *cols.v[col]) fprintf(out, "%s%s:%s\n", i ? "X-" : "FN;X-", restore.csv_fields_to.v[i], cols.v[col]);
        }
        fputs("END:VCARD\n", out);
        strs_free(&cols);
        n++;
    }
    if (out) fclose(out);
    free(text);
    return n;
}

/* The file picked in "restore from a file": its contacts join the phone's. */
static BackupItemResult restore_manual(const char *tmp)
{
    BackupItemResult r;
    memset(&r, 0, sizeof r);
    r.itemType = IT_Contact;
    r.itemCategory = 1;
    r.strErrorCode = W("");
    const char *file = restore.manual_path, *ext = extension(file);
    char *dir = phone_path("contacts"), *to = NULL;
    mkdirs(dir);
    char *name = stem(base_name(file));
    if (!strcasecmp(ext, "vcf")) {
        to = path2(dir, base_name(file));
        r.nItemCount = copy_file(file, to);
    } else if (!strcasecmp(ext, "csv")) {
        char *vcf = fmt("%s.vcf", name);
        to = path2(dir, vcf);
        r.nItemCount = csv_to_vcards(file, to);
        free(vcf);
    } else if (unzip_to(file, tmp)) {
        strs rel = {0};
        walk(tmp, NULL, &rel);
        for (int i = 0; i < rel.n; i++) {
            char *from = path2(tmp, rel.v[i]), *dst = path2(dir, rel.v[i]);
            r.nItemCount += copy_file(from, dst);
            free(from); free(dst);
        }
        strs_free(&rel);
    }
    r.fileSize = file_size(file);
    r.bnrStatus = r.nItemCount ? STATUS_SUCCESS : STATUS_FAIL;
    free(dir); free(to); free(name);
    return r;
}

static void *restore_thread(void *arg)
{
    (void)arg;
    int32_t action = ACT_Restore, n = 0;
    status(ST_StartProgress, &action, NULL);
    BackupItemResult *results = calloc(NCATS + 1, sizeof *results);
    char *tmp = temp_dir("restore");
    manifest_t m = {0};
    if (restore.one_file) {
        results[n++] = restore_manual(tmp);
        progress(1, 1);
    } else if (manifest_load(restore.folder, &m)) {
        for (int k = 0; k < restore.n_cats && !cancelled(); k++) {
            const category_t *c = cat_by_number(restore.cats[k]);
            if (!c) continue;
            BackupItemResult *r = &results[n++];
            r->itemType = c->item_type;
            r->itemCategory = c->category;
            r->strErrorCode = W("");
            /* Media restores the card's archive of the same kind as well. */
            for (int card = 0; card < (c->media ? 2 : 1); card++) {
                const category_t *from = card ? cat_by_number(c->category + 4) : c;
                char *arch = archive_name(from), *src = path2(restore.folder, arch), *part = fmt("%s/%d", tmp, from->category);
                if (manifest_count(&m, from->category, NULL) && unzip_to(src, part))
                    r->nItemCount += restore_files(from, &m, part, &r->fileSize);
                free(arch); free(src); free(part);
            }
            r->bnrStatus = r->nItemCount ? STATUS_SUCCESS : manifest_count(&m, c->category, NULL) ? STATUS_FAIL : STATUS_NODATA;
            item_status(ACT_Restore, r->nItemCount, r->nItemCount, c, NULL);
            progress(k + 1, restore.n_cats);
        }
        manifest_free(&m);
    }
    if (cancelled()) status(ST_Failed, NULL, NULL);
    else status(ST_RestoreCompleted, results, &n);
    remove_tree(tmp);
    free(tmp);
    free(results);
    return NULL;
}

EXPORT void StartRestore(void)
{
    pthread_t t;
    pthread_create(&t, NULL, restore_thread, NULL);
    pthread_detach(t);
}

EXPORT void InitBnRSupporter(OnBnRStatus cb) { bnr_cb = cb; }
EXPORT void StopBnRSupporter(B4 destroy) { (void)destroy; BnRCancel(); bnr_cb = NULL; }

/* ---------------------------------------------------------------- settings, log, notice, zip handler */

typedef struct { w16 *Resopnse, *LatestVersion, *DownloadUrl; b1 IsForce; w16 *Notice, *TimeStamp; b1 UseQuavilorDownloadLink; w16 *NoticePath; } SSPCVersionInfo;
typedef struct { w16 *BackupFolderLocation; b1 EncryptBackupData, IsShowEncryptBackupData, LastestSoftwarePreDownload, Withdrawal; int32_t EncryptedTextCase; } PreferenceSettingInterop;
_Static_assert(sizeof(SSPCVersionInfo) == 64, "SSPCVersionInfo");
_Static_assert(sizeof(PreferenceSettingInterop) == 16, "PreferenceSettingInterop");

typedef void (*OnLoadSetting)(int32_t type, void *result);
typedef void (*OnLoadNotice)(const SSPCVersionInfo *);
typedef void (*OnLoadPreferenceSetting)(const PreferenceSettingInterop *);

static OnLoadSetting setting_cb;
static pthread_mutex_t log_lock = PTHREAD_MUTEX_INITIALIZER;

EXPORT void InitEtcSupporter(void) {}
EXPORT void StopEtcSupporter(void) {}
EXPORT void RegisterExternalZipHandler(OnZipUnzip cb) { zip_cb = cb; }
EXPORT void InitAppSettings(OnLoadSetting cb) { setting_cb = cb; }

/* Type 0 is the backup folder. */
EXPORT void LoadAppSetting(int32_t type)
{
    if (!setting_cb || type != 0) return;
    char *folder = setting("DefaultFolder", "");
    BasicString s = {W(folder)};
    setting_cb(type, &s);
    free(s.Data);
    free(folder);
}

EXPORT void SendLogMessage(int32_t level, const w16 *message)
{
    static const char *LEVELS[] = {"Debug", "Info", "Warning", "Error", "Fatal"};
    char *text = U(message), *now = now_text(time(NULL)), *d = stub_dir(), *p = path2(d, "log.txt");
    pthread_mutex_lock(&log_lock);
    mkdirs(d);
    FILE *f = fopen(p, "ab");
    if (f) { fprintf(f, "%s [%s] %s\n", now, level >= 0 && level < 5 ? LEVELS[level] : "Info", text); fclose(f); }
    pthread_mutex_unlock(&log_lock);
    free(text); free(now); free(d); free(p);
}

/* Online when the network folder exists. */
EXPORT B4 IsNetWorkConnectionCheck(void)
{
    char *p = stub_path("network");
    int r = is_dir(p);
    free(p);
    return r;
}

EXPORT w16 *GetInstallPath(void)
{
    char *d = stub_dir();
    w16 *r = bstr(d);
    free(d);
    return r;
}

/* network/notice.txt's Key=Value lines; a silent call reports only a notice whose TimeStamp is new. */
static void *notice_thread(void *arg)
{
    intptr_t silent_cb = (intptr_t)arg;
    OnLoadNotice cb = (OnLoadNotice)(silent_cb & ~(intptr_t)1);
    char *p = stub_path("network/notice.txt");
    if (IsNetWorkConnectionCheck() && is_file(p)) {
        kv m = kv_load(p);
        char *seen = setting("NoticeSeen", "");
        const char *stamp = kv_get(&m, "TimeStamp", "");
        if (!(silent_cb & 1) || strcmp(seen, stamp)) {
            SSPCVersionInfo v = {W(kv_get(&m, "Response", "OK")), W(kv_get(&m, "LatestVersion", "")), W(kv_get(&m, "DownloadUrl", "")),
                                 (b1)atoi(kv_get(&m, "IsForce", "0")), W(kv_get(&m, "Notice", "")), W(stamp), 0,
                                 W(kv_get(&m, "NoticePath", p))};
            set_setting("NoticeSeen", stamp);
            cb(&v);
            free(v.Resopnse); free(v.LatestVersion); free(v.DownloadUrl); free(v.Notice); free(v.TimeStamp); free(v.NoticePath);
        }
        free(seen);
        kv_free(&m);
    }
    free(p);
    return NULL;
}

EXPORT void GetNotice(OnLoadNotice cb, B4 silent)
{
    pthread_t t;
    pthread_create(&t, NULL, notice_thread, (void *)((intptr_t)cb | (silent ? 1 : 0)));
    pthread_detach(t);
}

EXPORT void GetPreferenceSetting(OnLoadPreferenceSetting cb)
{
    char *folder = setting("DefaultFolder", ""), *enc = setting("EncryptBackupData", "0"), *show = setting("IsShowEncryptBackupData", "0"),
         *pre = setting("LastestSoftwarePreDownload", "0"), *wd = setting("Withdrawal", "0"), *text = setting("EncryptedTextCase", "0");
    PreferenceSettingInterop s = {W(folder), (b1)atoi(enc), (b1)atoi(show), (b1)atoi(pre), (b1)atoi(wd), atoi(text)};
    cb(&s);
    free(s.BackupFolderLocation);
    free(folder); free(enc); free(show); free(pre); free(wd); free(text);
}

EXPORT void SavePreferenceSetting(const PreferenceSettingInterop *s)
{
    char *folder = U(s->BackupFolderLocation), num[16];
    if (*folder) set_setting("DefaultFolder", folder);
    set_setting("EncryptBackupData", s->EncryptBackupData ? "1" : "0");
    set_setting("IsShowEncryptBackupData", s->IsShowEncryptBackupData ? "1" : "0");
    set_setting("LastestSoftwarePreDownload", s->LastestSoftwarePreDownload ? "1" : "0");
    set_setting("Withdrawal", s->Withdrawal ? "1" : "0");
    snprintf(num, sizeof num, "%d", s->EncryptedTextCase);
    set_setting("EncryptedTextCase", num);
    free(folder);
}

EXPORT void SetDefaultFolder(const w16 *folder)
{
    char *f = U(folder);
    set_setting("DefaultFolder", f);
    free(f);
}

EXPORT w16 *GetDefaultFolder(void)
{
    char *f = setting("DefaultFolder", "");
    w16 *r = bstr(f);
    free(f);
    return r;
}

/* ---------------------------------------------------------------- Outlook sync */

typedef struct { b1 bContactEnabled, bCalendarEnabled, bTaskEnabled, bToDoSupport; w16 *connectedDeviceName, *syncHistoryTime, *lastContactSyncTime, *lastCalendarSyncTime, *lastTaskSyncTime; } LastestSyncStatus;
typedef struct { w16 *strFolderName; int32_t numOfPIMsItem; w16 *strFolderPath; } OutlookFolderInfo;
typedef struct {
    b1 bEnabled, bAllChecked; OutlookFolderInfo *targetFolder; int32_t syncDirection, nOutlookFolders;
    OutlookFolderInfo *arrOutlookFolders; int32_t nSelectedFolders; OutlookFolderInfo *arrSelectedFolders;
} SyncItemWrapper;
typedef struct { SyncItemWrapper kinds[3]; } SyncUIStatusWrapper;
typedef struct { int32_t type; double percent; int32_t syncDirection; w16 *deviceName; b1 bFirstCalendarGroupProgress; } OutlookSyncProgressInfo;
typedef struct { int32_t storeType; uint32_t syncError; w16 *completeTime; } OutlookSyncResult;
typedef struct { int32_t numOfFields; BasicString *arrStrField; } SyncItemFieldsWrapper;
typedef struct { int32_t type; w16 *deviceName; b1 bPCtoDeviceOnewaySync; SyncItemFieldsWrapper fields, sourceData, targetData; } SyncConflictDataWrapper;
typedef struct { int32_t type; w16 *strProvider; } SyncMassDeletionWrapper;
_Static_assert(sizeof(LastestSyncStatus) == 48, "LastestSyncStatus");
_Static_assert(sizeof(SyncUIStatusWrapper) == 144, "SyncUIStatusWrapper");
_Static_assert(sizeof(OutlookSyncProgressInfo) == 40, "OutlookSyncProgressInfo");
_Static_assert(sizeof(SyncConflictDataWrapper) == 72, "SyncConflictDataWrapper");

typedef void (*OnOutlookSyncStatus)(int32_t status, void *arg, void *arg2);
typedef int32_t (*OnPopupRequest)(int32_t type, void *arg1, void *arg2);
typedef void (*OnOutlookFolderList)(const OutlookFolderInfo *, int32_t);

enum { SYNC_DEVICE_TO_PC = 1, SYNC_PC_TO_DEVICE = 2, SYNC_TWOWAY = 3 };
#define SYNC_CANCEL 0x80050302u

static OnOutlookSyncStatus outlook_cb;
static OnPopupRequest popup_cb;
static volatile int sync_cancelled;
static int arm_pc;
static const char *KIND_FOLDER[3] = {"contacts", "calendar", "tasks"}, *KIND_NAME[3] = {"Contact", "Calendar", "Task"};
static const int KIND_STORE[3] = {1, 3, 5};

/* A kind's settings as SaveSyncUISetting stored them. */
typedef struct { int enabled, all, direction; char *target; strs selected; } kind_setting;

static char *kind_key(int kind, const char *what) { return fmt("Sync%s%s", KIND_NAME[kind], what); }

static kind_setting kind_load(int kind)
{
    kind_setting k = {0};
    char *keys[5] = {kind_key(kind, "Enabled"), kind_key(kind, "All"), kind_key(kind, "Direction"), kind_key(kind, "Target"), kind_key(kind, "Folders")};
    char *v[5];
    for (int i = 0; i < 5; i++) v[i] = setting(keys[i], i == 2 ? "3" : "");
    k.enabled = atoi(v[0]);
    k.all = atoi(v[1]);
    k.direction = atoi(v[2]);
    k.target = strdup(v[3]);
    char *save = NULL;
    for (char *p = strtok_r(v[4], ";", &save); p; p = strtok_r(NULL, ";", &save)) strs_add(&k.selected, strdup(p));
    for (int i = 0; i < 5; i++) { free(keys[i]); free(v[i]); }
    return k;
}

static void kind_free(kind_setting *k) { free(k->target); strs_free(&k->selected); }

/* The folders of Outlook for a kind: outlook/<kind>/<folder>. */
static OutlookFolderInfo *outlook_folders(int kind, int *n)
{
    char *root = stub_path("outlook"), *dir = path2(root, KIND_FOLDER[kind]);
    strs names = list_dir(dir, 1);
    OutlookFolderInfo *out = calloc(names.n + 1, sizeof *out);
    for (int i = 0; i < names.n; i++) {
        char *p = path2(dir, names.v[i]);
        strs files = list_dir(p, 0);
        out[i] = (OutlookFolderInfo){W(names.v[i]), files.n, W(p)};
        strs_free(&files);
        free(p);
    }
    *n = names.n;
    strs_free(&names);
    free(dir);
    free(root);
    return out;
}

static OutlookFolderInfo folder_info(const char *path)
{
    strs files = list_dir(path, 0);
    OutlookFolderInfo f = {W(*path ? base_name(path) : ""), files.n, W(path)};
    strs_free(&files);
    return f;
}

/* The wrapper for the UI: every folder of each kind, and those selected in the settings. */
static SyncUIStatusWrapper ui_status(void)
{
    SyncUIStatusWrapper w;
    memset(&w, 0, sizeof w);
    for (int k = 0; k < 3; k++) {
        SyncItemWrapper *s = &w.kinds[k];
        kind_setting ks = kind_load(k);
        s->bEnabled = ks.enabled;
        s->bAllChecked = ks.all;
        s->syncDirection = ks.direction;
        s->arrOutlookFolders = outlook_folders(k, &s->nOutlookFolders);
        s->arrSelectedFolders = calloc(ks.selected.n + 1, sizeof(OutlookFolderInfo));
        for (int i = 0; i < ks.selected.n; i++)
            if (is_dir(ks.selected.v[i])) s->arrSelectedFolders[s->nSelectedFolders++] = folder_info(ks.selected.v[i]);
        s->targetFolder = calloc(1, sizeof(OutlookFolderInfo));
        *s->targetFolder = folder_info(is_dir(ks.target) ? ks.target : "");
        kind_free(&ks);
    }
    return w;
}

static int outlook_installed(void)
{
    char *p = stub_path("outlook");
    int r = is_dir(p);
    free(p);
    return r;
}

EXPORT void InitOutlookSupporter(OnOutlookSyncStatus status_cb, OnPopupRequest popup, const void *texts, int32_t n)
{
    (void)texts; (void)n;
    outlook_cb = status_cb;
    popup_cb = popup;
}
EXPORT void StopOutlookSupporter(void) { sync_cancelled = 1; outlook_cb = NULL; popup_cb = NULL; }
EXPORT void SetArmArchitecture(B4 arm) { arm_pc = arm; }
EXPORT void CancelOutlookSync(void) { sync_cancelled = 1; }
EXPORT void CompleteOutlookSync(void) {}

static char *device_name(void)
{
    kv m = device_file();
    char *name = strdup(device_status == EV_AllReady ? kv_get(&m, "ModelName", "") : "");
    kv_free(&m);
    return name;
}

EXPORT void UpdateSyncDeviceInfo(void)
{
    char *name = device_name();
    kv device = device_file();
    b1 todo = (b1)atoi(kv_get(&device, "ToDoSupport", "1"));
    kv_free(&device);
    char *keys[3] = {kind_key(0, "Last"), kind_key(1, "Last"), kind_key(2, "Last")}, *last[3], *enabled[3], *history = setting("SyncHistoryTime", "");
    for (int k = 0; k < 3; k++) {
        char *e = kind_key(k, "Enabled");
        last[k] = setting(keys[k], "");
        enabled[k] = setting(e, "");
        free(e);
    }
    LastestSyncStatus s = {(b1)atoi(enabled[0]), (b1)atoi(enabled[1]), (b1)atoi(enabled[2]), todo, W(name), W(history), W(last[0]), W(last[1]), W(last[2])};
    if (outlook_cb) outlook_cb(1, &s, NULL);
    free(s.connectedDeviceName); free(s.syncHistoryTime); free(s.lastContactSyncTime); free(s.lastCalendarSyncTime); free(s.lastTaskSyncTime);
    for (int k = 0; k < 3; k++) { free(keys[k]); free(last[k]); free(enabled[k]); }
    free(history);
    free(name);
}

EXPORT void InitOutlookFolders(void)
{
    if (!outlook_installed()) {
        if (popup_cb) popup_cb(1, NULL, NULL);
        return;
    }
    SyncUIStatusWrapper w = ui_status();
    if (outlook_cb) outlook_cb(2, &w, NULL);
}

EXPORT void GetOutlookFolderItemList(int32_t type, OnOutlookFolderList cb)
{
    int n = 0;
    OutlookFolderInfo *list = type >= 0 && type < 3 ? outlook_folders(type, &n) : NULL;
    cb(list, n);
    free(list);
}

static void kind_save(int kind, const SyncItemWrapper *s)
{
    char *keys[5] = {kind_key(kind, "Enabled"), kind_key(kind, "All"), kind_key(kind, "Direction"), kind_key(kind, "Target"), kind_key(kind, "Folders")};
    char num[16], *target = s->targetFolder ? U(s->targetFolder->strFolderPath) : strdup(""), *folders = strdup("");
    set_setting(keys[0], s->bEnabled ? "1" : "0");
    set_setting(keys[1], s->bAllChecked ? "1" : "0");
    snprintf(num, sizeof num, "%d", s->syncDirection);
    set_setting(keys[2], num);
    set_setting(keys[3], target);
    for (int i = 0; i < s->nSelectedFolders; i++) {
        char *p = U(s->arrSelectedFolders[i].strFolderPath), *joined = fmt("%s%s;", folders, p);
        free(folders);
        folders = joined;
        free(p);
    }
    set_setting(keys[4], folders);
    for (int i = 0; i < 5; i++) free(keys[i]);
    free(target);
    free(folders);
}

EXPORT void SaveSyncUISetting(SyncUIStatusWrapper w) { for (int k = 0; k < 3; k++) kind_save(k, &w.kinds[k]); }

/* Reads the folders again; the selections passed in are kept. */
EXPORT void ReloadOutlookFolders(SyncUIStatusWrapper w)
{
    SyncUIStatusWrapper out = w;
    for (int k = 0; k < 3; k++) out.kinds[k].arrOutlookFolders = outlook_folders(k, &out.kinds[k].nOutlookFolders);
    if (outlook_cb) outlook_cb(3, &out, NULL);
    for (int k = 0; k < 3; k++) free(out.kinds[k].arrOutlookFolders);
}

EXPORT void ResetSyncHistory(const w16 *filter)
{
    char *f = filter ? U(filter) : strdup("Contact;Calendar;Task;");
    for (int k = 0; k < 3; k++) {
        char *token = fmt("%s;", KIND_NAME[k]);
        if (strstr(f, token)) {
            char *name = fmt("synced_%s.txt", KIND_FOLDER[k]), *p = stub_path(name), *last = kind_key(k, "Last");
            unlink(p);
            set_setting(last, "");
            free(name); free(p); free(last);
        }
        free(token);
    }
    free(f);
}

static uint64_t text_hash(const char *path)
{
    char *s = read_text(path);
    uint64_t h = 1469598103934665603ULL;
    for (const char *p = s ? s : ""; *p; p++) h = (h ^ (unsigned char)*p) * 1099511628211ULL;
    free(s);
    return h;
}

static char *first_line(const char *path)
{
    char *s = read_text(path);
    if (!s) return strdup("");
    char *nl = strpbrk(s, "\r\n");
    if (nl) *nl = 0;
    return s;
}

static BasicString *fields(const char *a, const char *b)
{
    BasicString *f = calloc(2, sizeof *f);
    f[0].Data = W(a);
    f[1].Data = W(b);
    return f;
}

/* The user's choice for an item changed on both sides: 1 the phone's, 2 Outlook's, else neither. */
static int ask_conflict(int kind, const char *name, const char *device_path, const char *pc_path, const char *device)
{
    char *a = first_line(device_path), *b = first_line(pc_path);
    SyncConflictDataWrapper c = {KIND_STORE[kind], W(device), 0, {2, fields("Name", "Content")}, {2, fields(name, a)}, {2, fields(name, b)}};
    int r = popup_cb ? popup_cb(2, &c, NULL) : 0;
    free(a); free(b);
    return r;
}

typedef struct { strs names; uint64_t *hashes; } synced_t;

static synced_t synced_load(int kind)
{
    synced_t s = {{0}, NULL};
    char *name = fmt("synced_%s.txt", KIND_FOLDER[kind]), *p = stub_path(name), *text = read_text(p), *save = NULL;
    int cap = 0;
    for (char *line = text ? strtok_r(text, "\n", &save) : NULL; line; line = strtok_r(NULL, "\n", &save)) {
        char *tab = strchr(line, '\t');
        if (!tab) continue;
        *tab = 0;
        if (s.names.n == cap) { cap = cap ? cap * 2 : 16; s.hashes = realloc(s.hashes, cap * sizeof(uint64_t)); }
        s.hashes[s.names.n] = strtoull(tab + 1, NULL, 16);
        strs_add(&s.names, strdup(line));
    }
    free(text); free(p); free(name);
    return s;
}

static int synced_find(synced_t *s, const char *name) { for (int i = 0; i < s->names.n; i++) if (!strcmp(s->names.v[i], name)) return i; return -1; }

/* Where an item of Outlook is: the first selected folder holding it, else NULL. */
static char *pc_item(strs *folders, const char *name)
{
    for (int i = 0; i < folders->n; i++) {
        char *p = path2(folders->v[i], name);
        if (is_file(p)) return p;
        free(p);
    }
    return NULL;
}

enum { OP_NONE, OP_TO_PC, OP_TO_DEVICE, OP_DELETE_ON_DEVICE, OP_DELETE_ON_PC, OP_ASK };

/* Syncs one kind: the phone's folder against the selected Outlook folders. Returns the error (0 = done). */
static uint32_t sync_kind(int kind, const SyncItemWrapper *s, const char *device)
{
    kind_setting ks = {0};
    for (int i = 0; i < s->nSelectedFolders; i++) strs_add(&ks.selected, U(s->arrSelectedFolders[i].strFolderPath));
    char *target = s->targetFolder ? U(s->targetFolder->strFolderPath) : strdup("");
    if (!*target && ks.selected.n) { free(target); target = strdup(ks.selected.v[0]); }
    if (!*target) { kind_free(&ks); free(target); return 1; }
    if (!strs_has(&ks.selected, target)) strs_add(&ks.selected, strdup(target));
    char *device_dir = phone_path(KIND_FOLDER[kind]);
    mkdirs(device_dir);
    mkdirs(target);

    strs names = list_dir(device_dir, 0);
    for (int i = 0; i < ks.selected.n; i++) {
        strs pcs = list_dir(ks.selected.v[i], 0);
        for (int j = 0; j < pcs.n; j++) if (!strs_has(&names, pcs.v[j])) strs_add(&names, strdup(pcs.v[j]));
        strs_free(&pcs);
    }
    synced_t h = synced_load(kind);
    for (int i = 0; i < h.names.n; i++) if (!strs_has(&names, h.names.v[i])) strs_add(&names, strdup(h.names.v[i]));

    int *ops = calloc(names.n + 1, sizeof(int)), on_device = 0, on_pc = 0, deleted_on_pc = 0, deleted_on_device = 0;
    for (int i = 0; i < names.n; i++) {
        char *d = path2(device_dir, names.v[i]), *p = pc_item(&ks.selected, names.v[i]);
        int in_d = is_file(d), in_p = p != NULL, hi = synced_find(&h, names.v[i]);
        uint64_t hd = in_d ? text_hash(d) : 0, hp = in_p ? text_hash(p) : 0, hh = hi >= 0 ? h.hashes[hi] : 0;
        on_device += in_d;
        on_pc += in_p;
        if (s->syncDirection == SYNC_DEVICE_TO_PC) ops[i] = in_d ? (in_p && hd == hp ? OP_NONE : OP_TO_PC) : in_p ? OP_DELETE_ON_PC : OP_NONE;
        else if (s->syncDirection == SYNC_PC_TO_DEVICE) ops[i] = in_p ? (in_d && hd == hp ? OP_NONE : OP_TO_DEVICE) : in_d ? OP_DELETE_ON_DEVICE : OP_NONE;
        else if (in_d && in_p) ops[i] = hd == hp ? OP_NONE : hi >= 0 && hd == hh ? OP_TO_DEVICE : hi >= 0 && hp == hh ? OP_TO_PC : OP_ASK;
        else if (in_d) ops[i] = hi >= 0 && hd == hh ? OP_DELETE_ON_DEVICE : OP_TO_PC;
        else if (in_p) ops[i] = hi >= 0 && hp == hh ? OP_DELETE_ON_PC : OP_TO_DEVICE;
        deleted_on_pc += ops[i] == OP_DELETE_ON_DEVICE;
        deleted_on_device += ops[i] == OP_DELETE_ON_PC;
        free(d);
        free(p);
    }

    /* Most of one side deleted: the user applies it (0), syncs everything back instead (1) or stops (2). */
    uint32_t error = 0;
    int many_device = deleted_on_pc >= 2 && deleted_on_pc * 2 > on_device, many_pc = deleted_on_device >= 2 && deleted_on_device * 2 > on_pc;
    if ((many_device || many_pc) && popup_cb) {
        const char *provider = many_device && many_pc ? "BOTH" : many_device ? "PC Provider" : "Device Provider";
        SyncMassDeletionWrapper m = {KIND_STORE[kind], W(provider)};
        int answer = popup_cb(3, &m, NULL);
        free(m.strProvider);
        if (answer == 2) error = SYNC_CANCEL;
        for (int i = 0; answer == 1 && i < names.n; i++)
            ops[i] = ops[i] == OP_DELETE_ON_DEVICE ? OP_TO_PC : ops[i] == OP_DELETE_ON_PC ? OP_TO_DEVICE : ops[i];
    }

    FILE *out = NULL;
    char *hist_name = fmt("synced_%s.txt", KIND_FOLDER[kind]), *hist = stub_path(hist_name);
    if (!error) out = fopen(hist, "wb");
    for (int i = 0; !error && i < names.n; i++) {
        if (sync_cancelled) { error = SYNC_CANCEL; break; }
        char *d = path2(device_dir, names.v[i]), *p = pc_item(&ks.selected, names.v[i]), *pc = p ? strdup(p) : path2(target, names.v[i]);
        int op = ops[i];
        if (op == OP_ASK) {
            int answer = ask_conflict(kind, names.v[i], d, pc, device);
            op = answer == SYNC_DEVICE_TO_PC ? OP_TO_PC : answer == SYNC_PC_TO_DEVICE ? OP_TO_DEVICE : OP_NONE;
        }
        if (op == OP_TO_PC) copy_file(d, pc);
        else if (op == OP_TO_DEVICE) copy_file(pc, d);
        else if (op == OP_DELETE_ON_DEVICE) unlink(d);
        else if (op == OP_DELETE_ON_PC) unlink(pc);
        if (is_file(d) && is_file(pc) && text_hash(d) == text_hash(pc)) fprintf(out, "%s\t%llx\n", names.v[i], (unsigned long long)text_hash(d));
        OutlookSyncProgressInfo info = {KIND_STORE[kind], 100.0 * (i + 1) / names.n, s->syncDirection, W(device), kind == 1 && i == 0};
        if (outlook_cb) outlook_cb(9, &info, NULL);
        free(info.deviceName);
        free(d); free(p); free(pc);
    }
    if (out) fclose(out);
    free(hist_name); free(hist);
    free(ops);
    strs_free(&h.names);
    free(h.hashes);
    strs_free(&names);
    free(device_dir);
    free(target);
    kind_free(&ks);
    return error;
}

typedef struct { SyncItemWrapper kinds[3]; } sync_job;

static void *sync_thread(void *arg)
{
    sync_job *job = arg;
    char *device = device_name();
    OutlookSyncResult results[3];
    int32_t n = 0;
    if (!*device && popup_cb) {
        popup_cb(5, NULL, NULL);
    } else {
        for (int k = 0; k < 3; k++) {
            if (!job->kinds[k].bEnabled) continue;
            OutlookSyncProgressInfo start = {KIND_STORE[k], 0, job->kinds[k].syncDirection, W(device), 0};
            if (outlook_cb) outlook_cb(9, &start, NULL);
            free(start.deviceName);
            uint32_t error = sync_cancelled ? SYNC_CANCEL : sync_kind(k, &job->kinds[k], device);
            char *now = now_text(time(NULL));
            results[n++] = (OutlookSyncResult){KIND_STORE[k], error, W(now)};
            if (!error) {
                char *key = kind_key(k, "Last");
                set_setting(key, now);
                set_setting("SyncHistoryTime", now);
                free(key);
            }
            free(now);
        }
        if (outlook_cb) outlook_cb(10, results, &n);
        for (int i = 0; i < n; i++) free(results[i].completeTime);
    }
    for (int k = 0; k < 3; k++) {
        for (int i = 0; i < job->kinds[k].nSelectedFolders; i++) free(job->kinds[k].arrSelectedFolders[i].strFolderPath);
        free(job->kinds[k].arrSelectedFolders);
        if (job->kinds[k].targetFolder) free(job->kinds[k].targetFolder->strFolderPath);
        free(job->kinds[k].targetFolder);
    }
    free(job);
    free(device);
    return NULL;
}

static w16 *wdup(const w16 *s)
{
    size_t n = 0;
    while (s && s[n]) n++;
    w16 *out = calloc(n + 1, sizeof(w16));
    if (n) memcpy(out, s, n * sizeof(w16));
    return out;
}

/* Copies what the sync needs of the wrapper (its memory is the caller's) and syncs from another thread. */
EXPORT void StartOutlookSync(SyncUIStatusWrapper w)
{
    sync_job *job = calloc(1, sizeof *job);
    for (int k = 0; k < 3; k++) {
        SyncItemWrapper *to = &job->kinds[k];
        const SyncItemWrapper *from = &w.kinds[k];
        *to = *from;
        to->nOutlookFolders = 0;
        to->arrOutlookFolders = NULL;
        to->arrSelectedFolders = calloc(from->nSelectedFolders + 1, sizeof(OutlookFolderInfo));
        for (int i = 0; i < from->nSelectedFolders; i++) to->arrSelectedFolders[i].strFolderPath = wdup(from->arrSelectedFolders[i].strFolderPath);
        to->targetFolder = calloc(1, sizeof(OutlookFolderInfo));
        if (from->targetFolder) to->targetFolder->strFolderPath = wdup(from->targetFolder->strFolderPath);
    }
    sync_cancelled = 0;
    pthread_t t;
    pthread_create(&t, NULL, sync_thread, job);
    pthread_detach(t);
}
