/*
 * Stand-in for the converter library MovToGif.dll, which can't be had here. It holds only the
 * entries that src/MovieToGif.cs calls, and does the real work by handing it to ffmpeg and
 * ffprobe. There is no key and no expiry date: IsRegister answers 0 and Register refuses.
 * Built as libMovToGif.so by src/MovieToGif.csproj.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <math.h>
#include <poll.h>
#include <signal.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

extern char** environ;

typedef struct {
    int fps, filter, loop, width, frameBlend, inputWidth, inputFPS;
    char** inputs;
    int count;
    volatile int step, totalStep, progress, total, cancel;
} Converter;

/* The swscale flags nearest to each item of ScaleComboBox; a fast item drops the accurate flags. */
static const char* SCALERS[] = {
    "bilinear+accurate_rnd+full_chroma_int", "fast_bilinear",
    "bicubic+accurate_rnd+full_chroma_int", "bicubic",
    "lanczos+accurate_rnd+full_chroma_int:param0=2", "lanczos:param0=2",
    "lanczos+accurate_rnd+full_chroma_int:param0=3", "lanczos:param0=3",
    "spline+accurate_rnd+full_chroma_int", "spline",
    "spline+accurate_rnd+full_chroma_int", "spline",
    "area+accurate_rnd+full_chroma_int",
    "gauss+accurate_rnd+full_chroma_int", "gauss",
    "sinc+accurate_rnd+full_chroma_int", "sinc"
};

/* Paths arrive as UTF-16; ffmpeg takes UTF-8. */
static char* utf8(const uint16_t* s) {
    size_t n = 0;
    while(s[n]) {
        n++;
    }
    char* out = malloc(n * 3 + 1);
    char* p = out;
    for(size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if(c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        }
        if(c < 0x80) {
            *p++ = c;
        } else if(c < 0x800) {
            *p++ = 0xC0 | c >> 6;
            *p++ = 0x80 | (c & 0x3F);
        } else if(c < 0x10000) {
            *p++ = 0xE0 | c >> 12;
            *p++ = 0x80 | (c >> 6 & 0x3F);
            *p++ = 0x80 | (c & 0x3F);
        } else {
            *p++ = 0xF0 | c >> 18;
            *p++ = 0x80 | (c >> 12 & 0x3F);
            *p++ = 0x80 | (c >> 6 & 0x3F);
            *p++ = 0x80 | (c & 0x3F);
        }
    }
    *p = 0;
    return out;
}

static int isImage(const char* path) {
    const char* ext = strrchr(path, '.');
    return ext && (!strcasecmp(ext, ".png") || !strcasecmp(ext, ".jpg")
                   || !strcasecmp(ext, ".tiff") || !strcasecmp(ext, ".bmp"));
}

/*
 * Runs argv and reads what it writes to fd: into out when given, else as ffmpeg's -progress lines
 * or showinfo's log lines, whose frame numbers move c->progress. A cancel kills the program within
 * a tenth of a second. Returns the exit status, or -1 when it did not start, died or was cancelled.
 */
static int run(Converter* c, char* const argv[], int fd, char* out, size_t size) {
    int fds[2];
    if(pipe2(fds, O_CLOEXEC) != 0) {
        return -1;
    }
    posix_spawn_file_actions_t actions;
    posix_spawn_file_actions_init(&actions);
    posix_spawn_file_actions_adddup2(&actions, fds[1], fd);
    pid_t pid;
    int error = posix_spawnp(&pid, argv[0], &actions, NULL, argv, environ);
    posix_spawn_file_actions_destroy(&actions);
    close(fds[1]);
    if(error != 0) {
        close(fds[0]);
        return -1;
    }
    char line[256];
    size_t length = 0, used = 0;
    struct pollfd readable = { fds[0], POLLIN, 0 };
    while(!c->cancel) {
        if(poll(&readable, 1, 100) <= 0) {
            continue;
        }
        char buffer[512];
        ssize_t n = read(fds[0], buffer, sizeof buffer);
        if(n < 0 && errno == EINTR) {
            continue;
        }
        if(n <= 0) {
            break;
        }
        for(ssize_t i = 0; i < n; i++) {
            if(out) {
                if(used + 1 < size) {
                    out[used++] = buffer[i];
                    out[used] = 0;
                }
            } else if(buffer[i] != '\n') {
                if(length + 1 < sizeof line) {
                    line[length++] = buffer[i];
                }
            } else {
                line[length] = 0;
                length = 0;
                char* shown = strstr(line, "] n:");
                int frame = !strncmp(line, "frame=", 6) ? atoi(line + 6) : shown ? atoi(shown + 4) + 1 : -1;
                if(frame >= 0) {
                    c->progress = frame < c->total ? frame : c->total;
                }
            }
        }
    }
    if(c->cancel) {
        kill(pid, SIGKILL);
    }
    close(fds[0]);
    int status;
    while(waitpid(pid, &status, 0) < 0 && errno == EINTR) {
    }
    return !c->cancel && WIFEXITED(status) ? WEXITSTATUS(status) : -1;
}

