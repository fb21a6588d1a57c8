using System;

internal partial class Module1
{
    [STAThread]
    internal static int Main()
    {
        unsafe
        {
            return WinMain(null, null, null, 1);
        }
    }
}
