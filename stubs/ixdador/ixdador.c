/* Stand-in for the ixdador native SDK (ads, game API, analytics, crash reports, preferences, encrypted int): plain C, logs each call. */
/*
 * Built by stubs/Stubs.csproj with gcc into libixdador.so beside the program. Every function the
 * C# side declares with DllImport("ixdador") is exported here, with the default marshalling:
 * C# bool is a 4-byte int (also in callback parameters), string is a UTF-8 char*, StringBuilder a
 * char buffer of the given size, ref int an int*.
 *
 * What it answers: no ad is ever ready; opening an ad reports failure and a close without reward;
 * the exit dialog answers that the player confirms; the signature check answers false; the safe
 * insets are zero; preferences are kept per key and written to a file on flush; the encrypted int
 * round-trips. Callbacks are called directly from the calling thread: the C# side queues them
 * through ThreadUtil onto the main thread. Each call but the preference and encrypted-int ones
 * prints a line "[ixdador] ..." to stdout (a crash report adds its traceback).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define EXPORT __attribute__((visibility("default")))

typedef void (*OpenAdResultCallback)(int isSuccess, int key);
typedef void (*OnAdCloseCallback)(int isReward, int key);
typedef void (*AdReadyChangedCallback)(const char *adPositionName, int isReady);
typedef void (*VoidCallback)(void);
typedef void (*OpenExitGameCallback)(int isConfirmExit);
typedef const char *(*CreateStringCallback)(const char *str);

static const char *s(const char *text)
{
    return text ? text : "(null)";
}

static void logLine(const char *format, ...)
{
    va_list args;
    va_start(args, format);
    flockfile(stdout);
    fputs("[ixdador] ", stdout);
    vprintf(format, args);
    fputc('\n', stdout);
    fflush(stdout);
    funlockfile(stdout);
    va_end(args);
}

/* Writes text into a caller's buffer of size bytes, cut short and always terminated. */
static void fillBuffer(char *buffer, int size, const char *text)
{
    if (buffer == NULL || size <= 0)
    {
        return;
    }
    snprintf(buffer, (size_t)size, "%s", text ? text : "");
}

/* ---------------------------------------------------------------- SdkLoader */

EXPORT void ixdador_SdkLoader_init(void)
{
    logLine("SdkLoader.init");
}

EXPORT void ixdador_SdkLoader_addSearchPath(const char *path)
{
    logLine("SdkLoader.addSearchPath %s", s(path));
}

/* ---------------------------------------------------------------- AdsApi */

#define MAX_READY_CALLBACKS 64

static struct
{
    char *adPositionName;
    AdReadyChangedCallback callback;
} s_readyCallbacks[MAX_READY_CALLBACKS];

static int s_adsSwitchedOn = 1;

static int findReadyCallback(const char *adPositionName)
{
    for (int i = 0; i < MAX_READY_CALLBACKS; i++)
    {
        if (s_readyCallbacks[i].adPositionName != NULL && adPositionName != NULL
            && strcmp(s_readyCallbacks[i].adPositionName, adPositionName) == 0)
        {
            return i;
        }
    }
    return -1;
}

/* Keeps one callback per position and reports the position's readiness (never ready) at once. */
EXPORT void ixdador_AdsApi_addAdReadyChangedCallback(const char *adPositionName, AdReadyChangedCallback callback)
{
    logLine("AdsApi.addAdReadyChangedCallback %s", s(adPositionName));
    if (adPositionName == NULL || callback == NULL)
    {
        return;
    }
    int slot = findReadyCallback(adPositionName);
    if (slot < 0)
    {
        for (int i = 0; i < MAX_READY_CALLBACKS; i++)
        {
            if (s_readyCallbacks[i].adPositionName == NULL)
            {
                slot = i;
                s_readyCallbacks[i].adPositionName = strdup(adPositionName);
                break;
            }
        }
    }
    if (slot < 0)
    {
        return;
    }
    s_readyCallbacks[slot].callback = callback;
    callback(adPositionName, 0);
}

