/* Stand-in for the Windows API functions that BelveTo imports from user32.dll. Each export hands
 * its call to the managed part (stubs/win32/Win32.cs), which registers its callbacks with
 * StubRegister when the Word stand-in's application starts. Built as libuser32.so. */
#include <stdint.h>

typedef void *(*find_fn)(const char *, const char *);
typedef void *(*parent_fn)(void *, void *);
typedef int (*move_fn)(void *, int, int, int, int, int);
typedef int (*rect_fn)(void *, int *);
typedef int (*menu_fn)(void *, int);
typedef int (*draw_fn)(void *);
typedef void *(*post_fn)(void *, int, int, int);
typedef uint32_t (*pid_fn)(void *, uint32_t *);

static find_fn find_cb;
static parent_fn parent_cb;
static move_fn move_cb;
static rect_fn rect_cb;
static menu_fn menu_cb;
static draw_fn draw_cb;
static post_fn post_cb;
static pid_fn pid_cb;

void StubRegister(void **fns)
{
	find_cb = (find_fn)fns[0];
	parent_cb = (parent_fn)fns[1];
	move_cb = (move_fn)fns[2];
	rect_cb = (rect_fn)fns[3];
	menu_cb = (menu_fn)fns[4];
	draw_cb = (draw_fn)fns[5];
	post_cb = (post_fn)fns[6];
	pid_cb = (pid_fn)fns[7];
}

void *FindWindow(const char *cls, const char *title) { return find_cb ? find_cb(cls, title) : 0; }
void *SetParent(void *child, void *parent) { return parent_cb ? parent_cb(child, parent) : 0; }
int MoveWindow(void *wnd, int x, int y, int w, int h, int repaint) { return move_cb ? move_cb(wnd, x, y, w, h, repaint) : 0; }
int GetWindowRect(void *wnd, int *rect) { return rect_cb ? rect_cb(wnd, rect) : 0; }
int GetSystemMenu(void *wnd, int revert) { return menu_cb ? menu_cb(wnd, revert) : 0; }
int DrawMenuBar(void *wnd) { return draw_cb ? draw_cb(wnd) : 0; }
void *PostMessage(void *wnd, int msg, int wparam, int lparam) { return post_cb ? post_cb(wnd, msg, wparam, lparam) : 0; }
uint32_t GetWindowThreadProcessId(void *wnd, uint32_t *pid) { return pid_cb ? pid_cb(wnd, pid) : 0; }
