/*
 * Stand-in for the recording SDK fsEncoder.dll (FsApi), part of libwin32stub.so. Nothing is
 * captured: it keeps the SDK's state (one stand-in microphone and camera, file names, capture
 * area, frame rate, hot keys, canvas, whiteboard, pen, encoder state and clock), turns the keys
 * and left button of the hooked window into the WM_ECODER_* messages, reports the microphone
 * level of env WIN32STUB_MIC_LEVEL (0-100, default 50) to the volume meter window, and writes
 * the media file in a small format of its own (native byte order, 32-bit integers):
 *   "FSST", version 1, length (ms), width, height (largest capture area), free tag,
 *   key frame count, then position (ms), width, height of each key frame,
 *   then the embedded project, cursor, photo and index files: size (-1 = none) and bytes.
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include "win32stub.h"

#define PATHLEN 4096
#define AUDIO_DEVICE "Stand-in Microphone"
#define VIDEO_DEVICE "Stand-in Camera"
#define WM_ECODER_VOLUME 1143
#define WM_ECODER_LMDOWN 32770
#define WM_ECODER_LMUP 32771
#define WM_ECODER_CHANGECANVAS 32778
#define WM_ECODER_CHANGEWHITEBOARD 32779
#define WM_ECODER_F12KEY 32780
#define NFILES 4    /* embedded: project, cursor, photo, index */

typedef struct { int pos, w, h; } KEYFRAME;
typedef struct { int len, w, h, tag, nkf; KEYFRAME *kf; char *data[NFILES]; int size[NFILES]; } MEDIA;

static int audio_set, video_set, device_open;
static char media_file[PATHLEN], project_file[PATHLEN], index_file[PATHLEN];
static int cap_left, cap_top, cap_right = -1, cap_bottom = -1, frame_rate = 10;
static int hot_key = 1, canvas, whiteboard, drawing, pen[4];
static int state;    /* 0 idle, 1 recording, 3 write error, -1 not answering */
static int hooked;
static intptr_t hook_hwnd, meter_hwnd;
static long long start_tick;
static int start_len;
static KEYFRAME *new_kf;    /* key frames of this recording */
static int new_nkf;

/* ---- The media file ---- */

static void media_init(MEDIA *m)
{
    int i;
    memset(m, 0, sizeof *m);
    for (i = 0; i < NFILES; i++)
        m->size[i] = -1;
}

static void media_free(MEDIA *m)
{
    int i;
    free(m->kf);
    for (i = 0; i < NFILES; i++)
        free(m->data[i]);
    media_init(m);
}

static int read_int(FILE *fp, int *v)
{
    return fread(v, sizeof *v, 1, fp) == 1;
}

/* 1 when read (whole = key frames and embedded files too), 0 for a missing or foreign file */
static int media_read(const char *name, MEDIA *m, int whole)
{
    char path[PATHLEN], magic[4];
    int version, i, ok;
    FILE *fp;
    media_init(m);
    stub_path(path, name, sizeof path);
    if (!(fp = fopen(path, "rb")))
        return 0;
    ok = fread(magic, 4, 1, fp) == 1 && !memcmp(magic, "FSST", 4) && read_int(fp, &version) && version == 1
        && read_int(fp, &m->len) && read_int(fp, &m->w) && read_int(fp, &m->h) && read_int(fp, &m->tag)
        && read_int(fp, &m->nkf) && m->len >= 0 && m->nkf >= 0 && m->nkf < 1000000;
    if (ok && whole) {
        ok = (m->kf = malloc(m->nkf * sizeof *m->kf + 1)) && fread(m->kf, sizeof *m->kf, m->nkf, fp) == (size_t)m->nkf;
        for (i = 0; ok && i < NFILES; i++) {
            ok = read_int(fp, &m->size[i]) && m->size[i] >= -1;
            if (ok && m->size[i] > 0)
                ok = (m->data[i] = malloc(m->size[i])) && fread(m->data[i], 1, m->size[i], fp) == (size_t)m->size[i];
        }
        ok = ok && fgetc(fp) == EOF;
    }
    fclose(fp);
    if (!ok)
        media_free(m);
    return ok;
}

