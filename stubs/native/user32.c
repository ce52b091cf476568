/* Stand-in for the window manager library user32: RegisterWindowMessage gives one message id per
   string (compared without case, as the window manager does), from 0xC000 up, the same for the
   same string for as long as the process runs; 0 when the string is empty or the ids run out. */
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define FIRST_ID 0xC000u
#define LAST_ID 0xFFFFu

static char **g_names;
static unsigned g_count;

unsigned RegisterWindowMessage(const char *name)
{
    unsigned i;
    char **names;
    if (name == NULL || *name == '\0')
        return 0;
    for (i = 0; i < g_count; i++)
        if (strcasecmp(g_names[i], name) == 0)
            return FIRST_ID + i;
    if (FIRST_ID + g_count > LAST_ID)
        return 0;
    names = realloc(g_names, (g_count + 1) * sizeof(char *));
    if (names == NULL)
        return 0;
    g_names = names;
    g_names[g_count] = strdup(name);
    if (g_names[g_count] == NULL)
        return 0;
    return FIRST_ID + g_count++;
}