EXPORT void ixdador_AdsApi_removeAdReadyChangedCallback(const char *adPositionName)
{
    logLine("AdsApi.removeAdReadyChangedCallback %s", s(adPositionName));
    int slot = findReadyCallback(adPositionName);
    if (slot >= 0)
    {
        free(s_readyCallbacks[slot].adPositionName);
        s_readyCallbacks[slot].adPositionName = NULL;
        s_readyCallbacks[slot].callback = NULL;
    }
}

EXPORT int ixdador_AdsApi_isAdReady(const char *adPositionName)
{
    logLine("AdsApi.isAdReady %s -> false", s(adPositionName));
    return 0;
}

EXPORT int ixdador_AdsApi_isAdReady2(const char *adPositionName, const char *type)
{
    logLine("AdsApi.isAdReady %s %s -> false", s(adPositionName), s(type));
    return 0;
}

EXPORT void ixdador_AdsApi_switchOnAd(void)
{
    s_adsSwitchedOn = 1;
    logLine("AdsApi.switchOnAd");
}

EXPORT void ixdador_AdsApi_switchOffAd(void)
{
    s_adsSwitchedOn = 0;
    logLine("AdsApi.switchOffAd");
}

EXPORT void ixdador_AdsApi_openAd(const char *adPositionName)
{
    logLine("AdsApi.openAd %s -> no ad ready (ads %s)", s(adPositionName), s_adsSwitchedOn ? "on" : "off");
}

/* Reports the failed open, then a close without reward, both under the caller's key. */
EXPORT void ixdador_AdsApi_openAd_with_key(const char *adPositionName, OpenAdResultCallback openResultCallback,
    OnAdCloseCallback onAdCloseCallback, int key)
{
    logLine("AdsApi.openAd %s key %d -> failed, closed without reward", s(adPositionName), key);
    if (openResultCallback != NULL)
    {
        openResultCallback(0, key);
    }
    if (onAdCloseCallback != NULL)
    {
        onAdCloseCallback(0, key);
    }
}

EXPORT void ixdador_AdsApi_closeAd(const char *adPositionName)
{
    logLine("AdsApi.closeAd %s", s(adPositionName));
}

EXPORT void ixdador_AdsApi_closeAllBannerAd(void)
{
    logLine("AdsApi.closeAllBannerAd");
}

EXPORT void ixdador_AdsApi_loadNativeAdData(const char *adPositionName, int count)
{
    logLine("AdsApi.loadNativeAdData %s %d -> none loaded", s(adPositionName), count);
}

EXPORT int ixdador_AdsApi_getLoadedNativeAdDataCount(const char *adPositionName)
{
    logLine("AdsApi.getLoadedNativeAdDataCount %s -> 0", s(adPositionName));
    return 0;
}

EXPORT int ixdador_AdsApi_fetchNativeAdData(const char *adPositionName)
{
    logLine("AdsApi.fetchNativeAdData %s -> -1", s(adPositionName));
    return -1;
}

EXPORT void ixdador_AdsApi_getNativeAdDataValue(int nativeAdDataId, const char *key, char *paramBuffer,
    int paramBufferSize)
{
    logLine("AdsApi.getNativeAdDataValue %d %s -> \"\"", nativeAdDataId, s(key));
    fillBuffer(paramBuffer, paramBufferSize, "");
}

EXPORT void ixdador_AdsApi_nativeAdDataOnExposured(int nativeAdDataId, const char *from)
{
    logLine("AdsApi.nativeAdDataOnExposured %d %s", nativeAdDataId, s(from));
}

EXPORT void ixdador_AdsApi_nativeAdDataOnClicked(int nativeAdDataId, const char *from)
{
    logLine("AdsApi.nativeAdDataOnClicked %d %s", nativeAdDataId, s(from));
}

EXPORT void ixdador_AdsApi_destroyNativeAdData(int nativeAdDataId)
{
    logLine("AdsApi.destroyNativeAdData %d", nativeAdDataId);
}

EXPORT void ixdador_AdsApi_getAdPositionParam(const char *adPositionName, const char *valueName, char *param,
    int paramSize)
{
    logLine("AdsApi.getAdPositionParam %s %s -> \"\"", s(adPositionName), s(valueName));
    fillBuffer(param, paramSize, "");
}