static int media_write(const char *name, const MEDIA *m)
{
    char path[PATHLEN];
    int head[7] = { 0, 1, m->len, m->w, m->h, m->tag, m->nkf }, i, ok;
    FILE *fp;
    memcpy(head, "FSST", 4);
    stub_path(path, name, sizeof path);
    if (!(fp = fopen(path, "wb")))
        return 0;
    ok = fwrite(head, sizeof head, 1, fp) == 1 && fwrite(m->kf, sizeof *m->kf, m->nkf, fp) == (size_t)m->nkf;
    for (i = 0; i < NFILES; i++)
        ok = ok && fwrite(&m->size[i], sizeof(int), 1, fp) == 1
            && (m->size[i] <= 0 || fwrite(m->data[i], 1, m->size[i], fp) == (size_t)m->size[i]);
    return (fclose(fp) == 0) && ok;
}

/* Embeds file i from name; a missing file (or none named) is skipped */
static void embed(MEDIA *m, int i, const char *name)
{
    char path[PATHLEN], *data;
    struct stat st;
    FILE *fp;
    stub_path(path, name, sizeof path);
    if (!name || stat(path, &st) || !S_ISREG(st.st_mode) || !(fp = fopen(path, "rb")))
        return;
    data = malloc(st.st_size + 1);
    if (data && fread(data, 1, st.st_size, fp) == (size_t)st.st_size) {
        free(m->data[i]);
        m->data[i] = data;
        m->size[i] = (int)st.st_size;
    } else {
        free(data);
    }
    fclose(fp);
}

/* Writes embedded file i out to name; 1 when written */
static int extract(const MEDIA *m, int i, const char *name)
{
    char path[PATHLEN];
    FILE *fp;
    int ok;
    stub_path(path, name, sizeof path);
    if (!name || !*name || m->size[i] < 0 || !(fp = fopen(path, "wb")))
        return 0;
    ok = fwrite(m->data[i], 1, m->size[i], fp) == (size_t)m->size[i];
    return (fclose(fp) == 0) && ok;
}

/* The key frame at or before pos */
static KEYFRAME *keyframe_at(const MEDIA *m, int pos)
{
    KEYFRAME *found = NULL;
    int i;
    for (i = 0; i < m->nkf; i++)
        if (m->kf[i].pos <= pos)
            found = &m->kf[i];
    return found;
}

int GetLength(const char *file)
{
    MEDIA m;
    return media_read(file, &m, 0) ? m.len : -1;
}

int GetFileHeaderDim(const char *file, int *w, int *h)
{
    MEDIA m;
    if (!media_read(file, &m, 0))
        return 0;
    *w = m.w;
    *h = m.h;
    return 1;
}

int GetKeyframeDim(const char *file, int pos, int *w, int *h)
{
    MEDIA m;
    KEYFRAME *kf;
    int ok = 0;
    if (media_read(file, &m, 1) && (kf = keyframe_at(&m, pos))) {
        *w = kf->w;
        *h = kf->h;
        ok = 1;
    }
    media_free(&m);
    return ok;
}

/* Position of the key frame at or before pos, -1 when none */
int GetKeyframePos(const char *file, int pos)
{
    MEDIA m;
    KEYFRAME *kf;
    int found = -1;
    if (media_read(file, &m, 1) && (kf = keyframe_at(&m, pos)))
        found = kf->pos;
    media_free(&m);
    return found;
}

/* 0 when the file holds media, 1 when empty, -1 when it can't be read */
int IsEmptyProject(const char *file)
{
    MEDIA m;
    if (!media_read(file, &m, 0))
        return -1;
    return m.len == 0 || m.nkf == 0;
}

int verifyFsFile(const char *file)
{
    MEDIA m;
    return media_read(file, &m, 0);
}

int verifyWholeFsFile(const char *file)
{
    MEDIA m;
    int ok = media_read(file, &m, 1);
    media_free(&m);
    return ok;
}

int GetFreeTag(const char *file)
{
    MEDIA m;
    return media_read(file, &m, 0) ? m.tag : -1;
}

int SetFreeTag(const char *file)
{
    MEDIA m;
    int ok = 0;
    if (media_read(file, &m, 1)) {
        m.tag = 1;
        ok = media_write(file, &m);
    }
    media_free(&m);
    return ok;
}

/* Encryption state: 0 plain (this stand-in never encrypts), -1 cannot open */
int GetECTState(const char *file)
{
    MEDIA m;
    return media_read(file, &m, 0) ? 0 : -1;
}

