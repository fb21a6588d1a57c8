// Stand-in for the OIS input library: a keyboard and a mouse read from the render window's
// WinForms form. Each key and mouse event calls the callback registered for it.
using System.Windows.Forms;

namespace OIS
{
    internal unsafe delegate bool KeyCallback(KeyEvent* arg);
    internal unsafe delegate bool MouseMovedCallback(MouseEvent* arg);
    internal unsafe delegate bool MouseButtonCallback(MouseEvent* arg, MouseButtonID id);

    internal enum MouseButtonID
    {
        MB_Left,
        MB_Right,
        MB_Middle
    }

    internal struct KeyEvent
    {
        internal int Key;
    }

    // The position and the motion since the last mouse event.
    internal struct MouseEvent
    {
        internal int X;
        internal int Y;
        internal int RelX;
        internal int RelY;
    }

    internal unsafe sealed class Keyboard
    {
        internal KeyCallback KeyPressed;
        internal KeyCallback KeyReleased;

        internal Keyboard(Control window)
        {
            window.KeyDown += (sender, e) => Raise(KeyPressed, e);
            window.KeyUp += (sender, e) => Raise(KeyReleased, e);
        }

        private static void Raise(KeyCallback callback, KeyEventArgs e)
        {
            // The key is the WinForms key code in this stub, whereas OIS reports its own KeyCode
            // values.
            KeyEvent arg = new KeyEvent { Key = (int)e.KeyCode };
            callback(&arg);
        }
    }

    internal unsafe sealed class Mouse
    {
        internal MouseMovedCallback MouseMoved;
        internal MouseButtonCallback MousePressed;
        internal MouseButtonCallback MouseReleased;
        private int x;
        private int y;

        internal Mouse(Control window)
        {
            window.MouseMove += (sender, e) =>
            {
                MouseEvent arg = Next(e);
                MouseMoved(&arg);
            };
            window.MouseDown += (sender, e) => Raise(MousePressed, e);
            window.MouseUp += (sender, e) => Raise(MouseReleased, e);
        }

        private MouseEvent Next(MouseEventArgs e)
        {
            MouseEvent arg = new MouseEvent { X = e.X, Y = e.Y, RelX = e.X - x, RelY = e.Y - y };
            x = e.X;
            y = e.Y;
            return arg;
        }

        private void Raise(MouseButtonCallback callback, MouseEventArgs e)
        {
            MouseEvent arg = Next(e);
            // Any button other than right or middle becomes MB_Left in this stub, unlike OIS,
            // which has its own ids for further buttons.
            callback(&arg, e.Button == MouseButtons.Right ? MouseButtonID.MB_Right : e.Button == MouseButtons.Middle ? MouseButtonID.MB_Middle : MouseButtonID.MB_Left);
        }
    }
}
