/*
 * Checks that device input reaches the GUI: OIS keyboard and mouse objects wrap a form that is
 * never shown, OgreClient.Listen attaches the client's handlers to them, and form events raised by
 * reflection act as the user's input. One test follows keys and clicks to the active CEGUI window
 * and also calls the Module1 handlers directly; the other drags windows by firing mouse button
 * events and moving the mouse.
 */
using System.Reflection;
using System.Windows.Forms;
using Meridian59.Ogre;
using Xunit;

public unsafe class InputTests
{
    private readonly Form window = new Form();

    public InputTests()
    {
        ControllerUI.Initialize();
        // The handlers do not read their listener, so none is made here.
        OgreClient.Listen(new OIS.Keyboard(window), null, new OIS.Mouse(window), null);
    }

    // Raises a form event as Windows Forms does for the device's input.
    private void Raise(string method, System.EventArgs e)
    {
        // OnKeyDown, OnMouseMove and the rest are protected members of Control, hence the
        // NonPublic and Instance lookup.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { e });
    }

    private void MoveMouse(int x, int y)
    {
        Raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
    }

    [Fact]
    public void KeysReachTheActiveWindowAndAClickActivatesTheRoot()
    {
        string seen = "";
        CEGUI.GUIContext.Active = ControllerUI.Find("Buy");
        // String concatenation never gives null, so each callback records the key code and always
        // returns true.
        CEGUI.GUIContext.SubscribeEvent(CEGUI.GUIContext.Active, "KeyDown", e => (seen += "Down" + e->Code) != null);
        CEGUI.GUIContext.SubscribeEvent(CEGUI.GUIContext.Active, "KeyUp", e => (seen += "Up" + e->Code) != null);
        Raise("OnKeyDown", new KeyEventArgs(Keys.A));
        Raise("OnKeyUp", new KeyEventArgs(Keys.A));
        // Keys.A has the value 65, so each key event passed its code through unchanged.
        Assert.Equal("Down65Up65", seen);
        Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        Raise("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        Assert.True(CEGUI.GUIContext.Active == ControllerUI.GUIRoot);
        OIS.KeyEvent key = new OIS.KeyEvent();
        OIS.MouseEvent mouse = new OIS.MouseEvent();
        // Called directly with a null device, every handler still answers true.
        Assert.True(Module1.HandleKeyPressed(null, &key) && Module1.HandleKeyReleased(null, &key) && Module1.HandleMouseMoved(null, &mouse));
        Assert.True(Module1.HandleMousePressed(null, &mouse, OIS.MouseButtonID.MB_Left) && Module1.HandleMouseReleased(null, &mouse, OIS.MouseButtonID.MB_Left));
    }

    [Fact]
    public void DraggedWindowsFollowTheMouseUntilReleased()
    {
        // Sets the mouse position that the drag below starts from.
        MoveMouse(100, 100);
        GuiTests.Fire("ActionButtons", "MouseButtonDown");
        Assert.True(ControllerUI.MovingWindow == ControllerUI.ActionButtons.Window);
        CEGUI.WindowState buttons = CEGUI.WindowState.Of(ControllerUI.ActionButtons.Window);
        MoveMouse(115, 96);
        // The window moved by the mouse delta, (115 - 100, 96 - 100) = (15, -4), which equals its
        // position here.
        Assert.Equal(new[] { 15f, -4f }, new[] { buttons.X, buttons.Y });
        GuiTests.Fire("ActionButtons", "MouseButtonUp");
        // After release the window stays where it is, while the GUI context still follows the
        // mouse to (130, 90).
        MoveMouse(130, 90);
        Assert.Equal(new[] { 15f, -4f }, new[] { buttons.X, buttons.Y });
        Assert.Equal(new[] { 130f, 90f }, new[] { CEGUI.GUIContext.MouseX, CEGUI.GUIContext.MouseY });
        GuiTests.Fire("Avatar", "MouseButtonDown");
        Assert.True(ControllerUI.MovingWindow == ControllerUI.Avatar.Window);
        GuiTests.Fire("Avatar", "MouseButtonUp");
        // Releasing the mouse over a dragged window clears MovingWindow.
        Assert.True(ControllerUI.MovingWindow == null);
    }
}
