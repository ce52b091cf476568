// Stand-in for the CAD host's visual manager (HostMgd.Native): the colours of the host's theme,
// light or dark. The host (here the launcher) changes the theme, which raises ThemeChangedEvent.
using System;
using System.Drawing;

namespace HostMgd.Native
{
    public enum ThemeElem
    {
    }

    public enum ThemeElemState
    {
    }

    public delegate void ThemeChangedEventHandler();

    public static class VisualManager
    {
        private static bool s_dark;

        public static event ThemeChangedEventHandler ThemeChangedEvent;

        /// <summary>
        /// The host's theme: dark or light.
        /// </summary>
        public static bool DarkTheme
        {
            get { return s_dark; }
            set
            {
                if (s_dark == value)
                    return;
                s_dark = value;
                ThemeChangedEvent?.Invoke();
            }
        }

        public static Color ThemeBkColor
        {
            get { return s_dark ? Color.FromArgb(45, 45, 48) : Color.FromArgb(240, 240, 240); }
        }

        public static Color ThemeTextColor()
        {
            return s_dark ? Color.FromArgb(220, 220, 220) : Color.Black;
        }

        /// <summary>
        /// Every element is drawn alike: the higher its state, the further its colour goes from the
        /// background toward the theme's accent colour.
        /// </summary>
        public static Color getColor(ThemeElem elem, ThemeElemState state)
        {
            Color back = ThemeBkColor;
            Color accent = s_dark ? Color.FromArgb(0, 122, 204) : Color.FromArgb(51, 153, 255);
            double t = Math.Min(Math.Max((int)state, 0), 4) / 4.0;
            return Color.FromArgb((int)(back.R + (accent.R - back.R) * t), (int)(back.G + (accent.G - back.G) * t),
                (int)(back.B + (accent.B - back.B) * t));
        }
    }
}