EXPORT int ixdador_AdsApi_getVideoLimitOpenNum(void)
{
    logLine("AdsApi.getVideoLimitOpenNum -> 0");
    return 0;
}

/* ---------------------------------------------------------------- GameApi */

EXPORT void ixdador_GameApi_getSafeInsets(int *left, int *top, int *right, int *bottom)
{
    logLine("GameApi.getSafeInsets -> 0 0 0 0");
    if (left) *left = 0;
    if (top) *top = 0;
    if (right) *right = 0;
    if (bottom) *bottom = 0;
}

/* There is no splash screen: it is reported gone at once. */
EXPORT void ixdador_GameApi_removeSplashScreen(VoidCallback onRemoveSplashScreenFinishListener)
{
    logLine("GameApi.removeSplashScreen");
    if (onRemoveSplashScreenFinishListener != NULL)
    {
        onRemoveSplashScreenFinishListener();
    }
}

/* The program never goes to the background, so these listeners are never called. */
EXPORT void ixdador_GameApi_setOnBecameForegroundListener(VoidCallback onBecameForegroundListener)
{
    logLine("GameApi.setOnBecameForegroundListener");
}

EXPORT void ixdador_GameApi_setOnBecameBackgroundListener(VoidCallback onBecameBackgroundListener)
{
    logLine("GameApi.setOnBecameBackgroundListener");
}

EXPORT void ixdador_GameApi_setOnAwakenListener(VoidCallback onAwakenListener)
{
    logLine("GameApi.setOnAwakenListener");
}

EXPORT int ixdador_GameApi_checkSignature(void)
{
    logLine("GameApi.checkSignature -> false");
    return 0;
}

EXPORT int ixdador_GameApi_checkAppInstalled(const char *packageName)
{
    logLine("GameApi.checkAppInstalled %s -> false", s(packageName));
    return 0;
}

EXPORT void ixdador_GameApi_showToast(const char *text)
{
    logLine("GameApi.showToast %s", s(text));
}

EXPORT int ixdador_GameApi_isMoreGame(void)
{
    logLine("GameApi.isMoreGame -> false");
    return 0;
}

EXPORT int ixdador_GameApi_openMoreGame(void)
{
    logLine("GameApi.openMoreGame -> false");
    return 0;
}

EXPORT int ixdador_GameApi_isExitGame(void)
{
    logLine("GameApi.isExitGame -> true");
    return 1;
}

/* The exit dialog answers at once that the player confirms. */
EXPORT int ixdador_GameApi_openExitGame(OpenExitGameCallback isConfirmExit)
{
    logLine("GameApi.openExitGame -> player confirms");
    if (isConfirmExit != NULL)
    {
        isConfirmExit(1);
    }
    return 1;
}

EXPORT int ixdador_GameApi_isComment(void)
{
    logLine("GameApi.isComment -> false");
    return 0;
}

EXPORT int ixdador_GameApi_openComment(VoidCallback onJumpReturnCallback)
{
    logLine("GameApi.openComment -> false");
    return 0;
}

EXPORT int ixdador_GameApi_checkJumpMarket(void)
{
    logLine("GameApi.checkJumpMarket -> false");
    return 0;
}

EXPORT int ixdador_GameApi_checkJumpMarket2(int jumpType)
{
    logLine("GameApi.checkJumpMarket %d -> false", jumpType);
    return 0;
}

EXPORT int ixdador_GameApi_jumpMarket(VoidCallback onJumpReturnCallback)
{
    logLine("GameApi.jumpMarket -> false");
    return 0;
}

EXPORT int ixdador_GameApi_jumpMarket2(VoidCallback onJumpReturnCallback, int jumpType)
{
    logLine("GameApi.jumpMarket %d -> false", jumpType);
    return 0;
}

EXPORT int ixdador_GameApi_jumpMarket3(VoidCallback onJumpReturnCallback, int jumpType, const char *packageName)
{
    logLine("GameApi.jumpMarket %d %s -> false", jumpType, s(packageName));
    return 0;
}

