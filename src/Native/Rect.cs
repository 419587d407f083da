namespace Velbeza.Shared.Native
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// A window's rectangle in screen coordinates, as GetWindowRect fills it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
