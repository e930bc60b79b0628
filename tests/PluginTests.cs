/*
 * Xunit tests that load the plugin once and then drive the patched game methods on a fresh lobby
 * for each test. They check option registration, the cloned menu entries, the layout, value
 * stepping, RPC traffic, joining players and the HUD text. Each test instance builds its own
 * client, HUD, scroller and a menu holding two game options, and it clears the plugin's static
 * option lists, because those lists and the singletons outlive a single test. RPCs are compared as
 * a call id plus the hex of the written bytes, built by Message as a name followed by a bool or a
 * float.
 */
using System;
using System.Linq;
using Hazel;
using hunterlib.Classes;
using UnhollowerBaseLib;
using UnityEngine;
using Xunit;

// The plugin's option lists and the stand-in game's singletons are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace hunterlib.Tests
{
    public class PluginTests
    {
        // Harmony patches last for the process: the plugin is loaded once, as the loader does.
        static PluginTests() => new HunterPlugin().Load();

        /// <summary>
        /// The field initializers replace the singletons left by the previous test. AmHost starts
        /// true, which the menu tests rely on.
        /// </summary>
        private readonly AmongUsClient client = AmongUsClient.Instance = new AmongUsClient { AmHost = true };
        private readonly HudManager hud = DestroyableSingleton<HudManager>.Instance = new HudManager();
        private readonly Scroller scroller = new Scroller();
        private readonly NumberOption players = new NumberOption { TitleText = { text = "Players" } };
        private readonly ToggleOption chat = new ToggleOption { TitleText = { text = "Chat" }, transform = { position = new Vector3(0, 1, 0) } };
        private readonly GameOptionsMenu menu;

        public PluginTests()
        {
            // Without this, options from earlier tests would appear in menu children, RPCs and HUD
            // text.
            CustomNumberOption.AllNumberOptions.Clear();
            CustomToggleOption.AllToggleOptions.Clear();
            // A fresh local player keeps each test's own owner apart, so the players made inside
            // tests are never the owner.
            PlayerControl.LocalPlayer = new PlayerControl();
            menu = new GameOptionsMenu
            {
                transform = { parent = scroller.transform },
                Children = new Il2CppReferenceArray<OptionBehaviour>(new OptionBehaviour[] { players, chat })
            };
        }

        // A name and value as RPC 254 carries them.
        private static byte[] Message(string name, object value)
        {
            var writer = new MessageWriter();
            writer.Write(name);
            // A value that is not a bool is unboxed to float, so passing an int would throw an
            // InvalidCastException.
            if (value is bool toggle) writer.Write(toggle);
            else writer.Write((float) value);
            return writer.ToByteArray();
        }

        /// <summary>
        /// Hex strings let array equality compare byte contents instead of byte[] references.
        /// </summary>
        private static (byte, string) Rpc(string name, object value) => (254, Convert.ToHexString(Message(name, value)));

        private (byte, string)[] Sent() =>
            client.Sent.Select(message => (message.CallId, Convert.ToHexString(message.Writer.ToByteArray()))).ToArray();

        [Fact]
        public void CreateRegistersOptionsWithTheirDefaults()
        {
            var number = CustomNumberOption.Create("Timer");
            var toggle = CustomToggleOption.Create("Hints");

            Assert.Same(number, Assert.Single(CustomNumberOption.AllNumberOptions));
            // The defaults are 30 within 10..40, stepped by 2.5.
            Assert.Equal((30f, 40f, 10f, 2.5f), (number.Value, number.MaxValue, number.MinValue, number.Increment));
            Assert.Same(toggle, Assert.Single(CustomToggleOption.AllToggleOptions));
            Assert.True(toggle.Value);
        }

        [Fact]
        public void MenuShowsClonesOfTheOptionsAndTabsHideShowAndDestroyThem()
        {
            var speed = CustomNumberOption.Create("Speed", 2f);
            var fog = CustomToggleOption.Create("Fog", false);

            menu.Start();
            // Game options come first, then toggles, then numbers. The custom entries are the
            // clones held by each option.
            Assert.Equal(new OptionBehaviour[] { players, chat, fog.ToggleOption, speed.NumberOption }, menu.Children);
            Assert.Equal(("Speed", 2f, "2"), (speed.NumberOption.TitleText.text, speed.NumberOption.Value, speed.NumberOption.ValueText.text));
            Assert.Equal(("Fog", false, false), (fog.ToggleOption.TitleText.text, fog.ToggleOption.oldValue, fog.ToggleOption.CheckMark.enabled));

            var tabs = new CustomPlayerMenu();
            // A tab named anything but GameGroup hides the clones. Reopening GameGroup shows them
            // without adding duplicates to Children.
            tabs.OpenTab(new GameObject { name = "RoleGroup" });
            Assert.False(speed.NumberOption.gameObject.activeSelf);
            tabs.OpenTab(new GameObject { name = "GameGroup" });
            Assert.True(speed.NumberOption.gameObject.activeSelf);
            Assert.Equal(new OptionBehaviour[] { players, chat, fog.ToggleOption, speed.NumberOption }, menu.Children);

            tabs.Close();
            Assert.Null(speed.NumberOption);
            Assert.Null(fog.ToggleOption);
        }

        [Fact]
        public void MenuOfAClientThatIsNotHostGetsNoOptions()
        {
            var speed = CustomNumberOption.Create("Speed");
            // Turning off the host before Start leaves the menu with only the game's options and
            // creates no clone.
            client.AmHost = false;

            menu.Start();

            Assert.Equal(new OptionBehaviour[] { players, chat }, menu.Children);
            Assert.Null(speed.NumberOption);
        }

        [Fact]
        public void UpdatePlacesNumbersThenTogglesBelowTheGameOptionsAndSetsTheScrollBounds()
        {
            var speed = CustomNumberOption.Create("Speed");
            var timer = CustomNumberOption.Create("Timer");
            var fog = CustomToggleOption.Create("Fog");

            menu.Start();
            menu.Update();

            // Chat sits at y = 1, and the custom options follow 0.5 apart, numbers first: 0.5, 0,
            // −0.5.
            Assert.Equal(new[] { 0.5f, 0f, -0.5f },
                new OptionBehaviour[] { speed.NumberOption, timer.NumberOption, fog.ToggleOption }.Select(o => o.transform.position.y));
            // With five children this works out to −2 × 0.5 + 0.13 = −0.87.
            Assert.Equal((5 - 7) * 0.5f + 0.13f, scroller.YBounds.max);
        }

        [Fact]
        public void IncreaseAndDecreaseStepTheValueWithinItsBoundsAndSendIt()
        {
            // Traced: 2.5 + 1 is clamped to 3, then 3 − 1 = 2, then 2 − 1 is clamped to 2. Each
            // click sends its result, even when the clamp leaves the value unchanged.
            var speed = CustomNumberOption.Create("Speed", 2.5f, 3f, 2f, 1f);
            menu.Start();

            speed.NumberOption.Increase();
            Assert.Equal((3f, 3f, 3f, "3"), (speed.Value, speed.NumberOption.Value, speed.NumberOption.oldValue, speed.NumberOption.ValueText.text));
            speed.NumberOption.Decrease();
            speed.NumberOption.Decrease();

            Assert.Equal((2f, "2"), (speed.Value, speed.NumberOption.ValueText.text));
            Assert.Equal(new[] { Rpc("Speed", 3f), Rpc("Speed", 2f), Rpc("Speed", 2f) }, Sent());
        }

        [Fact]
        public void ToggleFlipsTheOptionAndSendsIt()
        {
            var fog = CustomToggleOption.Create("Fog");
            menu.Start();

            // The toggle starts at its default of true, so one flip gives false everywhere.
            fog.ToggleOption.Toggle();

            Assert.Equal((false, false, false), (fog.Value, fog.ToggleOption.oldValue, fog.ToggleOption.CheckMark.enabled));
            Assert.Equal(new[] { Rpc("Fog", false) }, Sent());
        }

        [Fact]
        public void TheGameOwnOptionsRunTheGameMethods()
        {
            CustomNumberOption.Create("Speed");
            CustomToggleOption.Create("Fog");
            menu.Start();

            // 0 + 1 + 1 − 1 gives 1, and the chat check mark goes from on to off. No RPC is sent
            // for either.
            players.Increase();
            players.Increase();
            players.Decrease();
            chat.Toggle();

            Assert.Equal(1f, players.Value);
            Assert.False(chat.CheckMark.enabled);
            Assert.Empty(client.Sent);
        }

        [Fact]
        public void HandleRpcTakesInNamedOptionsClampedAndIgnoresNaNOtherCallsAndNames()
        {
            // Maximum 3 and minimum 0: 9 clamps to 3 and −9 clamps to 0. After that, NaN, call id
            // 253 and the unknown name Other all leave the value at 0.
            var speed = CustomNumberOption.Create("Speed", 1f, 3f, 0f);
            var fog = CustomToggleOption.Create("Fog", false);
            var sender = new PlayerControl();

            sender.HandleRpc(254, new MessageReader(Message("Speed", 9f)));
            Assert.Equal(3f, speed.Value);
            sender.HandleRpc(254, new MessageReader(Message("Speed", -9f)));
            sender.HandleRpc(254, new MessageReader(Message("Speed", float.NaN)));
            sender.HandleRpc(253, new MessageReader(Message("Speed", 2f)));
            sender.HandleRpc(254, new MessageReader(Message("Other", 2f)));
            sender.HandleRpc(254, new MessageReader(Message("Fog", true)));

            Assert.Equal(0f, speed.Value);
            Assert.True(fog.Value);
        }

        [Fact]
        public void OnlyTheHostSendsEveryOptionToAPlayerThatJoins()
        {
            CustomNumberOption.Create("Speed", 1.5f);
            CustomToggleOption.Create("Fog", false);

            // The local player's own Start sends nothing, and neither does a join seen by a client
            // that is not host.
            PlayerControl.LocalPlayer.Start();
            client.AmHost = false;
            new PlayerControl().Start();
            Assert.Empty(client.Sent);

            client.AmHost = true;
            new PlayerControl().Start();

            // The host sends one RPC per option, numbers before toggles, each with its current
            // value.
            Assert.Equal(new[] { Rpc("Speed", 1.5f), Rpc("Fog", false) }, Sent());
        }

        [Fact]
        public void LoadedPluginAppendsTheOptionsToTheHudTextUnlessTurnedOff()
        {
            CustomNumberOption.Create("Speed", 2f);
            CustomToggleOption.Create("Fog", false);
            CustomToggleOption.Create("Hints");
            HunterPlugin.HudScale = 1.5f;

            // Numbers print like 2, not 2.0, and toggles print On or Off. The lines follow the
            // game's text, numbers first.
            Assert.Equal("Players: 10\nSpeed: 2\nFog: Off\nHints: On\n", new GameOptionsData().ToHudString());
            Assert.Equal(3f, hud.GameSettings.fontSize);
            // Switching the HUD text off leaves the game's text as it was. Both statics are
            // restored afterwards because they outlive the test.
            HunterPlugin.DrawHudString = false;
            Assert.Equal("Players: 10\n", new GameOptionsData().ToHudString());
            (HunterPlugin.DrawHudString, HunterPlugin.HudScale) = (true, 1f);
        }
    }
}
