// The start: does the part of the game, BepInEx, a server and two players on the stand-ins, and prints what comes back.
using System.Reflection;
using BepInEx;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;
using Object = UnityEngine.Object;

GameObject loader = new GameObject { name = "BepInEx" };
// Adds the class in the bell's assembly that carries BepInPlugin as a component, so its Awake runs
// at once.
loader.AddComponent(typeof(Bell).Assembly.GetTypes().First(type => type.GetCustomAttribute<BepInPlugin>() != null));
new Game().Start();
// An initial sync comes first and a later one second, matching the order of the two sync lines in
// the test's expected output.
SynchronizationManager.Synchronize(true);
SynchronizationManager.Synchronize(false);

CustomPiece piece = PieceManager.Instance.GetPiece("bell");
GameObject prefab = piece.PiecePrefab;
PieceConfig config = piece.PieceConfig;
Console.WriteLine($"Piece {prefab.name}: {config.PieceTable} table, at {config.CraftingStation}, for "
    + string.Join(", ", config.Requirements.Select(requirement => $"{requirement.Amount} {requirement.Item}{(requirement.Recover ? " (recovered)" : "")}")));

ZDO.creatorID = 1;
Bell bell = Object.Instantiate(prefab).GetComponent<Bell>();
ZDO.creatorID = 2;
Object.Instantiate(prefab);
Console.WriteLine($"Hover text: {bell.GetHoverText()}");
Console.WriteLine($"Used at once: {bell.Interact()}");
// Polls until the stub clock passes six seconds; in the expected output the Interact right after
// returns true, while the ones just before and after it return false.
while (Time.realtimeSinceStartup <= 6f)
    Thread.Sleep(100);
Console.WriteLine($"Used after six seconds: {bell.Interact()}");
Console.WriteLine($"Used again at once: {bell.Interact()}");
Object.Destroy(loader);