EXPORT int ixdador_GameApi_isWhShare(void)
{
    logLine("GameApi.isWhShare -> false");
    return 0;
}

EXPORT void ixdador_GameApi_getWhShareIconUrl(char *url, int bufferSize)
{
    logLine("GameApi.getWhShareIconUrl -> \"\"");
    fillBuffer(url, bufferSize, "");
}

EXPORT void ixdador_GameApi_getWhShareIconPath(char *path, int bufferSize)
{
    logLine("GameApi.getWhShareIconPath -> \"\"");
    fillBuffer(path, bufferSize, "");
}

EXPORT int ixdador_GameApi_openWhShare(void)
{
    logLine("GameApi.openWhShare -> false");
    return 0;
}

EXPORT int ixdador_GameApi_isBadWord(const char *text)
{
    logLine("GameApi.isBadWord %s -> false", s(text));
    return 0;
}

EXPORT void ixdador_GameApi_getUserId(char *userId, int size)
{
    logLine("GameApi.getUserId -> ixdador-standin-user");
    fillBuffer(userId, size, "ixdador-standin-user");
}

/* No promotion exists: ids of 0 mean none. */
EXPORT int ixdador_GameApi_fetchPromotAppData(const char *position)
{
    logLine("GameApi.fetchPromotAppData %s -> 0", s(position));
    return 0;
}

EXPORT void ixdador_GameApi_getPromotAppPosition(int id, char *url, int size)
{
    logLine("GameApi.getPromotAppPosition %d -> \"\"", id);
    fillBuffer(url, size, "");
}

EXPORT void ixdador_GameApi_getPromotAppIconUrl(int id, char *url, int size)
{
    logLine("GameApi.getPromotAppIconUrl %d -> \"\"", id);
    fillBuffer(url, size, "");
}

EXPORT void ixdador_GameApi_getPromotAppIconPath(int id, char *path, int size)
{
    logLine("GameApi.getPromotAppIconPath %d -> \"\"", id);
    fillBuffer(path, size, "");
}

EXPORT int ixdador_GameApi_openPromotApp(int id)
{
    logLine("GameApi.openPromotApp %d -> false", id);
    return 0;
}

/* ---------------------------------------------------------------- Analytics (JalteTia) */

EXPORT void ixdador_AnalyticsApi_profileSignIn(const char *uid)
{
    logLine("JalteTia.profileSignIn %s", s(uid));
}

EXPORT void ixdador_AnalyticsApi_profileSignIn2(const char *provider, const char *uid)
{
    logLine("JalteTia.profileSignIn %s %s", s(provider), s(uid));
}

EXPORT void ixdador_AnalyticsApi_profileSignOff(void)
{
    logLine("JalteTia.profileSignOff");
}

EXPORT void ixdador_AnalyticsApi_setPlayerLevel(int level)
{
    logLine("JalteTia.setPlayerLevel %d", level);
}

EXPORT void ixdador_AnalyticsApi_pay(int money, double coin, const char *payType)
{
    logLine("JalteTia.pay %d %g %s", money, coin, s(payType));
}

EXPORT void ixdador_AnalyticsApi_pay2(int money, const char *item, int number, double price, const char *payType)
{
    logLine("JalteTia.pay %d %s %d %g %s", money, s(item), number, price, s(payType));
}

EXPORT void ixdador_AnalyticsApi_buy(const char *item, int number, double price)
{
    logLine("JalteTia.buy %s %d %g", s(item), number, price);
}

EXPORT void ixdador_AnalyticsApi_use(const char *item, int number, double price)
{
    logLine("JalteTia.use %s %d %g", s(item), number, price);
}

EXPORT void ixdador_AnalyticsApi_bonus(double coin, int trigger)
{
    logLine("JalteTia.bonus %g %d", coin, trigger);
}

EXPORT void ixdador_AnalyticsApi_bonus2(const char *item, int number, double price, int trigger)
{
    logLine("JalteTia.bonus %s %d %g %d", s(item), number, price, trigger);
}

EXPORT void ixdador_AnalyticsApi_startLevel(const char *level)
{
    logLine("JalteTia.startLevel %s", s(level));
}

