using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep static state, as Unity does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game, as the start does, on a data folder of its own.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "mango-test-" + Guid.NewGuid().ToString("N"));

	protected void Click(string name) { UICamera.Click(Scene.Find(name), Vector2.zero); Scene.Step(); }
	protected T Get<T>(string name) where T : Component { return Scene.Get<T>(name); }
	protected string Text(string name) { return Scene.Get<UILabel>(name).text; }
	protected string Sprite(string name) { return Scene.Get<UISprite>(name).spriteName; }

	public void Dispose()
	{
		Host.Reset(Data);
		Directory.Delete(Data, true);
	}
}