/*
 * One ffmpeg pass: the inputs, then the filter graph, then the outputs. Its frame count is read
 * from -progress on standard output, or from a showinfo filter's log where fd is 2.
 */
static int ffmpeg(Converter* c, int fd, char** input, char* graph, char** output) {
    char* argv[32] = { "ffmpeg", "-nostdin", "-y", "-nostats", "-v", "info" };
    int a = 6;
    if(fd == 1) {
        argv[5] = "error";
        argv[a++] = "-progress";
        argv[a++] = "pipe:1";
    }
    while(*input) {
        argv[a++] = *input++;
    }
    argv[a++] = "-filter_complex";
    argv[a++] = graph;
    while(*output) {
        argv[a++] = *output++;
    }
    return run(c, argv, fd, NULL, 0);
}

void* GIFAPI_CreateConverter(void) {
    Converter* c = calloc(1, sizeof(Converter));
    c->fps = 20;
    c->width = 540;
    c->filter = 7;
    c->loop = 65535;
    c->totalStep = 2;
    c->total = 1;
    return c;
}

void GIFAPI_DeleteConverter(Converter* c) {
    for(int i = 0; i < c->count; i++) {
        free(c->inputs[i]);
    }
    free(c->inputs);
    free(c);
}

int GIFAPI_IsRegister(void) {
    return 0;
}

int GIFAPI_Register(const uint16_t* key) {
    return 0;
}

void GIFAPI_AddInputFile(Converter* c, const uint16_t* file) {
    c->inputs = realloc(c->inputs, (c->count + 1) * sizeof(char*));
    c->inputs[c->count++] = utf8(file);
}

void GIFAPI_SetFPS(Converter* c, int fps) { c->fps = fps; }
void GIFAPI_SetScaleFilter(Converter* c, int filter) { c->filter = filter; }
void GIFAPI_SetLoop(Converter* c, int loop) { c->loop = loop; }
void GIFAPI_SetWidth(Converter* c, int width) { c->width = width; }
void GIFAPI_SetFrameBlend(Converter* c, int blend) { c->frameBlend = blend; }
void GIFAPI_SetInputWidth(Converter* c, int keep) { c->inputWidth = keep; }
void GIFAPI_SetInputFPS(Converter* c, int keep) { c->inputFPS = keep; }
void GIFAPI_SetCancel(Converter* c, int cancel) { c->cancel = cancel; }
int GIFAPI_GetStep(Converter* c) { return c->step; }
int GIFAPI_GetTotalStep(Converter* c) { return c->totalStep; }
int GIFAPI_GetProgress(Converter* c) { return c->progress; }
int GIFAPI_GetTotal(Converter* c) { return c->total; }

/*
 * Writes the GIF in two ffmpeg passes, step 0 finding the palette and step 1 writing the frames.
 * Returns 0 when it is written; -1 with no input, -2 when ffmpeg fails, -3 when cancelled.
 */
