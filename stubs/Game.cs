// Plain stand-ins for the game's own classes that the plugin patches and reads; the game and its server are
// not rebuilt. The patched methods are kept from inlining so that the Harmony patches run, and do no more
// than a plain change of their own, which shows that the game's method ran.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Hazel;
using TMPro;
using UnhollowerBaseLib;
using UnityEngine;

public class OptionBehaviour : MonoBehaviour
{
    public TextMeshPro TitleText = new TextMeshPro();
}

public class NumberOption : OptionBehaviour
{
    public TextMeshPro ValueText = new TextMeshPro();
    public float Value;
    public float oldValue;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Increase() => Value++;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Decrease() => Value--;
}

public class ToggleOption : OptionBehaviour
{
    public SpriteRenderer CheckMark = new SpriteRenderer();
    public bool oldValue;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Toggle() => CheckMark.enabled = !CheckMark.enabled;
}

public class GameOptionsMenu : MonoBehaviour
{
    public Il2CppReferenceArray<OptionBehaviour> Children;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class FloatRange
{
    public float max;
}

public class Scroller : MonoBehaviour
{
    public FloatRange YBounds = new FloatRange();
}

public class CustomPlayerMenu : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Close() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenTab(GameObject tab) { }
}

public class GameOptionsData
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string ToHudString() => "Players: 10\n";
}

public class DestroyableSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance;
}

public class HudManager : DestroyableSingleton<HudManager>
{
    public TextMeshPro GameSettings = new TextMeshPro();
}

public class AmongUsClient : MonoBehaviour
{
    public static AmongUsClient Instance;
    public bool AmHost;

    // What StartRpc handed out, in order, so that a caller can see what was sent.
    public readonly List<(byte CallId, MessageWriter Writer)> Sent = new List<(byte, MessageWriter)>();

    public MessageWriter StartRpc(uint targetNetId, byte callId, SendOption option)
    {
        var writer = new MessageWriter();
        Sent.Add((callId, writer));
        return writer;
    }
}

public class PlayerControl : MonoBehaviour
{
    public static PlayerControl LocalPlayer;
    public uint NetId;

    public bool AmOwner => this == LocalPlayer;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HandleRpc(byte callId, MessageReader reader) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start() { }
}
