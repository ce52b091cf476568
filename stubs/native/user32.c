/* Stand-in for the window manager library user32: RegisterWindowMessage gives one message id per
   string (compared without case, as the window manager does), from 0xC000 up, the same for the
   same string for as long as the process runs; 0 when the string is empty. */
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define FIRST_ID 0xC000u

static char **g_names;
static unsigned g_count;

unsigned RegisterWindowMessage(const char *name)
{
    unsigned i;
    if (name == NULL || *name == '\0')
        return 0;
    for (i = 0; i < g_count; i++)
        if (strcasecmp(g_names[i], name) == 0)
            return FIRST_ID + i;
    g_names = realloc(g_names, (g_count + 1) * sizeof(char *));
    g_names[g_count] = strdup(name);
    return FIRST_ID + g_count++;
}
