/* Stand-in for user32.dll: it keeps the host's top-level windows (class, title, visibility) and no child windows,
   and a kept mouse hook gets the mouse messages the host delivers. */
#include <stdint.h>
#include <string.h>

typedef intptr_t (*HOOKPROC)(int nCode, uintptr_t wParam, intptr_t lParam);
typedef struct { int32_t x, y; } POINT;
typedef struct { POINT pt; uint32_t mouseData, flags, time; uintptr_t extra; } MSLLHOOKSTRUCT;

#define MAX_HOOKS 64
static struct { intptr_t handle; HOOKPROC proc; } hooks[MAX_HOOKS];
static int nhooks;
static intptr_t lastHandle;

#define MAX_WINDOWS 64
static struct { char cls[64], title[256]; int visible; } windows[MAX_WINDOWS];
static int nwindows;

/* A window's handle is its place in the table, from 1. A null title matches any. */
void *FindWindow(const char *cls, const char *title)
{
	for (int i = 0; i < nwindows; i++)
		if (strcmp(windows[i].cls, cls) == 0 && (title == 0 || strcmp(windows[i].title, title) == 0))
			return (void *)(intptr_t)(i + 1);
	return 0;
}

void *FindWindowEx(void *parent, void *after, const char *cls, const char *title) { return 0; }
void *GetActiveWindow(void) { return 0; }
void *GetDesktopWindow(void) { return 0; }
int IsWindowVisible(void *hwnd)
{
	intptr_t h = (intptr_t)hwnd;
	return h >= 1 && h <= nwindows && windows[h - 1].visible;
}
void *SetFocus(void *hwnd) { return 0; }
intptr_t SendMessage(void *hwnd, uint32_t msg, uintptr_t wParam, intptr_t lParam) { return 0; }
int ShowWindow(void *hwnd, int cmd) { return 0; }

/* Hooks are kept in the order they were set; the newest one gets the messages, as the head of Windows' chain. */
void *SetWindowsHookEx(int idHook, HOOKPROC proc, void *hMod, uint32_t threadId)
{
	if (proc == 0 || nhooks == MAX_HOOKS)
		return 0;
	hooks[nhooks].handle = ++lastHandle;
	hooks[nhooks].proc = proc;
	return (void *)hooks[nhooks++].handle;
}

int UnhookWindowsHookEx(void *hhk)
{
	for (int i = 0; i < nhooks; i++) {
		if (hooks[i].handle == (intptr_t)hhk) {
			memmove(&hooks[i], &hooks[i + 1], (nhooks - i - 1) * sizeof(hooks[0]));
			nhooks--;
			return 1;
		}
	}
	return 0;
}

intptr_t CallNextHookEx(void *hhk, int nCode, uintptr_t wParam, intptr_t lParam) { return 0; }

/* Host side: delivers one mouse message (WM_LBUTTONDOWN 0x201, UP 0x202, DBLCLK 0x203, ...) at screen point x, y.
   Returns the hook's result, non-zero when it swallowed the message; 0 when no hook is kept. */
int StandInMouseMessage(unsigned int msg, int x, int y)
{
	MSLLHOOKSTRUCT s = { { x, y }, 0, 0, 0, 0 };
	if (nhooks == 0)
		return 0;
	return (int)hooks[nhooks - 1].proc(0, msg, (intptr_t)&s);
}

/* Host side: adds the top-level window of that class and title, or updates the one kept, with its visibility.
   Returns its handle; 0 when the table is full or the class or title is too long. */
void *StandInWindow(const char *cls, const char *title, int visible)
{
	intptr_t h = (intptr_t)FindWindow(cls, title);
	if (h == 0) {
		if (nwindows == MAX_WINDOWS || strlen(cls) >= sizeof(windows[0].cls) || strlen(title) >= sizeof(windows[0].title))
			return 0;
		strcpy(windows[nwindows].cls, cls);
		strcpy(windows[nwindows].title, title);
		h = ++nwindows;
	}
	windows[h - 1].visible = visible;
	return (void *)h;
}
