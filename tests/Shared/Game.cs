using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, as Unity does: one run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of this program's own scenes, registered by its start, on the engine stand-in's host.
/// </summary>
public abstract class Game
{
	protected readonly Host host = new Host(null, 1);

	protected Game()
	{
		Program.Register(host);
	}

	/// <summary>
	/// Loads the level and plays one second past "Go!".
	/// </summary>
	protected void Level(int index = 1)
	{
		host.Load(index);
		host.Run(6);
	}

	protected T Get<T>(string name) where T : Component
	{
		return host.Find(name).GetComponent<T>();
	}

	protected Transform Ball
	{
		get { return host.Find("Player").transform; }
	}

	protected Rigidbody Body
	{
		get { return Get<Rigidbody>("Player"); }
	}

	/// <summary>
	/// Sets the ball down on the ground at x, z, at rest, for one frame.
	/// </summary>
	protected void Put(float x, float z)
	{
		Body.velocity = Vector3.zero;
		Ball.position = new Vector3(x, 0.07f, z);
		host.Frame();
	}

	protected int Heard(string line)
	{
		return host.Lines.Count(l => l == line);
	}

	protected bool Active(string name)
	{
		return host.Show(name).StartsWith(name + " active");
	}

	protected void PauseAndClick(float x, float y)
	{
		host.Key("escape");
		host.Click(x, y);
	}
}
