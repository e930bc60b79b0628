// The host's part: loads the plugin as the BepInEx loader does, registers options as a dependent plugin
// would, sets up the stand-in lobby and calls the game methods that the plugin patches, one job at a time.
using System;
using System.Linq;
using Hazel;
using hunterlib;
using hunterlib.Classes;
using UnityEngine;

// Loading comes first, because the later calls to game methods only show the plugin's work once
// its patches are in place.
new HunterPlugin().Load();

// The arguments are value, maximum, minimum and step, as the tests use them, so Speed starts at 1
// within 0.5..3 and moves by 0.25.
var speed = CustomNumberOption.Create("Speed", 1f, 3f, 0.5f, 0.25f);
// With only a name, the tests expect a value of 30 within 10..40 and a step of 2.5.
var timer = CustomNumberOption.Create("Timer");
var hints = CustomToggleOption.Create("Hints");
// Toggles start on unless false is given.
var fog = CustomToggleOption.Create("Fog", false);
Console.WriteLine($"1. Registered: {string.Join(", ", CustomNumberOption.AllNumberOptions.Select(o => $"{o.Name} {o.Value} [{o.MinValue}..{o.MaxValue}] step {o.Increment}"))}; " +
                  string.Join(", ", CustomToggleOption.AllToggleOptions.Select(o => $"{o.Name} {o.Value}")));

// Being host matters: Start adds the custom options only for the host, and only the host sends
// options to a player who joins.
var client = AmongUsClient.Instance = new AmongUsClient { AmHost = true };
PlayerControl.LocalPlayer = new PlayerControl { NetId = 1 };
DestroyableSingleton<HudManager>.Instance = new HudManager();
var scroller = new Scroller();
// The menu is linked to the scroller only through this transform parent, and the layout in step 3
// sets the scroller's YBounds.
var menu = new GameOptionsMenu { transform = { parent = scroller.transform } };
// These positions are where the layout starts, and the custom options are placed below them.
var players = new NumberOption { TitleText = { text = "Players" }, Value = 10, transform = { position = new Vector3(0, 2, 0) } };
var chat = new ToggleOption { TitleText = { text = "Chat" }, transform = { position = new Vector3(0, 1.5f, 0) } };
menu.Children = new UnhollowerBaseLib.Il2CppReferenceArray<OptionBehaviour>(new OptionBehaviour[] { players, chat });

// The game's Players has no ValueText, so its raw Value is shown instead.
string Shown(OptionBehaviour o) => o switch
{
    NumberOption n => $"{n.TitleText.text}={n.ValueText.text ?? n.Value.ToString()}",
    ToggleOption t => $"{t.TitleText.text}={(t.CheckMark.enabled ? "[x]" : "[ ]")}",
    _ => "?"
};
// Clearing at the end makes each job report only the RPCs that it caused.
void PrintSent(string job)
{
    Console.WriteLine($"{job} sent {client.Sent.Count} RPC(s): " + string.Join(", ", client.Sent.Select(m =>
    {
        var reader = new MessageReader(m.Writer.ToByteArray());
        var name = reader.ReadString();
        // The wire has no type tag, so the name decides: toggles carry a bool and numbers a float.
        // Reading the other type would misread the bytes.
        object value = CustomToggleOption.AllToggleOptions.Any(o => o.Name == name) ? reader.ReadBoolean() : reader.ReadSingle();
        return $"{m.CallId}({name}, {value})";
    })));
    client.Sent.Clear();
}

menu.Start();
Console.WriteLine("2. Menu after Start: " + string.Join(", ", menu.Children.Select(Shown)));

menu.Update();
Console.WriteLine("3. Layout: " + string.Join(", ", menu.Children.Select(o => $"{o.TitleText.text} y={o.transform.position.y}")) +
                  $"; scroll max {scroller.YBounds.max}");

// 1 + 3 × 0.25 gives 1.75, which stays under the maximum of 3.
speed.NumberOption.Increase();
speed.NumberOption.Increase();
speed.NumberOption.Increase();
// 30 − 2.5 gives 27.5.
timer.NumberOption.Decrease();
// The game's own option only runs the game's Value++ (10 → 11) and sends nothing.
players.Increase();
Console.WriteLine($"4. Speed {speed.Value} (shows {speed.NumberOption.ValueText.text}), Timer {timer.Value}, game's Players {players.Value}");
PrintSent("   Clicks");

fog.ToggleOption.Toggle();
chat.Toggle();
Console.WriteLine($"5. Fog {fog.Value} (check mark {fog.ToggleOption.CheckMark.enabled}), game's Chat check mark {chat.CheckMark.enabled}");
PrintSent("   Toggle");

var message = new MessageWriter();
message.Write("Timer");
// Handling the message clamps the value to the maximum, so Timer becomes 40, not 99.
message.Write(99f);
PlayerControl.LocalPlayer.HandleRpc(254, new MessageReader(message.ToByteArray()));
Console.WriteLine($"6. Received Timer 99: Timer is now {timer.Value}");

// This player is not LocalPlayer. Because the client is host, its Start sends every option.
new PlayerControl { NetId = 2 }.Start();
PrintSent("7. A player joined:");

Console.WriteLine("8. Lobby HUD text:\n" + new GameOptionsData().ToHudString());

var tabs = new CustomPlayerMenu();
// Any tab other than GameGroup hides the custom options, and GameGroup shows them again.
tabs.OpenTab(new GameObject { name = "RoleGroup" });
Console.WriteLine($"9. Other tab: Speed shown {speed.NumberOption.gameObject.activeSelf}");
tabs.OpenTab(new GameObject { name = "GameGroup" });
menu.Update();
Console.WriteLine("   Game tab: " + string.Join(", ", menu.Children.Select(o => $"{Shown(o)} y={o.transform.position.y}")));
// Closing destroys the clones and leaves the option's reference null.
tabs.Close();
Console.WriteLine($"   Closed: Speed's menu object {(speed.NumberOption == null ? "destroyed" : "kept")}");
