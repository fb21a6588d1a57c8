/*
 * Initialize loads the root layout from the configured resource folder, stores the windows the
 * nested classes use, wires Module1's handlers to named window events and keeps three windows'
 * visibility in step with their models; it needs the config loaded first and must run before a
 * nested class reads its Window. Windows are found by slash-separated path below the root, which
 * Find hands to Module1 as a CEGUI string laid over the pinned managed chars. The nested classes
 * hold per-window state: LoadingBar keeps progress counts, Amount sends a drop request, Buy totals
 * the basket and ConfirmPopup raises events for its buttons.
 */
using System;
using System.IO;
using System.Linq;
using Meridian59.Data.Models;

namespace Meridian59.Ogre
{
    /// <summary>
    /// The GUI: finds the layout's windows, subscribes the handlers in Module1 to their events and
    /// shows or hides the windows that follow a model's IsVisible.
    /// </summary>
    internal static unsafe class ControllerUI
    {
        internal static bool IsInitialized { get; set; }

        internal static CEGUI.Window* GUIRoot { get; private set; }

        // The window that the mouse drags, if any.
        internal static CEGUI.Window* MovingWindow { get; set; }

        internal static void ActivateRoot()
        {
            CEGUI.GUIContext.Active = GUIRoot;
        }

        internal static void Initialize()
        {
            DataControllerOgre data = OgreClient.Singleton.Data;
            // GUIRoot must be set before any Find below, since every lookup starts from it.
            GUIRoot = CEGUI.GUIContext.LoadLayout(Path.Combine(OgreClient.Singleton.Config.ResourcesPath, "Root.layout"));
            LoadingBar.Window = Find("LoadingBar");
            ActionButtons.Window = Find("ActionButtons");
            Actions.Window = Find("Actions");
            Amount.Window = Find("Amount");
            Avatar.Window = Find("Avatar");
            // Cast so the wizard's Tabs child can be used as a tab control.
            AvatarCreateWizard.TabControl = (CEGUI.TabControl*)Find("AvatarCreateWizard/Tabs");
            Buy.Window = Find("Buy");
            ConfirmPopup.Window = Find("ConfirmPopup");
            // The empty path is the root itself.
            Subscribe("", "MouseButtonDown", Module1.HandleActivateRootEvent);
            Subscribe("LoadingBar", "MouseButtonDown", Module1.HandleEventAccepted);
            Subscribe("ActionButtons", "MouseButtonDown", Module1.BeginMoveActionButtons);
            Subscribe("ActionButtons", "MouseButtonUp", Module1.EndActionWindowMove);
            Subscribe("ActionButtons/Actions", "Clicked", Module1.ShowActionWindow);
            Subscribe("ActionButtons/Shop", "Clicked", Module1.SwitchToShopMode);
            Subscribe("Actions", "CloseClicked", Module1.HideActionWindow);
            Subscribe("Amount/OK", "Clicked", Module1.DropAmountSelection);
            Subscribe("Avatar", "MouseButtonDown", Module1.BeginMoveAvatarWindow);
            Subscribe("Avatar", "MouseButtonUp", Module1.EndAvatarWindowMove);
            Subscribe("AvatarCreateWizard/Back", "Clicked", Module1.SelectPreviousWizardTab);
            Subscribe("Buy", "CloseClicked", Module1.CloseBuyWindow);
            Subscribe("Buy/List", "ValueChanged", Module1.RecalculateBuySum);
            Subscribe("ConfirmPopup/Yes", "Clicked", Module1.ConfirmPopupAccept);
            Subscribe("ConfirmPopup/No", "Clicked", Module1.ConfirmPopupCancel);
            // The guild windows are looked up only to subscribe and are not stored.
            Subscribe("GuildInfo/ClaimShield", "Clicked", Module1.SendClaimShield);
            Subscribe("GuildInfo", "CloseClicked", Module1.ClearGuildInfoWindow);
            Subscribe("GuildAsk", "CloseClicked", Module1.HideGuildAskWindow);
            Subscribe("GuildHalls/Cancel", "Clicked", Module1.ResetGuildHallsWindow);
            Subscribe("GuildHalls", "CloseClicked", Module1.CloseGuildHallsWindow);
            ShowWhileVisible(data.Buy, Buy.Window);
            ShowWhileVisible(data.GuildAskData, Find("GuildAsk"));
            ShowWhileVisible(data.GuildHallsInfo, Find("GuildHalls"));
            // Set last, so it is true only once every window above has been found and wired.
            IsInitialized = true;
        }

        internal static CEGUI.Window* Find(string namePath)
        {
            // The chars stay pinned only inside this block, so GetNamedWindow must not keep the
            // buffer; Length counts chars, so "Buy/List" gives 8.
            fixed (char* chars = namePath)
            {
                CEGUI.String name = new CEGUI.String { Buffer = chars, Length = (ulong)namePath.Length };
                return Module1.GetNamedWindow(GUIRoot, &name);
            }
        }

        private static void Subscribe(string namePath, string eventName, CEGUI.Subscriber handler)
        {
            CEGUI.GUIContext.SubscribeEvent(Find(namePath), eventName, handler);
        }

