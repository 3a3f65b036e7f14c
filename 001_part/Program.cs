// Program 001's start: registers its scenes with the engine stand-in's host (stubs/UnityEngine),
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
		host.Register(0, "MainMenu", MainMenu);
		LevelBuilder.Register(host);
	}

	static void MainMenu()
	{
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<AudioSource>();
		menu.AddComponent<mainmenu>();
		menu.AddComponent<volumestop>();
		menu.AddComponent<unityad>();
	}
}
