/*
 * Drives the client's GUI handlers without a renderer: each test finds windows by slash-separated
 * name path, raises their CEGUI events through GUIContext and checks window state, the shared data
 * controller and the messages that the server connection kept. The constructor runs before each
 * test, so ControllerUI is initialized again and the sent list starts empty every time.
 * AssertRootActive follows each handler that should hand focus back to the GUI root, and then
 * moves focus away again so that a later check in the same test cannot pass on the old focus.
 */
using System;
using Meridian59.Common.Enums;
using Meridian59.Data.Models;
using Meridian59.Ogre;
using Xunit;

public unsafe class GuiTests
{
    /// <summary>
    /// Taken from the singleton, so every test instance works on the same controller object.
    /// </summary>
    private readonly DataControllerOgre data = OgreClient.Singleton.Data;

    public GuiTests()
    {
        ControllerUI.Initialize();
        // Emptied here so Assert.Single sees only the messages this test caused.
        OgreClient.Singleton.ServerConnection.Sent.Clear();
    }

    /// <summary>
    /// Also used by InputTests, which share the same window tree.
    /// </summary>
    internal static void Fire(string namePath, string eventName)
    {
        CEGUI.GUIContext.FireEvent(ControllerUI.Find(namePath), eventName);
    }

    internal static CEGUI.WindowState Window(string namePath)
    {
        return CEGUI.WindowState.Of(ControllerUI.Find(namePath));
    }

    /// <summary>
    /// Setting Active to Buy afterwards means the next call only passes if a handler moved focus to
    /// the root again.
    /// </summary>
    private static void AssertRootActive()
    {
        Assert.True(CEGUI.GUIContext.Active == ControllerUI.GUIRoot);
        CEGUI.GUIContext.Active = ControllerUI.Find("Buy");
    }

    [Fact]
    public void BuyListSumsPriceTimesAmountAndCloseEmptiesIt()
    {
        // The expected sum is 10 * 2 + 5 * 3 = 20 + 15 = 35.
        data.Buy.Items.Add(new BuyItem { Name = "Mace", Price = 10, Amount = 2 });
        data.Buy.Items.Add(new BuyItem { Name = "Apple", Price = 5, Amount = 3 });
        data.Buy.IsVisible = true;
        // Buy is made active so the close below has to move focus to the root.
        CEGUI.GUIContext.Active = ControllerUI.Find("Buy");
        Fire("Buy/List", "ValueChanged");
        Assert.Equal("35", Window("Buy/Sum").Text);
        Fire("Buy", "CloseClicked");
        Assert.False(Window("Buy").Visible);
        Assert.Empty(data.Buy.Items);
        AssertRootActive();
    }

    [Fact]
    public void ConfirmPopupHidesThenRaisesConfirmOrCancel()
    {
        string raised = "";
        // Each handler records its event and the popup's Visible at that moment, so "False" shows
        // the popup was hidden before the event was raised.
        EventHandler confirm = (sender, e) => raised += "Confirm" + Window("ConfirmPopup").Visible;
        EventHandler cancel = (sender, e) => raised += "Cancel" + Window("ConfirmPopup").Visible;
        ControllerUI.ConfirmPopup.Confirm += confirm;
        ControllerUI.ConfirmPopup.Cancel += cancel;
        Fire("ConfirmPopup/Yes", "Clicked");
        AssertRootActive();
        // Shown again so the No click starts from a visible popup.
        Window("ConfirmPopup").Visible = true;
        Fire("ConfirmPopup/No", "Clicked");
        AssertRootActive();
        // Removed because ControllerUI is static and would otherwise call them in later tests.
        ControllerUI.ConfirmPopup.Confirm -= confirm;
        ControllerUI.ConfirmPopup.Cancel -= cancel;
        Assert.Equal("ConfirmFalseCancelFalse", raised);
    }

