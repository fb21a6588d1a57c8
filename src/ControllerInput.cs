namespace Meridian59.Ogre
{
    /// <summary>
    /// Hands the keyboard and mouse input from OIS to the GUI. Each handler returns true, which
    /// tells OIS the event was taken.
    /// </summary>
    internal static unsafe class ControllerInput
    {
        internal static bool OISKeyboard_KeyPressed(OIS.KeyEvent* arg)
        {
            CEGUI.GUIContext.InjectKeyDown(arg->Key);
            return true;
        }

        internal static bool OISKeyboard_KeyReleased(OIS.KeyEvent* arg)
        {
            CEGUI.GUIContext.InjectKeyUp(arg->Key);
            return true;
        }

        internal static bool OISMouse_MouseMoved(OIS.MouseEvent* arg)
        {
            // A window being dragged follows the mouse's motion.
            if (ControllerUI.MovingWindow != null)
            {
                CEGUI.WindowState window = CEGUI.WindowState.Of(ControllerUI.MovingWindow);
                window.X += arg->RelX;
                window.Y += arg->RelY;
            }

            CEGUI.GUIContext.InjectMousePosition(arg->X, arg->Y);
            return true;
        }

        internal static bool OISMouse_MousePressed(OIS.MouseEvent* arg, OIS.MouseButtonID id)
        {
            CEGUI.GUIContext.InjectMouseButtonDown((int)id);
            return true;
        }

        internal static bool OISMouse_MouseReleased(OIS.MouseEvent* arg, OIS.MouseButtonID id)
        {
            CEGUI.GUIContext.InjectMouseButtonUp((int)id);
            return true;
        }
    }
}