/* Writes the embedded files out (those not embedded are skipped); the count written, -1 when unreadable */
int GetExtendDataFromProject(const char *file, const char *project, const char *cursor, const char *photo, const char *index)
{
    const char *names[NFILES] = { project, cursor, photo, index };
    MEDIA m;
    int i, count = 0;
    if (!media_read(file, &m, 1))
        return -1;
    for (i = 0; i < NFILES; i++)
        count += extract(&m, i, names[i]);
    media_free(&m);
    return count;
}

/* Replaces the embedded files by the given ones (missing ones are skipped); 1 written, 0 write error, -1 unreadable */
int SetExtendDataInProject(const char *file, const char *project, const char *cursor, const char *photo, const char *index)
{
    const char *names[NFILES] = { project, cursor, photo, index };
    MEDIA m;
    int i, ok;
    if (!media_read(file, &m, 1))
        return -1;
    for (i = 0; i < NFILES; i++)
        embed(&m, i, names[i]);
    ok = media_write(file, &m);
    media_free(&m);
    return ok;
}

/* ---- Devices ---- */

static int query(char *buf, int size, const char *list)
{
    if (!buf || size <= (int)strlen(list))
        return 0;
    strcpy(buf, list);
    return 1;
}

int fsQueryAudioDevice(char *buf, int size)
{
    return query(buf, size, AUDIO_DEVICE "##audio");
}

int fsQueryVideoDevice(char *buf, int size)
{
    return query(buf, size, VIDEO_DEVICE "##video");
}

int fsSetAudioDevice(const char *name)
{
    if (!name || strcmp(name, AUDIO_DEVICE))
        return 0;
    audio_set = 1;
    return 1;
}

int fsSetVideoDevice(const char *name)
{
    if (!name || strcmp(name, VIDEO_DEVICE))
        return 0;
    video_set = 1;
    return 1;
}

int fsResetAVDevice(void)
{
    if (state == 1)
        return 0;
    audio_set = video_set = 0;
    return 1;
}

/* -1 when no audio device is set */
int CheckAVDevice(intptr_t hwnd, int width, int height, char *buf)
{
    return audio_set ? 1 : -1;
}

/* No system audio (loopback) device stands in */
int CanRecordSystemAudio(void)
{
    return 0;
}

int EnableRecSystemAudio(int enable)
{
    return !enable;
}

/* ---- Encoder ---- */

int EncoderInitDevice(void)
{
    device_open = 1;
    return 1;
}

/* Bit 1 audio, bit 2 video; 0 when no audio device is open */
int EncoderQueryDevice(void)
{
    if (!device_open || !audio_set)
        return 0;
    return video_set ? 3 : 1;
}

int EncoderCloseDevice(void)
{
    if (state == 1)
        return 0;
    device_open = 0;
    return 1;
}

int EncoderSetFilename(const char *file, const char *project, const char *index)
{
    if (state == 1 || !file || !*file)
        return 0;
    stub_path(media_file, file, PATHLEN);
    stub_path(project_file, project, PATHLEN);
    stub_path(index_file, index, PATHLEN);
    return 1;
}

int SetCaptureArea(int left, int top, int right, int bottom)
{
    if (right < left || bottom < top)
        return 0;
    cap_left = left;
    cap_top = top;
    cap_right = right;
    cap_bottom = bottom;
    return 1;
}

int SetCaptureFrameRate(int fps)
{
    if (fps < 1 || fps > 60)
        return 0;
    frame_rate = fps;
    return 1;
}

int EncoderTransparent(void)
{
    return 1;
}

int EnableHotKey(int enable)
{
    hot_key = enable != 0;
    return 1;
}

int EncoderState(void)
{
    return state;
}

static int add_keyframe(int pos)
{
    KEYFRAME *kf = realloc(new_kf, (new_nkf + 1) * sizeof *kf);
    if (!kf)
        return 0;
    new_kf = kf;
    kf[new_nkf].pos = pos;
    kf[new_nkf].w = cap_right - cap_left + 1;
    kf[new_nkf++].h = cap_bottom - cap_top + 1;
    return pos;
}

/* Format 0 = MEDIAFORMAT_FS; the clock starts at the existing media's length, with a key frame */
int EncoderStart(int format)
{
    char dir[PATHLEN + 8];
    struct stat st;
    MEDIA m;
    if (state == 1 || format != 0 || !media_file[0] || !device_open || !audio_set || cap_right < cap_left)
        return 0;
    start_len = 0;
    if (!stat(media_file, &st)) {
        if (!media_read(media_file, &m, 0))
            return 0;
        start_len = m.len;
    }
    snprintf(dir, sizeof dir, "%s._tmp", media_file);
    if (mkdir(dir, 0777) && errno != EEXIST)
        return 0;
    start_tick = stub_ticks();
    state = 1;
    new_nkf = 0;
    add_keyframe(start_len);
    return 1;
}

