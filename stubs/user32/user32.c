/*
 * Stand-in for the five functions of Windows' user32.dll that src/Native/User32.cs calls
 * (EnumWindows, GetWindowText, SetForegroundWindow, SendMessage, FindWindowEx), over the X
 * display that DISPLAY names, with libX11. Built as libuser32.so, which Mono loads for
 * DllImport("user32.dll") when it sits beside the program. A window handle is an X window id;
 * the top-level windows are the root window's children. Strings are ANSI (UTF-8 here) and bool
 * is a 4-byte BOOL, as User32.cs declares them.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xatom.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef int32_t (*EnumWindowsProc)(intptr_t handle, int32_t param);

static Display *display;

static Display *open_display(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

/* The window's title: _NET_WM_NAME, else WM_NAME. The caller frees it with XFree. */
static char *window_title(Window window)
{
    Atom type, netName = XInternAtom(display, "_NET_WM_NAME", False);
    int format;
    unsigned long count, after;
    unsigned char *value = NULL;
    char *name = NULL;
    if (XGetWindowProperty(display, window, netName, 0, 4096, False, AnyPropertyType, &type, &format,
                           &count, &after, &value) == Success && value && count > 0)
        return (char *)value;
    if (value)
        XFree(value);
    if (XFetchName(display, window, &name) && name)
        return name;
    return NULL;
}

/* Calls back with each top-level window until the callback answers FALSE. */
int32_t EnumWindows(EnumWindowsProc callback, int32_t param)
{
    Window root, parent, *children = NULL;
    unsigned int count = 0;
    if (!open_display() || !XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &count))
        return 0;
    for (unsigned int i = 0; i < count; i++) {
        if (!callback((intptr_t)children[i], param))
            break;
    }
    if (children)
        XFree(children);
    return 1;
}

/* Copies at most count - 1 bytes of the title and a terminator; returns the length copied. */
int32_t GetWindowText(intptr_t handle, char *title, int32_t count)
{
    if (!open_display() || count <= 0)
        return 0;
    char *name = window_title((Window)handle);
    if (!name) {
        title[0] = 0;
        return 0;
    }
    size_t n = strlen(name);
    if (n > (size_t)count - 1)
        n = (size_t)count - 1;
    memcpy(title, name, n);
    title[n] = 0;
    XFree(name);
    return (int32_t)n;
}

/* Raises the window, gives it the input focus and asks a window manager to activate it; with no
 * window manager running (as under a bare Xvfb), marks it active on the root window itself, as a
 * window manager would. */
int32_t SetForegroundWindow(intptr_t handle)
{
    if (!open_display())
        return 0;
    Window window = (Window)handle, root = DefaultRootWindow(display);
    Atom active = XInternAtom(display, "_NET_ACTIVE_WINDOW", False), type;
    int format;
    unsigned long count, after;
    unsigned char *wm = NULL;
    XGetWindowProperty(display, root, XInternAtom(display, "_NET_SUPPORTING_WM_CHECK", False), 0, 1,
                       False, XA_WINDOW, &type, &format, &count, &after, &wm);
    if (wm)
        XFree(wm);
    else
        XChangeProperty(display, root, active, XA_WINDOW, 32, PropModeReplace, (unsigned char *)&window, 1);
    XEvent event;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = window;
    event.xclient.message_type = active;
    event.xclient.format = 32;
    event.xclient.data.l[0] = 2; /* from a pager: a direct request */
    event.xclient.data.l[1] = CurrentTime;
    XSendEvent(display, root, False, SubstructureRedirectMask | SubstructureNotifyMask, &event);
    XRaiseWindow(display, window);
    XSetInputFocus(display, window, RevertToParent, CurrentTime);
    XSync(display, False);
    return 1;
}

/* Delivers the message to the window's WndProc the way Mono's Windows Forms takes one from outside:
 * a client message of type _SWF_PostMessageAtom sent to the top-level window, with the form's
 * handle (the window's first child, or the window itself when it has none), the message, wParam
 * and lParam as its data. X answers nothing, so the result is 0. */
intptr_t SendMessage(intptr_t handle, uint32_t message, intptr_t wParam, intptr_t lParam)
{
    Window root, parent, *children = NULL;
    unsigned int count = 0;
    if (!open_display())
        return 0;
    XEvent event;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)handle;
    event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    event.xclient.format = 32;
    XQueryTree(display, (Window)handle, &root, &parent, &children, &count);
    event.xclient.data.l[0] = count > 0 ? (long)children[0] : (long)handle;
    event.xclient.data.l[1] = (long)message;
    event.xclient.data.l[2] = (long)wParam;
    event.xclient.data.l[3] = (long)lParam;
    if (children)
        XFree(children);
    XSendEvent(display, (Window)handle, False, NoEventMask, &event);
    XFlush(display);
    return 0;
}

/* The first child of parent (the root window for 0) after childAfter whose WM_CLASS class and
 * title match those given (a null one matches any); 0 when there is none. */
intptr_t FindWindowEx(intptr_t parent, intptr_t childAfter, const char *className, const char *windowName)
{
    Window root, up, *children = NULL;
    unsigned int count = 0;
    intptr_t found = 0;
    if (!open_display())
        return 0;
    if (!XQueryTree(display, parent ? (Window)parent : DefaultRootWindow(display), &root, &up, &children, &count))
        return 0;
    int started = childAfter == 0;
    for (unsigned int i = 0; i < count && !found; i++) {
        if (!started) {
            started = (intptr_t)children[i] == childAfter;
            continue;
        }
        XClassHint hint = {NULL, NULL};
        int classMatches = !className;
        if (className && XGetClassHint(display, children[i], &hint)) {
            classMatches = hint.res_class && strcmp(hint.res_class, className) == 0;
            XFree(hint.res_name);
            XFree(hint.res_class);
        }
        int nameMatches = !windowName;
        if (windowName) {
            char *name = window_title(children[i]);
            nameMatches = name && strcmp(name, windowName) == 0;
            if (name)
                XFree(name);
        }
        if (classMatches && nameMatches)
            found = (intptr_t)children[i];
    }
    if (children)
        XFree(children);
    return found;
}
