// Program 002's start: registers its scenes with the engine stand-in's host (stubs/UnityEngine),
// built in code as Unity would load them, then plays from scene 0 with typed commands read from
// standard input.
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Play(Register);
	}

	public static void Register(Host host)
	{
		host.Register(0, "Menu", Menu);
		LevelBuilder.Register(host);
	}

	static void Menu()
	{
		new GameObject("Menu").AddComponent<MenuManager>();
	}
}