int GIFAPI_StartConvert(Converter* c, const uint16_t* file) {
    if(c->count == 0) {
        return -1;
    }
    char dir[] = "/tmp/movtogifXXXXXX";
    if(!mkdtemp(dir)) {
        return -2;
    }
    char *list, *palette, *source, *target, *rate, *loop, graph[512], probe[256] = "";
    asprintf(&list, "%s/inputs.txt", dir);
    asprintf(&palette, "%s/palette.png", dir);
    char* output = utf8(file);
    asprintf(&target, "file:%s", output);
    asprintf(&rate, "%d", c->fps);
    asprintf(&loop, "%d", c->loop < 0 ? 0 : c->loop > 65535 ? 65535 : c->loop);
    c->step = 0;
    c->progress = 0;
    int movie = c->count == 1 && !isImage(c->inputs[0]);
    char* input[12] = { "-r", rate, "-f", "concat", "-safe", "0", "-i", list };
    int inputs = 8;
    double sourceFPS = 0, duration = 0;
    int n = snprintf(graph, sizeof graph, "[0:v:0]null");
    if(movie) {
        asprintf(&source, "file:%s", c->inputs[0]);
        char* args[] = { "ffprobe", "-v", "error", "-select_streams", "v:0", "-show_entries",
                         "stream=r_frame_rate:format=duration", "-of", "default=nw=1", source, NULL };
        run(c, args, 1, probe, sizeof probe);
        char* found = strstr(probe, "r_frame_rate=");
        if(found) {
            int num = 0, den = 1;
            sscanf(found, "r_frame_rate=%d/%d", &num, &den);
            sourceFPS = den > 0 ? (double)num / den : 0;
        }
        if((found = strstr(probe, "duration="))) {
            duration = atof(found + 9);
        }
        c->total = (int)(duration * (c->inputFPS ? sourceFPS : c->fps) + 0.5);
        input[0] = "-i";
        input[1] = source;
        inputs = 2;
        if(!c->inputFPS) {
            /* Frames that the output rate drops are mixed into the frame kept; repeated ones are
               blended from their neighbours. */
            if(c->frameBlend && sourceFPS > c->fps) {
                n += snprintf(graph + n, sizeof graph - n, ",tmix=frames=%d", (int)ceil(sourceFPS / c->fps));
            }
            n += snprintf(graph + n, sizeof graph - n,
                          c->frameBlend && sourceFPS < c->fps ? ",framerate=fps=%d" : ",fps=%d", c->fps);
        }
    } else {
        source = NULL;
        c->total = c->count;
        FILE* f = fopen(list, "w");
        for(int i = 0; f && i < c->count; i++) {
            fputs("file '", f);
            for(const char* p = c->inputs[i]; *p; p++) {
                if(*p == '\'') {
                    fputs("'\\''", f);
                } else {
                    fputc(*p, f);
                }
            }
            fputs("'\n", f);
        }
        if(f) {
            fclose(f);
        }
    }
    if(c->total < 1) {
        c->total = 1;
    }
    if(!c->inputWidth) {
        n += snprintf(graph + n, sizeof graph - n, ",scale=w=%d:h=-1:flags=%s", c->width,
                      c->filter >= 0 && c->filter < 17 ? SCALERS[c->filter] : "bicubic");
    }
    input[inputs] = NULL;
    char analyse[600], write[600];
    snprintf(analyse, sizeof analyse, "%s,showinfo=checksum=0,palettegen", graph);
    snprintf(write, sizeof write, "%s[x];[x][1:v]paletteuse", graph);
    char* paletteOutputs[] = { palette, NULL };
    char* gifOutputs[] = { "-loop", loop, "-f", "gif", target, NULL };
    int result = ffmpeg(c, 2, input, analyse, paletteOutputs);
    if(result == 0) {
        c->step = 1;
        c->progress = 0;
        input[inputs] = "-i";
        input[inputs + 1] = palette;
        input[inputs + 2] = NULL;
        result = ffmpeg(c, 1, input, write, gifOutputs);
        if(result != 0) {
            unlink(output);
        }
    }
    if(result == 0) {
        c->progress = c->total;
    }
    unlink(list);
    unlink(palette);
    rmdir(dir);
    free(list);
    free(palette);
    free(source);
    free(output);
    free(target);
    free(rate);
    free(loop);
    return result == 0 ? 0 : c->cancel ? -3 : -2;
}