EXPORT void ixdador_AnalyticsApi_finishLevel(const char *level, const char *score)
{
    logLine("JalteTia.finishLevel %s %s", s(level), s(score));
}

EXPORT void ixdador_AnalyticsApi_failLevel(const char *level, const char *score)
{
    logLine("JalteTia.failLevel %s %s", s(level), s(score));
}

EXPORT void ixdador_AnalyticsApi_event(const char *eventId)
{
    logLine("JalteTia.event %s", s(eventId));
}

EXPORT void ixdador_AnalyticsApi_event2(const char *eventId, const char *label)
{
    logLine("JalteTia.event %s %s", s(eventId), s(label));
}

EXPORT void ixdador_AnalyticsApi_event3(const char *eventId, const char *attributes)
{
    logLine("JalteTia.event %s %s", s(eventId), s(attributes));
}

EXPORT void ixdador_AnalyticsApi_event4(const char *eventId, const char *attributes, int duration)
{
    logLine("JalteTia.event %s %s %d", s(eventId), s(attributes), duration);
}

/* ---------------------------------------------------------------- CrashApi */

EXPORT void ixdador_CrashApi_printLog(int priority, const char *text)
{
    logLine("CrashApi.printLog %d %s", priority, s(text));
}

EXPORT void ixdador_CrashApi_setUserSceneTag(const char *userSceneTag)
{
    logLine("CrashApi.setUserSceneTag %s", s(userSceneTag));
}

EXPORT void ixdador_CrashApi_reportException(int category, const char *type, const char *msg, const char *traceback)
{
    logLine("CrashApi.reportException %d %s: %s\n%s", category, s(type), s(msg), s(traceback));
}

/* The stand-in never ends the program, whatever quitProgram says. */
EXPORT void ixdador_CrashApi_reportException2(int category, const char *type, const char *msg, const char *traceback,
    int quitProgram)
{
    logLine("CrashApi.reportException %d %s: %s (quit %s)\n%s", category, s(type), s(msg),
        quitProgram ? "asked" : "not asked", s(traceback));
}

/* ---------------------------------------------------------------- GamePreferences */
/*
 * Kept in memory per key with its type (int, float or string); a get of another type gives the
 * default. A flush writes them all to ixdador_prefs.txt in $GAME_PREFS_DIR, or else in PlayerPrefs/
 * beside libixdador.so (as the engine stand-in keeps PlayerPrefs), and the first call reads that
 * file back. One line a key: type letter (i, f, s), tab, key, tab, value; backslash escapes \\ \t \n \r.
 */

typedef struct Pref
{
    char type;
    char *key;
    char *value;
    struct Pref *next;
} Pref;

static Pref *s_prefs = NULL;
static int s_prefsLoaded = 0;

/* Tests may call from several threads at once. */
static pthread_mutex_t s_prefsLock = PTHREAD_MUTEX_INITIALIZER;
#define LOCK() pthread_mutex_lock(&s_prefsLock)
#define UNLOCK() pthread_mutex_unlock(&s_prefsLock)

static void prefsFolder(char *folder, size_t size)
{
    const char *dir = getenv("GAME_PREFS_DIR");
    if (dir != NULL && dir[0] != '\0')
    {
        snprintf(folder, size, "%s", dir);
        return;
    }

    Dl_info info;
    if (dladdr((void *)prefsFolder, &info) != 0 && info.dli_fname != NULL)
    {
        snprintf(folder, size, "%s", info.dli_fname);
        char *slash = strrchr(folder, '/');
        if (slash != NULL)
        {
            snprintf(slash, size - (size_t)(slash - folder), "/PlayerPrefs");
            return;
        }
    }
    snprintf(folder, size, "PlayerPrefs");
}

static void prefsFile(char *path, size_t size)
{
    char folder[4096];
    prefsFolder(folder, sizeof(folder));
    snprintf(path, size, "%s/ixdador_prefs.txt", folder);
}

static Pref *findPref(const char *key)
{
    for (Pref *p = s_prefs; p != NULL; p = p->next)
    {
        if (strcmp(p->key, key) == 0)
        {
            return p;
        }
    }
    return NULL;
}

