/* Stand-in for the CAD host's native module RCS_Segmentation.dll: saveNamedViewEx saves the current
   view and clip of the active drawing as a named view, restoreNamedViewEx makes a named view's view
   and/or clip current. The work is on the host's database, so the host stand-in (HostMgd.Native.
   NamedViews) registers its two functions here at start and these exports forward to them. */
#include <stdint.h>

typedef void (*save_handler)(const uint16_t *name);
typedef void (*restore_handler)(const uint16_t *name, uint8_t view, uint8_t clip);

static save_handler g_save;
static restore_handler g_restore;

void setNamedViewHandlers(save_handler save, restore_handler restore)
{
    g_save = save;
    g_restore = restore;
}

void saveNamedViewEx(const uint16_t *name)
{
    if (g_save)
        g_save(name);
}

void restoreNamedViewEx(const uint16_t *name, uint8_t view, uint8_t clip)
{
    if (g_restore)
        g_restore(name, view, clip);
}
