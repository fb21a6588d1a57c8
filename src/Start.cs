/*
 * The program's entry point passes control to WinMain and returns its result.
 */
using System;

internal partial class Module1
{
    [STAThread]
    internal unsafe static int Main()
    {
        return WinMain(null, null, null, 1);
    }
}