static void putPref(char type, const char *key, const char *value)
{
    Pref *p = findPref(key);
    if (p == NULL)
    {
        p = (Pref *)calloc(1, sizeof(Pref));
        p->key = strdup(key);
        p->next = s_prefs;
        s_prefs = p;
    }
    else
    {
        free(p->value);
    }
    p->type = type;
    p->value = strdup(value ? value : "");
}

static char *unescape(const char *text, size_t length)
{
    char *out = (char *)malloc(length + 1);
    size_t n = 0;
    for (size_t i = 0; i < length; i++)
    {
        char c = text[i];
        if (c == '\\' && i + 1 < length)
        {
            char e = text[++i];
            c = e == 't' ? '\t' : e == 'n' ? '\n' : e == 'r' ? '\r' : e;
        }
        out[n++] = c;
    }
    out[n] = '\0';
    return out;
}

static void writeEscaped(FILE *file, const char *text)
{
    for (const char *c = text; *c != '\0'; c++)
    {
        switch (*c)
        {
        case '\\': fputs("\\\\", file); break;
        case '\t': fputs("\\t", file); break;
        case '\n': fputs("\\n", file); break;
        case '\r': fputs("\\r", file); break;
        default: fputc(*c, file); break;
        }
    }
}

static void loadPrefs(void)
{
    if (s_prefsLoaded)
    {
        return;
    }
    s_prefsLoaded = 1;

    char path[4200];
    prefsFile(path, sizeof(path));
    FILE *file = fopen(path, "r");
    if (file == NULL)
    {
        return;
    }

    char *line = NULL;
    size_t capacity = 0;
    ssize_t length;
    while ((length = getline(&line, &capacity, file)) > 0)
    {
        while (length > 0 && (line[length - 1] == '\n' || line[length - 1] == '\r'))
        {
            line[--length] = '\0';
        }
        char *tab1 = strchr(line, '\t');
        char *tab2 = tab1 ? strchr(tab1 + 1, '\t') : NULL;
        if (tab1 != line + 1 || tab2 == NULL || strchr("ifs", line[0]) == NULL)
        {
            continue;
        }
        char *key = unescape(tab1 + 1, (size_t)(tab2 - tab1 - 1));
        char *value = unescape(tab2 + 1, strlen(tab2 + 1));
        putPref(line[0], key, value);
        free(key);
        free(value);
    }
    free(line);
    fclose(file);
}

static void makeFolders(char *folder)
{
    for (char *c = folder + 1; *c != '\0'; c++)
    {
        if (*c == '/')
        {
            *c = '\0';
            mkdir(folder, 0755);
            *c = '/';
        }
    }
    mkdir(folder, 0755);
}

static void savePrefs(void)
{
    char folder[4096];
    char path[4200];
    prefsFolder(folder, sizeof(folder));
    makeFolders(folder);
    prefsFile(path, sizeof(path));

    char temp[4300];
    snprintf(temp, sizeof(temp), "%s.tmp", path);
    FILE *file = fopen(temp, "w");
    if (file == NULL)
    {
        logLine("GamePreferences.flush cannot write %s: %s", path, strerror(errno));
        return;
    }
    for (Pref *p = s_prefs; p != NULL; p = p->next)
    {
        fputc(p->type, file);
        fputc('\t', file);
        writeEscaped(file, p->key);
        fputc('\t', file);
        writeEscaped(file, p->value);
        fputc('\n', file);
    }
    fclose(file);
    rename(temp, path);
}

static Pref *getTyped(const char *key, char type)
{
    loadPrefs();
    Pref *p = key ? findPref(key) : NULL;
    return (p != NULL && p->type == type) ? p : NULL;
}

static void setTyped(char type, const char *key, const char *value, int flush)
{
    if (key == NULL)
    {
        return;
    }
    LOCK();
    loadPrefs();
    putPref(type, key, value);
    if (flush)
    {
        savePrefs();
    }
    UNLOCK();
}

