/* Stand-in for the tablet's native library Dormenex.dll: the cameras.
 *
 * Device file keywords:
 *   camera <name>
 *       a camera; cameras are numbered from 0 in the order given.
 *   camera_format <camera number> | <width> | <height> | <frame rate>
 *       a format the camera delivers; its first format is active at the start.
 *   camera_property <camera number> | <Brightness, Hue, Contrast, Sharpness, Saturation, Gain or Gamma>
 *                   | <min> | <max> | <step> | <value>
 *       an image property the camera supports; one without a line is unsupported (0, 0, 0).
 * The file is read when the cameras are enumerated. The preview keeps its window handle and draws
 * nothing: the camera and its renderer are not rebuilt; the overlays are kept. */
#include <stdlib.h>
#include <string.h>
#include "dormenex.h"

#define MAX_CAMERAS 8
#define MAX_FORMATS 32
#define MAX_OVERLAYS 16
#define PROPERTIES 7
#define TEXT 256

static const char *const property_names[PROPERTIES] = {
    "Brightness", "Hue", "Contrast", "Sharpness", "Saturation", "Gain", "Gamma"
};

struct overlay {
    int id, argb, x, y, width, height;
    float size;
    wchar16 text[TEXT];
};

static struct camera {
    char name[TEXT];
    int widths[MAX_FORMATS], heights[MAX_FORMATS];
    double rates[MAX_FORMATS];
    int format_count, active_format, orientation;
    double zoom;
    int supported[PROPERTIES], min[PROPERTIES], max[PROPERTIES], step[PROPERTIES], value[PROPERTIES];
    int previewing;
    void *window;
    struct overlay overlays[MAX_OVERLAYS];
    int overlay_count, next_overlay_id;
} cameras[MAX_CAMERAS];
static int camera_count;

static struct camera *camera_at(int camera)
{
    return camera >= 0 && camera < camera_count ? &cameras[camera] : NULL;
}

int TBCAM_GetCameraCount(int *count)
{
    char line[1024], *f[6];
    int i, p, n;
    memset(cameras, 0, sizeof cameras);
    for (camera_count = 0; camera_count < MAX_CAMERAS && dev_line("camera", camera_count, line, sizeof line, f, 1) >= 0; camera_count++) {
        strncpy(cameras[camera_count].name, f[0], TEXT - 1);
        cameras[camera_count].zoom = 1.0;
    }
    for (i = 0; (n = dev_line("camera_format", i, line, sizeof line, f, 4)) >= 0; i++) {
        struct camera *camera = camera_at((int)dev_number(f[0]));
        if (!camera || n < 4 || camera->format_count == MAX_FORMATS)
            continue;
        camera->widths[camera->format_count] = (int)dev_number(f[1]);
        camera->heights[camera->format_count] = (int)dev_number(f[2]);
        camera->rates[camera->format_count++] = strtod(f[3], NULL);
    }
    for (i = 0; (n = dev_line("camera_property", i, line, sizeof line, f, 6)) >= 0; i++) {
        struct camera *camera = camera_at((int)dev_number(f[0]));
        for (p = 0; camera && n == 6 && p < PROPERTIES; p++)
            if (strcmp(f[1], property_names[p]) == 0) {
                camera->supported[p] = 1;
                camera->min[p] = (int)dev_number(f[2]);
                camera->max[p] = (int)dev_number(f[3]);
                camera->step[p] = (int)dev_number(f[4]);
                camera->value[p] = (int)dev_number(f[5]);
            }
    }
    *count = camera_count;
    return TBERR_OK;
}

int TBCAM_GetCameraName(int index, char *name, int size)
{
    struct camera *camera = camera_at(index);
    if (!camera || size < 1)
        return TBERR_INVALID_ARGUMENT;
    strncpy(name, camera->name, size - 1);
    name[size - 1] = 0;
    return TBERR_OK;
}

int TBCAM_GetFormatCount(int index, int *count)
{
    struct camera *camera = camera_at(index);
    if (!camera)
        return TBERR_INVALID_ARGUMENT;
    *count = camera->format_count;
    return TBERR_OK;
}

int TBCAM_GetFormat(int index, int format, int *width, int *height, double *frameRate)
{
    struct camera *camera = camera_at(index);
    if (!camera || format < 0 || format >= camera->format_count)
        return TBERR_INVALID_ARGUMENT;
    *width = camera->widths[format];
    *height = camera->heights[format];
    *frameRate = camera->rates[format];
    return TBERR_OK;
}

int TBCAM_GetActiveFormat(int index, int *format)
{
    struct camera *camera = camera_at(index);
    if (!camera || camera->format_count == 0)
        return TBERR_INVALID_STATE;
    *format = camera->active_format;
    return TBERR_OK;
}

