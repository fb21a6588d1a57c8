/*
 * Checks the loading bar that follows OGRE resource loading: a resource group over a temporary
 * folder raises script parse events to the listener that OgreClient.Listen attaches, and the bar's
 * text and its Done and Total counts are read both during and after loading. The second test calls
 * the world geometry stage handlers directly.
 */
using System.IO;
using Meridian59.Ogre;
using Xunit;

public unsafe class LoadingBarTests
{
    private readonly CEGUI.WindowState loadingBar;

    public LoadingBarTests()
    {
        ControllerUI.Initialize();
        loadingBar = CEGUI.WindowState.Of(ControllerUI.LoadingBar.Window);
    }

    [Fact]
    public void LoadingBarCountsTheScriptsThenShowsTheGroup()
    {
        // A random folder name keeps each run's files apart.
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        foreach (string file in new[] { "a.material", "b.compositor", "c.png" })
        {
            File.WriteAllText(Path.Combine(folder, file), "");
        }

        Ogre.ResourceGroupManager resources = new Ogre.ResourceGroupManager(folder);
        // An unmanaged local, so its address can be taken without fixed, and it lives until the
        // method ends.
        LoadingBarResourceGroupListener listener;
        OgreClient.Listen(resources, &listener);
        // The first script is skipped, and still counts.
        resources.ScriptParseStarted += (scriptName, skipThisScript) => *skipThisScript = ControllerUI.LoadingBar.Done == 0;
        string lastScript = null;
        string afterScripts = null;
        resources.ScriptParseEnded += (scriptName, skipped) =>
        {
            // Copies the name out through its char pointer and Length.
            lastScript = new string(scriptName->Text, 0, (int)scriptName->Length);
            // Overwritten at the end of every script, so only the last script's view of the bar is
            // kept.
            afterScripts = loadingBar.Text + " " + ControllerUI.LoadingBar.Done + "/" + ControllerUI.LoadingBar.Total;
        };
        resources.InitialiseResourceGroup("General");
        // Two of the three files end as scripts here, and the skipped first one still counts
        // toward the 2/2.
        Assert.Equal(lastScript + " 2/2", afterScripts);
        Assert.Equal("General 0/3", loadingBar.Text + " " + ControllerUI.LoadingBar.Done + "/" + ControllerUI.LoadingBar.Total);
    }

    [Fact]
    public void WorldGeometryStageShowsItsDescriptionAndCountsOne()
    {
        Ogre.ResourceGroupManager.WithStdString("Terrain", description => Module1.OnWorldGeometryStageStarted(null, description));
        // Read between start and end so the check covers only the end handler.
        ulong done = ControllerUI.LoadingBar.Done;
        Module1.OnWorldGeometryStageEnded(null);
        Assert.Equal("Terrain", loadingBar.Text);
        Assert.Equal(done + 1, ControllerUI.LoadingBar.Done);
    }
}
