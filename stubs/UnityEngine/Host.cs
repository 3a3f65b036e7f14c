// Stand-in of the Unity player, not Unity itself: it registers scenes by build index and name,
// each with a builder, loads them, runs the scripts frame by frame (0.02 s a frame), and reads
// typed commands, printing what the screen shows and what sounds play. Both starts and the tests
// drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public sealed class Host
	{
		const float FrameTime = 0.02f;

		sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		public static Host Current { get; private set; }

		internal readonly List<GameObject> objects = new List<GameObject>();
		internal int? pendingLevel;
		readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		readonly List<Routine> routines = new List<Routine>();
		readonly List<GameObject> doomed = new List<GameObject>();
		readonly List<string> drawn = new List<string>();
		readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		readonly TextWriter output;
		string printedScreen;
		int frameCount;

		/// <summary>
		/// A new host is a new run: the engine's and the ad service's state start afresh. A seed
		/// makes Random.Range repeatable.
		/// </summary>
		public Host(TextWriter output, int? seed = null)
		{
			Current = this;
			this.output = output;
			Time.now = 0;
			Time.timeScale = 1;
			Input.axes.Clear();
			Screen.showCursor = true;
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
			PlayerPrefs.values.Clear();
			Random.generator = seed == null ? new System.Random() : new System.Random(seed.Value);
			Advertisement.initialized = false;
		}

		/// <summary>
		/// Every printed line of the run.
		/// </summary>
		public List<string> Lines { get; } = new List<string>();

		/// <summary>
		/// The last frame's drawing, in order.
		/// </summary>
		public string ScreenLine { get; private set; }

		public bool Quitted { get; private set; }

		public void Register(int index, string name, Action builder)
		{
			sceneNames[index] = name;
			builders[index] = builder;
		}

		/// <summary>
		/// A program's start: registers its scenes, loads scene 0, shows its first frame, then
		/// runs one typed command a line from standard input until it ends or the game quits.
		/// </summary>
		public static void Play(Action<Host> registerScenes)
		{
			Host host = new Host(Console.Out);
			registerScenes(host);
			host.Load(0);
			host.Frame();
			host.PrintScreen();
			string line;
			while(!host.Quitted && (line = Console.ReadLine()) != null)
				host.Command(line);
		}

		public void Command(string line)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
				return;
			string rest = string.Join(" ", words.Skip(1));
			switch(words[0])
			{
				case "wait":
					Run(Number(words[1]));
					break;
				case "key":
					Key(rest);
					break;
				case "axis":
					Axis(string.Join(" ", words.Skip(1).Take(words.Length - 2)), Number(words[words.Length - 1]));
					break;
				case "click":
					Click(Number(words[1]), Number(words[2]));
					break;
				case "show":
					Print(Show(rest));
					break;
				default:
					Print("unknown command: " + line);
					break;
			}
			PrintScreen();
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		public void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for(int i = 0; i < frames && !Quitted; i++)
				Frame();
		}

		public void Key(string key)
		{
			Input.keyDown = key;
			Frame();
			Input.keyDown = null;
		}

		/// <summary>
		/// Held at this value until changed.
		/// </summary>
		public void Axis(string axis, float value)
		{
			Input.axes[axis] = value;
			Frame();
		}

		/// <summary>
		/// A click at screen pixel x, y (0, 0 top left) for one frame.
		/// </summary>
		public void Click(float x, float y)
		{
			Input.click = new Vector3(x, y, 0);
			Frame();
			Input.click = null;
		}

		/// <summary>
		/// Any object of the scene by name, active or not.
		/// </summary>
		public GameObject Find(string name)
		{
			return objects.Find(o => !o.destroyed && o.name == name);
		}

		public string Show(string name)
		{
			GameObject found = Find(name);
			if(found == null)
				return name + " not found";
			Transform t = found.transform;
			string text = string.Format("{0} {1} position {2} euler {3} scale {4}", name, found.active ? "active" : "inactive", t.position, t.eulerAngles, t.localScale);
			Rigidbody body = found.GetComponent<Rigidbody>();
			if(body != null)
				text += " velocity " + body.velocity;
			AudioSource audio = found.GetComponent<AudioSource>();
			if(audio != null)
				text += string.Format(CultureInfo.InvariantCulture, " audio {0} {1}{2} volume {3:0.00}", audio.clip == null ? "none" : audio.clip.name, audio.isPlaying ? "playing" : "stopped", audio.mute ? " muted" : string.Empty, audio.volume);
			MeshFilter filter = found.GetComponent<MeshFilter>();
			if(filter != null && filter.mesh.vertices.Length > 0)
				text += " vertex " + filter.mesh.vertices[0];
			return text;
		}

		/// <summary>
		/// Destroys every object not kept, builds the scene and wakes it.
		/// </summary>
		public void Load(int index)
		{
			pendingLevel = null;
			foreach(GameObject o in objects.Where(o => !o.kept).ToList())
				o.Kill();
			objects.RemoveAll(o => o.destroyed);
			Application.loadedLevel = index;
			Print("scene " + index + " " + sceneNames[index]);
			builders[index]();
			foreach(GameObject o in objects.ToList())
				Awake(o);
		}

		internal int SceneIndex(string name)
		{
			return sceneNames.First(s => s.Value == name).Key;
		}

		public void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			StartPending();
			if(Time.timeScale > 0)
			{
				Broadcast("FixedUpdate");
				List<Collider> colliders = Colliders();
				foreach(Rigidbody body in Active<Rigidbody>().ToList())
					body.Step(colliders, Time.deltaTime);
			}
			StartPending();
			Broadcast("Update");
			StepRoutines();
			Broadcast("LateUpdate");
			drawn.Clear();
			Broadcast("OnGUI");
			ScreenLine = string.Join(" ", drawn);
			foreach(GameObject o in doomed)
			{
				o.Kill();
				objects.Remove(o);
			}
			doomed.Clear();
			if(pendingLevel != null)
				Load(pendingLevel.Value);
		}

		internal void Print(string line)
		{
			Lines.Add(line);
			if(output != null)
				output.WriteLine(line);
		}

		void PrintScreen()
		{
			if(ScreenLine == printedScreen)
				return;
			printedScreen = ScreenLine;
			Print("screen: " + ScreenLine);
		}

		internal void Draw(string item, bool once = false)
		{
			if(!once || drawn.Count == 0 || drawn[drawn.Count - 1] != item)
				drawn.Add(item);
		}

		internal void Quit()
		{
			Quitted = true;
			Print("quit");
		}

		internal void Destroy(GameObject target)
		{
			doomed.Add(target);
		}

		internal List<Collider> Colliders()
		{
			return Active<Collider>().ToList();
		}

		IEnumerable<T> Active<T>() where T : Component
		{
			return objects.Where(o => o.active && !o.destroyed).SelectMany(o => o.components.OfType<T>());
		}

		internal void Awake(GameObject target)
		{
			if(!target.active)
				return;
			foreach(MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
				if(!behaviour.awoken)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
		}

		void StartPending()
		{
			foreach(MonoBehaviour behaviour in Active<MonoBehaviour>().ToList())
				if(!behaviour.started && behaviour.gameObject.active)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
		}

		void Broadcast(string message)
		{
			foreach(MonoBehaviour behaviour in Active<MonoBehaviour>().ToList())
				if(behaviour.gameObject.active && !behaviour.destroyed)
					Call(behaviour, message);
		}

		internal void Send(GameObject target, string message, object argument)
		{
			foreach(MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
				Call(behaviour, message, argument);
		}

		/// <summary>
		/// Messages are found by name, public or not; one that returns IEnumerator runs as a
		/// coroutine.
		/// </summary>
		void Call(MonoBehaviour behaviour, string message, params object[] arguments)
		{
			Type type = behaviour.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if(!methods.TryGetValue(key, out method))
			{
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = method;
			}
			if(method == null)
				return;
			object result;
			try
			{
				result = method.Invoke(behaviour, arguments);
			}
			catch(TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if(result is IEnumerator)
				StartCoroutine(behaviour, (IEnumerator)result);
		}

		/// <summary>
		/// Runs to the first yield at once.
		/// </summary>
		internal void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if(Advance(routine))
				routines.Add(routine);
		}

		internal void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(routine => routine.owner == owner);
		}

		bool Advance(Routine routine)
		{
			if(!routine.body.MoveNext())
				return false;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = wait == null ? 0 : Time.now + wait.seconds - 1e-6;
			routine.frame = frameCount;
			return true;
		}

		/// <summary>
		/// null resumes next frame, WaitForSeconds once scaled time has moved that far; a routine
		/// ends with its object's destruction or deactivation.
		/// </summary>
		void StepRoutines()
		{
			foreach(Routine routine in routines.ToList())
			{
				if(routine.owner.destroyed || !routine.owner.gameObject.active)
					routines.Remove(routine);
				else if(routine.frame < frameCount && Time.now >= routine.resumeAt && !Advance(routine))
					routines.Remove(routine);
			}
		}
	}
}
