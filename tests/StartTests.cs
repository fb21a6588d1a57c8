/*
 * Covers start-up and low-level helpers: WinMain runs on its own thread until its window is
 * closed, settings are loaded from the first of two files that exists, the allocators are tried
 * with zero, small, large and overflowing counts, and file mode flags are converted. Tests in the
 * whole assembly run one at a time, since these tests and the other classes share ControllerUI and
 * OgreClient.Singleton static state.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Meridian59.Ogre;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class StartTests
{
    [Fact]
    public void WinMainRunsTheFrameLoopUntilTheWindowIsClosed()
    {
        int exitCode = -1;
        // Cleared first so that the wait below sees this run's start-up, not an earlier test's.
        ControllerUI.IsInitialized = false;
        // WinMain blocks in its frame loop, so it needs a thread of its own, and Windows Forms
        // needs that thread in STA.
        Thread main = new Thread(() => exitCode = Module1.WinMain(null, null, null, 1));
        main.SetApartmentState(ApartmentState.STA);
        main.Start();
        Assert.True(SpinWait.SpinUntil(() => ControllerUI.IsInitialized, 20000));
        Form window = Application.OpenForms.Cast<Form>().First(form => form.Visible);
        // Resizing once the GUI is up puts its root on top.
        window.Invoke((Action)(() => window.ClientSize = new System.Drawing.Size(640, 480)));
        Assert.True(SpinWait.SpinUntil(() => CEGUI.WindowState.Of(ControllerUI.GUIRoot).AlwaysOnTop, 20000));
        // A frame listener that answered false would have ended the loop by now.
        Thread.Sleep(300);
        Assert.True(main.IsAlive);
        // BeginInvoke keeps this thread from waiting on the form thread while it shuts down.
        window.BeginInvoke((Action)window.Close);
        Assert.True(main.Join(20000));
        Assert.Equal(0, exitCode);
        Assert.True(window.IsDisposed);
    }

    [Fact]
    public void SettingsComeFromTheFirstFileThatExists()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        string first = Path.Combine(folder, "first.xml");
        string second = Path.Combine(folder, "second.xml");
        OgreClientConfig config = new OgreClientConfig();
        // Neither file exists yet, so the default width of 1024 is kept.
        config.Load(first, second);
        Assert.Equal(1024, config.DisplayWidth);
        File.WriteAllText(second, "<configuration><display width=\"640\" height=\"480\" /><resources folder=\"data\" /></configuration>");
        config.Load(first, second);
        Assert.Equal(new object[] { 640, 480, "data" }, new object[] { config.DisplayWidth, config.DisplayHeight, config.ResourcesPath });
        // Once the first file exists it wins, so its 800 replaces the 640 from the second.
        File.WriteAllText(first, "<configuration><display width=\"800\" height=\"600\" /><resources folder=\"res\" /></configuration>");
        config.Load(first, second);
        Assert.Equal(800, config.DisplayWidth);
    }

    /// <summary>
    /// Pointer types cannot be generic arguments, so Func and Action cannot describe these lambdas.
    /// </summary>
    private delegate void* Allocator(ulong count);

    private delegate void Free(void* block);

    [Fact]
    public void AllocatorsGiveNullUsableBlocksOrThrow()
    {
        // The second argument is the byte size of one element, which Check multiplies by the
        // count.
        Check(count => Module1.AllocateListNodes(null, count), 96, block => Module1.DeallocateListNode(null, (std.ListNode*)block));
        Check(count => Module1.AllocateMapNodes(null, count), 24, block => Module1.FreeMapNode(null, (std.MapNode*)block));
        Check(count => Module1.AllocateTreeNodes(null, count), 216, block => Module1.DeallocateTreeNode(null, (std.TreeNode*)block));
        Check(count => Module1.AllocateParticleSystemPointers(null, count), 8, Module1.FreeRawBlock);
        Check(count => Module1.AllocateParticleHandlers(null, count), 8, Module1.FreeRawBuffer);
        ParticleUniverse.ParticleEventHandler** handlers = Module1.AllocateParticleHandlers(null, 4);
        // Values 1 and 2 are only compared, never dereferenced.
        handlers[0] = (ParticleUniverse.ParticleEventHandler*)1;
        handlers[1] = (ParticleUniverse.ParticleEventHandler*)2;
        // Copies the range [0, 2) to the slots starting at index 2.
        Module1.CopyParticleHandlers(null, handlers, handlers + 2, handlers + 2);
        Assert.True(handlers[2] == handlers[0] && handlers[3] == handlers[1]);
        Module1.FreeRawMemory(handlers);
    }

    private static void Check(Allocator allocate, ulong size, Free free)
    {
        Assert.True(allocate(0) == null);
        // One small block and one of 4096 bytes or more, each written from end to end.
        foreach (ulong count in new ulong[] { 1, 4096 / size + 1 })
        {
            byte* block = (byte*)allocate(count);
            for (ulong i = 0; i < count * size; i++)
            {
                block[i] = 0xAB;
            }

            free(block);
        }

        // Past the pinned count the byte size would wrap to a small one.
        Assert.Throws<OutOfMemoryException>(() => allocate(ulong.MaxValue / size + 1));
    }

    [Theory]
    [InlineData(0, 6)]
    [InlineData(1, 2)]
    [InlineData(2, 4)]
    [InlineData(3, 0)]
    [InlineData(5, 18)]
    [InlineData(8, 14)]
    public void FileModeFlagsAreConverted(int mode, int flags)
    {
        // Each row pairs a mode with the flags it must convert to.
        Assert.Equal(flags, Module1.ConvertFileModeFlags(mode));
    }
}
