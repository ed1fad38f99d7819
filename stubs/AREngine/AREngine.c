/* Stand-in for the AR tracking device (libAREngine.so): it keeps the callbacks iarInit receives
 * and answers the app's calls (InsightARNativePluginStatic.cs). The host (tests, example) plays the
 * camera through the arHost* functions: a tracking frame, a plane anchor event, a face result, the
 * hit test's answer and the camera permission. Written for this project; not the SDK's code. */
#include <stdint.h>
#include <string.h>

typedef struct { float x, y, z, w; } Vector4;
typedef struct { Vector4 column0, column1, column2, column3; } Matrix4x4;
typedef struct { Vector4 position, rotation; } CameraPose;
typedef struct {
    int width, height;
    float fov[2];
    float lensAperture, exposureDuration, iso;
} CameraParam;
typedef struct {
    int state, reason, sceneType;
    CameraParam param;
    CameraPose camera;
} Result;
typedef struct {
    void *identifier;
    Matrix4x4 transform;
    Vector4 center, extent;
    int isValid;
} AnchorData;
typedef struct { float x, y; } Point;
typedef struct { void *textureY, *textureCbCr; } TextureHandles;

typedef void (*FrameUpdate)(Result result, void *handler);
typedef void (*AnchorEvent)(AnchorData anchor, void *handler);
typedef void (*FaceUpdate)(const char *face, void *handler);

static FrameUpdate frame_cb;
static AnchorEvent anchor_cb[3];
static FaceUpdate face_cb;
static void *handler;
static int running, camera_access, camera_index, render_events;
static intptr_t session, texture_id;
static CameraParam last_param;
static AnchorData hit;
static char hit_id[256];

void iarRegisterAppKey(const char *key, const char *secret)
{
    (void)key;
    (void)secret;
}

void iarInit(const char *path, FrameUpdate frameUpdate, AnchorEvent added, AnchorEvent updated,
             AnchorEvent removed, FaceUpdate faceUpdated, void *pHandler)
{
    (void)path;
    frame_cb = frameUpdate;
    anchor_cb[0] = added;
    anchor_cb[1] = updated;
    anchor_cb[2] = removed;
    face_cb = faceUpdated;
    handler = pHandler;
    running = 1;
    session++;
    texture_id = 0;
}

void iarReset(const char *configFilePath)
{
    (void)configFilePath;
    running = 1;
    texture_id = 0;
}

void iarStop(void) { running = 0; }

/* The video texture exists once a frame has come in: a small id, new for each session. */
TextureHandles iarGetVideoTextureHandles(void)
{
    TextureHandles h = { (void *)texture_id, 0 };
    return h;
}

static void on_render_event(int eventID)
{
    if (eventID == 1 && texture_id)
        render_events++;
}

void *iarUpdateCameraTexture(void) { return (void *)on_render_event; }

int getCameraAccessAndroid(void) { return camera_access; }

int iarSwitchCameras(void)
{
    camera_index = !camera_index;
    return camera_index;
}

AnchorData iarGetLastHitTestResult(Point point)
{
    (void)point;
    return hit;
}

CameraParam iarGetCameraParam(void) { return last_param; }

/* ---- the host's side ---- */

void arHostPushFrame(int state, int reason, int sceneType, int width, int height, float fovX, float fovY,
                     float aperture, float exposure, float iso, const float *position, const float *rotation)
{
    Result result;
    memset(&result, 0, sizeof result);
    result.state = state;
    result.reason = reason;
    result.sceneType = sceneType;
    result.param.width = width;
    result.param.height = height;
    result.param.fov[0] = fovX;
    result.param.fov[1] = fovY;
    result.param.lensAperture = aperture;
    result.param.exposureDuration = exposure;
    result.param.iso = iso;
    result.camera.position.x = position[0];
    result.camera.position.y = position[1];
    result.camera.position.z = position[2];
    result.camera.rotation.x = rotation[0];
    result.camera.rotation.y = rotation[1];
    result.camera.rotation.z = rotation[2];
    result.camera.rotation.w = rotation[3];
    if (!running || !frame_cb)
        return;
    last_param = result.param;
    if (result.state > 0 && !texture_id)
        texture_id = session;
    frame_cb(result, handler);
}

/* kind: 0 added, 1 updated, 2 removed; matrix: 16 floats, column by column */
void arHostPushAnchor(int kind, const char *identifier, const float *matrix, const float *center, const float *extent)
{
    AnchorData anchor;
    memset(&anchor, 0, sizeof anchor);
    anchor.identifier = (void *)identifier;
    memcpy(&anchor.transform, matrix, sizeof anchor.transform);
    anchor.center.x = center[0]; anchor.center.y = center[1]; anchor.center.z = center[2];
    anchor.extent.x = extent[0]; anchor.extent.y = extent[1]; anchor.extent.z = extent[2];
    anchor.isValid = 1;
    if (running && kind >= 0 && kind < 3 && anchor_cb[kind])
        anchor_cb[kind](anchor, handler);
}

void arHostPushFace(const char *json)
{
    if (running && face_cb)
        face_cb(json, handler);
}

void arHostSetHit(float x, float y, float z, int isValid, const char *identifier)
{
    memset(&hit, 0, sizeof hit);
    hit.transform.column3.x = x;
    hit.transform.column3.y = y;
    hit.transform.column3.z = z;
    hit.transform.column3.w = 1;
    hit.isValid = isValid;
    if (identifier) {
        strncpy(hit_id, identifier, sizeof hit_id - 1);
        hit.identifier = hit_id;
    }
}

void arHostSetCameraAccess(int access) { camera_access = access; }
int arHostIsRunning(void) { return running; }
int arHostRenderEvents(void) { return render_events; }

void arHostReset(void)
{
    frame_cb = 0;
    memset(anchor_cb, 0, sizeof anchor_cb);
    face_cb = 0;
    running = camera_access = camera_index = render_events = 0;
    texture_id = 0;
    memset(&hit, 0, sizeof hit);
}