    [Fact]
    public void AmountDropsTheTypedCountAndSendsNothingForText()
    {
        ControllerUI.Amount.ID = 7;
        Window("Amount/Count").Text = "3";
        Fire("Amount/OK", "Clicked");
        // The IDs must be uint, since Assert.Equal compares the boxed elements with Equals and a
        // boxed int 7 is not equal to a boxed 7u.
        Assert.Equal(new object[] { "ReqDrop", 7u, 3u }, Assert.Single(OgreClient.Singleton.ServerConnection.Sent));
        Assert.False(Window("Amount").Visible);
        // Text that is not a number sends nothing, so the count stays at one.
        Window("Amount/Count").Text = "x";
        Fire("Amount/OK", "Clicked");
        Assert.Single(OgreClient.Singleton.ServerConnection.Sent);
    }

    [Fact]
    public void WizardBackSelectsThePreviousTabAndStaysOnTheFirst()
    {
        CEGUI.WindowState tabs = Window("AvatarCreateWizard/Tabs");
        tabs.SelectedTab = 2;
        Fire("AvatarCreateWizard/Back", "Clicked");
        Assert.Equal(1uL, tabs.SelectedTab);
        // Going back changes only the selection and leaves all three tabs in place.
        Assert.Equal(3, tabs.Children.Count);
        tabs.SelectedTab = 0;
        Fire("AvatarCreateWizard/Back", "Clicked");
        // On the first tab Back keeps 0 instead of stepping below it, which for a ulong would wrap
        // to its maximum.
        Assert.Equal(0uL, tabs.SelectedTab);
    }

    [Fact]
    public void ActionButtonsShowActionsAndSwitchToShopMode()
    {
        // Hidden first so that the click is what makes it visible.
        Window("Actions").Visible = false;
        Fire("ActionButtons/Actions", "Clicked");
        Assert.True(Window("Actions").Visible);
        Fire("Actions", "CloseClicked");
        Assert.False(Window("Actions").Visible);
        Fire("ActionButtons/Shop", "Clicked");
        Assert.Equal(UIMode.Shop, data.UIMode);
    }

    [Fact]
    public void GuildWindowsSendClaimShieldAndClearOrHideTheirData()
    {
        Fire("GuildInfo/ClaimShield", "Clicked");
        Assert.Equal(new object[] { "UserCommandClaimShield", true }, Assert.Single(OgreClient.Singleton.ServerConnection.Sent));
        data.GuildInfo.GuildName = "Guild";
        data.GuildInfo.Members.Add("Member");
        // These sum to 5 before the close, so a sum of 0 after it shows the shield data was reset.
        data.GuildShieldInfo.Color1 = 3;
        data.GuildShieldInfo.Design = 2;
        Fire("GuildInfo", "CloseClicked");
        Assert.Equal("", data.GuildInfo.GuildName);
        Assert.Empty(data.GuildInfo.Members);
        Assert.Equal(0, data.GuildShieldInfo.Color1 + data.GuildShieldInfo.Design);
        AssertRootActive();
        data.GuildAskData.IsVisible = true;
        Fire("GuildAsk", "CloseClicked");
        Assert.False(data.GuildAskData.IsVisible || Window("GuildAsk").Visible);
        AssertRootActive();
        // The same checks run for the Cancel button, which raises Clicked, and for the window's
        // own close button, which raises CloseClicked.
        foreach (string namePath in new[] { "GuildHalls/Cancel", "GuildHalls" })
        {
            data.GuildHallsInfo.HallNames.Add("Hall");
            // Setting the data flag is what shows the window, as the next line checks.
            data.GuildHallsInfo.IsVisible = true;
            Assert.True(Window("GuildHalls").Visible);
            Fire(namePath, namePath == "GuildHalls" ? "CloseClicked" : "Clicked");
            Assert.Empty(data.GuildHallsInfo.HallNames);
            Assert.False(Window("GuildHalls").Visible);
            AssertRootActive();
        }
    }

    [Fact]
    public void ResizeBeforeTheGUIIsInitializedChangesNothing()
    {
        // Simulates a resize arriving before the GUI exists, and the flag is restored before the
        // assert so later tests see an initialized GUI.
        ControllerUI.IsInitialized = false;
        Module1.HandleWindowResized(null, null);
        ControllerUI.IsInitialized = true;
        // StartTests shows the opposite case, where a resize after start-up sets this flag.
        Assert.False(CEGUI.WindowState.Of(ControllerUI.GUIRoot).AlwaysOnTop);
    }
}
