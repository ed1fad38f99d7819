/* Stand-in for the video recorder (librecorderNative.so): it writes the raw frames it is given
 * into the mp4 path and reports each step through its callback. Written for this project; not
 * the SDK's code. */
#include <stdio.h>

enum { InitSuccess = 0, Start = 1, SaveSuccess = 2, DonotStart = 3 };
typedef void (*RecordCallback)(int result);

static RecordCallback callback;
static FILE *file;
static int recording, frames;

static void report(int result)
{
    if (callback)
        callback(result);
}

void iarInitRecord(const char *mp4path, int width, int height, RecordCallback recordCallback)
{
    (void)width;
    (void)height;
    callback = recordCallback;
    if (file)
        fclose(file);
    file = fopen(mp4path, "wb");
    recording = 0;
    frames = 0;
    report(file ? InitSuccess : DonotStart);
}

void iarStartRecording(void)
{
    if (!file) {
        report(DonotStart);
        return;
    }
    recording = 1;
    report(Start);
}

void iarWriteBytePixels(const void *address, int size, double timestamp)
{
    (void)timestamp;
    if (recording && file && fwrite(address, 1, (size_t)size, file) == (size_t)size)
        frames++;
}

void iarStopRecording(void)
{
    if (!recording)
        return;
    recording = 0;
    fclose(file);
    file = 0;
    report(SaveSuccess);
}

int recHostFrames(void) { return frames; }
int recHostRecording(void) { return recording; }