EXPORT int ixdador_GamePreferences_getInt(const char *key, int defaultValue)
{
    LOCK();
    Pref *p = getTyped(key, 'i');
    int value = p ? (int)strtol(p->value, NULL, 10) : defaultValue;
    UNLOCK();
    return value;
}

EXPORT void ixdador_GamePreferences_setInt(const char *key, int value, int flush)
{
    char text[32];
    snprintf(text, sizeof(text), "%d", value);
    setTyped('i', key, text, flush);
}

EXPORT float ixdador_GamePreferences_getFloat(const char *key, float defaultValue)
{
    LOCK();
    Pref *p = getTyped(key, 'f');
    float value = p ? strtof(p->value, NULL) : defaultValue;
    UNLOCK();
    return value;
}

EXPORT void ixdador_GamePreferences_setFloat(const char *key, float value, int flush)
{
    char text[64];
    snprintf(text, sizeof(text), "%.9g", value);
    setTyped('f', key, text, flush);
}

/* The managed string is made by the C# delegate; the runtime frees what the delegate returns. */
EXPORT const char *ixdador_GamePreferences_getString(const char *key, const char *defaultValue,
    CreateStringCallback stringDelegate)
{
    LOCK();
    Pref *p = getTyped(key, 's');
    char *value = strdup(p ? p->value : (defaultValue ? defaultValue : ""));
    UNLOCK();
    const char *result = stringDelegate ? stringDelegate(value) : NULL;
    free(value);
    return result;
}

EXPORT void ixdador_GamePreferences_setString(const char *key, const char *value, int flush)
{
    setTyped('s', key, value, flush);
}

EXPORT void ixdador_GamePreferences_flush(void)
{
    LOCK();
    loadPrefs();
    savePrefs();
    UNLOCK();
}

EXPORT int ixdador_GamePreferences_hasKey(const char *key)
{
    LOCK();
    loadPrefs();
    int found = key != NULL && findPref(key) != NULL;
    UNLOCK();
    return found;
}

EXPORT void ixdador_GamePreferences_deleteKey(const char *key, int flush)
{
    LOCK();
    loadPrefs();
    for (Pref **link = &s_prefs; key != NULL && *link != NULL; link = &(*link)->next)
    {
        if (strcmp((*link)->key, key) == 0)
        {
            Pref *gone = *link;
            *link = gone->next;
            free(gone->key);
            free(gone->value);
            free(gone);
            break;
        }
    }
    if (flush)
    {
        savePrefs();
    }
    UNLOCK();
}

/* ---------------------------------------------------------------- EntryptInt */
/*
 * encryptInt = value XOR (random * 0x9E3779B1); hash = a mix of encryptInt and random. A zeroed
 * EntryptInt (all fields 0) decodes to 0 and verifies.
 */

static uint32_t entryptKey(int random)
{
    return (uint32_t)random * 0x9E3779B1u;
}

EXPORT int ixdador_EntryptInt_computeHash(int encryptInt, int random)
{
    uint32_t h = (uint32_t)encryptInt ^ ((uint32_t)random * 0x85EBCA6Bu);
    h = (h << 13) | (h >> 19);
    h *= 0xC2B2AE35u;
    h ^= h >> 16;
    return (int)h;
}

EXPORT void ixdador_EntryptInt_encryptValue(int value, int random, int *encryptInt, int *hash)
{
    int encrypted = (int)((uint32_t)value ^ entryptKey(random));
    if (encryptInt) *encryptInt = encrypted;
    if (hash) *hash = ixdador_EntryptInt_computeHash(encrypted, random);
}

EXPORT int ixdador_EntryptInt_verify(int encryptInt, int random, int hash)
{
    return ixdador_EntryptInt_computeHash(encryptInt, random) == hash;
}

/* Decodes whatever is stored; a hash that does not match is logged (verify tells the caller). */
EXPORT void ixdador_EntryptInt_decryptValue(int encryptInt, int random, int hash, int *value)
{
    if (!ixdador_EntryptInt_verify(encryptInt, random, hash))
    {
        logLine("EntryptInt.decryptValue hash mismatch");
    }
    if (value) *value = (int)((uint32_t)encryptInt ^ entryptKey(random));
}