/* A new format takes the preview's overlays away, as their offsets are in pixels of the old one. */
int TBCAM_SetActiveFormat(int index, int format)
{
    struct camera *camera = camera_at(index);
    if (!camera || format < 0 || format >= camera->format_count)
        return TBERR_INVALID_ARGUMENT;
    camera->active_format = format;
    camera->overlay_count = 0;
    return TBERR_OK;
}

int TBCAM_StartPreview(int index, int format, void *window)
{
    int result = TBCAM_SetActiveFormat(index, format);
    if (result == TBERR_OK) {
        cameras[index].previewing = 1;
        cameras[index].window = window;
    }
    return result;
}

/* Ending the preview takes its overlays away; a camera that is not previewing stays so. */
int TBCAM_EndPreview(int index)
{
    struct camera *camera = camera_at(index);
    if (!camera)
        return TBERR_INVALID_ARGUMENT;
    camera->previewing = 0;
    camera->window = NULL;
    camera->overlay_count = 0;
    return TBERR_OK;
}

int TBCAM_GetOrientation(int index, int *orientation)
{
    struct camera *camera = camera_at(index);
    if (!camera)
        return TBERR_INVALID_ARGUMENT;
    *orientation = camera->orientation;
    return TBERR_OK;
}

/* The eight values of RotateFlipType are 0 to 7. */
int TBCAM_SetOrientation(int index, int orientation)
{
    struct camera *camera = camera_at(index);
    if (!camera || orientation < 0 || orientation > 7)
        return TBERR_INVALID_ARGUMENT;
    camera->orientation = orientation;
    return TBERR_OK;
}

int TBCAM_GetZoom(int index, double *zoom)
{
    struct camera *camera = camera_at(index);
    if (!camera)
        return TBERR_INVALID_ARGUMENT;
    *zoom = camera->zoom;
    return TBERR_OK;
}

int TBCAM_SetZoom(int index, double zoom)
{
    struct camera *camera = camera_at(index);
    if (!camera || zoom < 1.0)
        return TBERR_INVALID_ARGUMENT;
    camera->zoom = zoom;
    return TBERR_OK;
}

/* An id of 0 adds an overlay and gives back its id; another id replaces that overlay. */
int TBCAM_SetTextOverlay(int index, int *id, const wchar16 *text, int argb, float size, int x, int y, int width, int height)
{
    struct camera *camera = camera_at(index);
    struct overlay *overlay = NULL;
    int i;
    if (!camera)
        return TBERR_INVALID_ARGUMENT;
    for (i = 0; i < camera->overlay_count; i++)
        if (camera->overlays[i].id == *id)
            overlay = &camera->overlays[i];
    if (!overlay) {
        if (camera->overlay_count == MAX_OVERLAYS)
            return TBERR_INVALID_STATE;
        overlay = &camera->overlays[camera->overlay_count++];
        overlay->id = *id = ++camera->next_overlay_id;
    }
    for (i = 0; i + 1 < TEXT && text && text[i]; i++)
        overlay->text[i] = text[i];
    overlay->text[i] = 0;
    overlay->argb = argb;
    overlay->size = size;
    overlay->x = x;
    overlay->y = y;
    overlay->width = width;
    overlay->height = height;
    return TBERR_OK;
}

static struct camera *with_property(int index, int property)
{
    struct camera *camera = camera_at(index);
    return camera && property >= 0 && property < PROPERTIES ? camera : NULL;
}

int TBCAM_GetImagePropertyRange(int index, int property, int *min, int *max, int *step)
{
    struct camera *camera = with_property(index, property);
    if (!camera)
        return TBERR_INVALID_ARGUMENT;
    *min = camera->supported[property] ? camera->min[property] : 0;
    *max = camera->supported[property] ? camera->max[property] : 0;
    *step = camera->supported[property] ? camera->step[property] : 0;
    return TBERR_OK;
}

int TBCAM_GetImageProperty(int index, int property, int *value)
{
    struct camera *camera = with_property(index, property);
    if (!camera)
        return TBERR_INVALID_ARGUMENT;
    *value = camera->supported[property] ? camera->value[property] : 0;
    return TBERR_OK;
}

int TBCAM_SetImageProperty(int index, int property, int value)
{
    struct camera *camera = with_property(index, property);
    if (!camera)
        return TBERR_INVALID_ARGUMENT;
    if (!camera->supported[property])
        return TBERR_OP_UNSUPPORTED;
    if (value < camera->min[property] || value > camera->max[property])
        return TBERR_INVALID_ARGUMENT;
    camera->value[property] = value;
    return TBERR_OK;
}