        private static void ShowWhileVisible(ModelBase model, CEGUI.Window* window)
        {
            model.PropertyChanged += (sender, e) =>
            {
                // Clear with its changed event raises an empty name, which this test ignores, so
                // clearing a model neither shows nor hides its window.
                if (e.PropertyName == nameof(ModelBase.IsVisible))
                {
                    // Set always raises, so assigning IsVisible its current value still shows or
                    // hides the window again.
                    Module1.SetWindowVisible(window, model.IsVisible);
                }
            };
        }

        /// <summary>
        /// Shows what the resource group manager is loading: the caption and done of total.
        /// </summary>
        internal static class LoadingBar
        {
            internal static CEGUI.Window* Window { get; set; }

            /// <summary>
            /// Done counts finished items of the current stage; Show overwrites it together with
            /// Total.
            /// </summary>
            internal static ulong Done { get; private set; }

            internal static ulong Total { get; private set; }

            internal static void ResourceGroupScriptingStarted(std.StdString* groupName, ulong scriptCount)
            {
                // A new group starts counting from zero, with its script count as the total.
                Show(groupName, 0, scriptCount);
            }

            internal static void ScriptParseStarted(std.StdString* scriptName, bool* skipThisScript)
            {
                // Keeps both counts and only changes the caption to the script's name.
                Show(scriptName, Done, Total);
            }

            internal static void ScriptParseEnded(std.StdString* scriptName, bool skipped)
            {
                // A skipped script is done too.
                Done++;
            }

            internal static void ResourceGroupLoadStarted(std.StdString* groupName, ulong resourceCount)
            {
                // Load and prepare restart at zero with the resource count as total; nothing in
                // this class advances Done for resources, so it stays 0 until the next script or
                // stage ends.
                Show(groupName, 0, resourceCount);
            }

            internal static void ResourceGroupPrepareStarted(std.StdString* groupName, ulong resourceCount)
            {
                Show(groupName, 0, resourceCount);
            }

            internal static void WorldGeometryStageStarted(std.StdString* description)
            {
                // Keeps the counts; the matching end call adds one to Done.
                Show(description, Done, Total);
            }

            internal static void WorldGeometryStageEnded()
            {
                Done++;
            }

            private static void Show(std.StdString* caption, ulong done, ulong total)
            {
                CEGUI.String text;
                // The std string is converted to a CEGUI string, copied into a managed string for
                // the window, then released, so no native buffer outlives this call.
                Module1.InitCeguiStringFromStd(&text, caption);
                CEGUI.WindowState.Of(Window).Text = new string(text.Buffer, 0, (int)text.Length);
                Module1.ReleaseStringIfAllocated((CEGUI.StringHolder*)&text);
                Done = done;
                Total = total;
            }
        }

        internal static class ActionButtons
        {
            internal static CEGUI.Window* Window { get; set; }
        }

        internal static class Actions
        {
            internal static CEGUI.Window* Window { get; set; }
        }

        internal static class Amount
        {
            internal static CEGUI.Window* Window { get; set; }

            // The object whose amount is chosen.
            internal static uint ID { get; set; }

            internal static void Drop()
            {
                // Text that is not a whole number in uint range, such as "-1", "2.5" or an empty
                // box, sends nothing and leaves the window open.
                if (uint.TryParse(CEGUI.WindowState.Of(Find("Amount/Count")).Text, out uint count))
                {
                    // ID must be set to the chosen object before the window is used; the server
                    // gets the id and the count.
                    OgreClient.Singleton.ServerConnection.Send("ReqDrop", ID, count);
                    Module1.SetWindowVisible(Window, false);
                }
            }
        }

        internal static class Avatar
        {
            internal static CEGUI.Window* Window { get; set; }
        }

        internal static class AvatarCreateWizard
        {
            internal static CEGUI.TabControl* TabControl { get; set; }
        }

        internal static class Buy
        {
            internal static CEGUI.Window* Window { get; set; }

            internal static void CalculateSum()
            {
                // Each price is widened to long before multiplying, so a price of 3,000,000,000
                // times an amount of 2 gives 6,000,000,000 where uint arithmetic would wrap; an
                // empty basket shows 0.
                long sum = OgreClient.Singleton.Data.Buy.Items.Sum(item => (long)item.Price * item.Amount);
                CEGUI.WindowState.Of(Find("Buy/Sum")).Text = sum.ToString();
            }
        }

        internal static class ConfirmPopup
        {
            internal static CEGUI.Window* Window { get; set; }

            /// <summary>
            /// Static events: handlers stay until removed, and the sender passed is null.
            /// </summary>
            internal static event EventHandler Confirm;

            internal static event EventHandler Cancel;

            /// <summary>
            /// With no handler attached nothing happens.
            /// </summary>
            internal static void _RaiseConfirm()
            {
                Confirm?.Invoke(null, EventArgs.Empty);
            }

            internal static void _RaiseCancel()
            {
                Cancel?.Invoke(null, EventArgs.Empty);
            }
        }
    }
}
