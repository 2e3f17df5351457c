/*
 * Window display modes: Fullscreen, value zero, or Overlay.
 */
namespace LanvaRa.UI
{
    public enum WindowMode
    {
        Fullscreen,
        Overlay
    }
}
