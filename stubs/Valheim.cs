// Stand-in for the game (not here), one peer: its interfaces, network views, routed calls, localization and Game.
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

public interface Hoverable
{
    string GetHoverText();
    string GetHoverName();
}

public interface Interactable
{
    bool Interact(Humanoid user, bool hold, bool alt);
    bool UseItem(Humanoid user, ItemDrop.ItemData item);
}

public class Humanoid : MonoBehaviour
{
}

public class ItemDrop : MonoBehaviour
{
    public class ItemData
    {
    }
}

public struct ZDOID
{
    public long UserID;
    public uint ID;
}

public class ZDO
{
    // The player that creates the next ZDOs; each player counts its own IDs.
    public static long creatorID;
    static readonly Dictionary<long, uint> lastIDs = new();
    public ZDOID m_uid = new ZDOID { UserID = creatorID, ID = lastIDs[creatorID] = lastIDs.GetValueOrDefault(creatorID) + 1 };
}

public class ZNetView : MonoBehaviour
{
    public const long Everybody = 0;
    ZDO m_zdo;

    void Awake() => m_zdo = new ZDO();

    public bool IsValid() => m_zdo != null;

    public ZDO GetZDO() => m_zdo;
}

public class ZRoutedRpc
{
    public static ZRoutedRpc instance = new();
    readonly Dictionary<string, Action<long, object>> handlers = new();

    public void Register<T>(string name, Action<long, T> handler) =>
        handlers[name] = (sender, parameter) => handler(sender, (T)parameter);

    // With one peer, everybody is this peer, and it is also the sender.
    public void InvokeRoutedRPC(long target, string name, params object[] parameters)
    {
        if (handlers.TryGetValue(name, out Action<long, object> handler))
            handler(target, parameters[0]);
    }
}

public class Localization
{
    public static Localization instance = new();
    readonly Dictionary<string, string> translations = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Translations", "English"), "*.json")
        .SelectMany(file => JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))).ToDictionary();

    public string Localize(string text) => Regex.Replace(text, @"\$(\w+)", match => translations.GetValueOrDefault(match.Groups[1].Value, match.Value));
}

public class Game : MonoBehaviour
{
    /// <summary>
    /// Start has an empty body in this stub, unlike the game's own Game.Start, which does the work
    /// of setting up a running game.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }
}