/* A key frame now: its position in ms, 0 when not recording */
int AddKeyFrame(void)
{
    if (state != 1)
        return 0;
    return add_keyframe(start_len + (int)(stub_ticks() - start_tick));
}

/* Appends this recording to the media file, embedding the project and index files as they are now */
int EncoderStop(int wait_ms)
{
    MEDIA m;
    KEYFRAME *kf;
    int ok = 0;
    if (state != 1)
        return 0;
    if (!media_read(media_file, &m, 1))
        media_init(&m);
    m.len = start_len + (int)(stub_ticks() - start_tick);
    if ((kf = realloc(m.kf, (m.nkf + new_nkf) * sizeof *kf + 1))) {
        m.kf = kf;
        memcpy(kf + m.nkf, new_kf, new_nkf * sizeof *kf);
        m.nkf += new_nkf;
        if (m.w < cap_right - cap_left + 1)
            m.w = cap_right - cap_left + 1;
        if (m.h < cap_bottom - cap_top + 1)
            m.h = cap_bottom - cap_top + 1;
        embed(&m, 0, project_file);
        embed(&m, 3, index_file);
        ok = media_write(media_file, &m);
    }
    media_free(&m);
    free(new_kf);
    new_kf = NULL;
    new_nkf = 0;
    state = ok ? 0 : 3;    /* ERR_WRITE_FILE */
    device_open = drawing = 0;
    meter_hwnd = 0;
    return ok;
}

int SetVolumeMeter(intptr_t hwnd)
{
    meter_hwnd = hwnd;
    return 1;
}

/* ---- Message hook of the recorded window, drawing ---- */

short InstallMessageHook(intptr_t hwnd, int is_ppt)
{
    if (hooked || !hwnd)
        return 0;
    hooked = 1;
    hook_hwnd = hwnd;
    return 1;
}

int UnInstallMessageHook(void)
{
    if (!hooked)
        return 0;
    hooked = 0;
    hook_hwnd = 0;
    return 1;
}

void fs_key(int vk, int down)
{
    unsigned msg = vk == 0x7B ? WM_ECODER_F12KEY : vk == 0x78 ? WM_ECODER_CHANGECANVAS : vk == 0x7A ? WM_ECODER_CHANGEWHITEBOARD : 0;
    if (down && msg && hooked && hot_key)
        SendMessage(hook_hwnd, msg, 0, 0);
}

int fs_mouse(int button, int down)
{
    if (button != 0 || !hooked)
        return 0;
    SendMessage(hook_hwnd, down ? WM_ECODER_LMDOWN : WM_ECODER_LMUP, 0, 0);
    return 1;
}

void fs_pump(void)
{
    const char *env = getenv("WIN32STUB_MIC_LEVEL");
    int level = env && *env ? atoi(env) : 50;
    if (meter_hwnd)
        SendMessage(meter_hwnd, WM_ECODER_VOLUME, level < 0 ? 0 : level > 100 ? 100 : level, 0);
}

int StartDraw(void)
{
    if (state != 1)
        return 0;
    drawing = 1;
    return 1;
}

int EndDraw(void)
{
    drawing = 0;
    return 1;
}

/* Not of the SDK: lets the tests see whether a pen stroke is being drawn */
int StubDrawing(void)
{
    return drawing;
}

/* Not of the SDK: lets the tests put the encoder in a state it reports, such as -1 */
void StubSetEncoderState(int s)
{
    state = s;
}

/* Attribute 0 = PenColor */
int SetPenAttr(int attr, int value)
{
    if (attr < 0 || attr > 3)
        return 0;
    pen[attr] = value;
    return 1;
}

int CreateCanvas(void)
{
    if (state != 1)
        return 0;
    canvas = 1;
    return 1;
}

int DeleteCanvas(void)
{
    canvas = 0;
    return 1;
}

int CanvasEnabled(void)
{
    return canvas;
}

int CreateWhiteboard(void)
{
    if (state != 1)
        return 0;
    whiteboard = 1;
    return 1;
}

int DeleteWhiteboard(void)
{
    whiteboard = 0;
    return 1;
}

int WhiteboardEnabled(void)
{
    return whiteboard;
}
