// Stand-in for the Unity player (the host): builds each scene's objects, runs frames, reads typed commands, prints the screen.
using System;
using System.IO;
using UnityEngine;
using pumpkin.display;
using pumpkin.text;

public class Player {
	
	public static void Main () {
		Run(Console.In) ;
	}
	
	// Starts at MenuScene, then one command a line until quit, the input's end or Application.Quit.
	public static void Run (TextReader input) {
		LoadScene("MenuScene") ;
		string line ;
		while(!Application.hasQuit && (line = input.ReadLine()) != null){
			string[] w = line.Trim().Split(' ') ;
			switch(w[0]){
				case "frames":
					for(int i = 0; i < int.Parse(w[1]) && !Application.hasQuit; i++){
						Frame() ;
					}
					break;
				case "click":
				case "press":
					if(!PointAt(w[1])){
						break;
					}
					Input.SetMouse(true) ;
					Frame() ;
					if(w[0] == "click"){
						Input.SetMouse(false) ;
						Frame() ;
					}
					break;
				case "drag":
					Input.mousePosition = new Vector3(float.Parse(w[1]), Screen.height - float.Parse(w[2]), 0) ;
					Frame() ;
					break;
				case "release":
					Input.SetMouse(false) ;
					Frame() ;
					break;
				case "key":
					Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w[2] == "down") ;
					Frame() ;
					break;
				case "hit":
					GameObject car = GameObject.Find("Car") ;
					Collision colli = new Collision() ;
					colli.relativeVelocity = new Vector3(float.Parse(w[1]), 0, 0) ;
					colli.contacts = new ContactPoint[] { new ContactPoint() } ;
					colli.contacts[0].point = car.transform.position ;
					car.SendMessage("OnCollisionEnter", colli) ;
					Frame() ;
					break;
				case "enter":
				case "exit":
					GameObject body = GameObject.Find(w[1]) ?? new GameObject(w[1]) ;
					Collider other = body.GetComponent<Collider>() ?? body.AddComponent<Collider>() ;
					GameObject.Find("testTrig").SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other) ;
					Frame() ;
					break;
				case "pause":
					SendAll("OnApplicationPause", true) ;
					Frame() ;
					break;
				case "show":
					Show() ;
					break;
				case "quit":
					Application.Quit() ;
					break;
				default:
					Console.WriteLine("unknown command: " + line) ;
					break;
			}
		}
	}
	
	// A frame: a pending scene load first, FixedUpdate while time runs, then Update.
	static void Frame () {
		if(Application.levelToLoad != null){
			LoadScene(Application.levelToLoad) ;
		}
		// Unity runs FixedUpdate on a fixed time step, so a frame may call it several times or not
		// at all; this stub calls it exactly once per frame whenever timeScale is above zero.
		if(Time.timeScale > 0){
			SendAll("FixedUpdate", null) ;
		}
		// Unity calls Update only on enabled behaviours, but here every component with an Update
		// method gets it, whatever its enabled flag.
		SendAll("Update", null) ;
		Input.EndFrame() ;
	}
	
	static void SendAll (string message, object value) {
		foreach(GameObject go in GameObject.all.ToArray()){
			go.SendMessage(message, value) ;
		}
	}
	
	// Scene names match without regard to case, as in Unity.
	static void LoadScene (string scene) {
		Application.levelToLoad = null ;
		int level = 0 ;
		bool isLevel = scene.StartsWith("level", StringComparison.OrdinalIgnoreCase) && int.TryParse(scene.Substring(5), out level) && level >= 1 && level <= 20 ;
		if(!isLevel && !scene.Equals("MenuScene", StringComparison.OrdinalIgnoreCase)){
			Console.WriteLine("Level '" + scene + "' couldn't be loaded") ;
			return ;
		}
		// Objects are only dropped from the list here, with no OnDestroy sent to them, whereas
		// Unity destroys them on a scene load.
		GameObject.all.RemoveAll(go => !go.keep) ;
		int first = GameObject.all.Count ;
		if(isLevel){
			Application.loadedLevelName = "Level" + level ;
			BuildLevel() ;
		}else {
			Application.loadedLevelName = "MenuScene" ;
			BuildMenu() ;
		}
		GameObject[] built = GameObject.all.GetRange(first, GameObject.all.Count - first).ToArray() ;
		foreach(GameObject go in built){
			go.SendMessage("Awake") ;
		}
		foreach(GameObject go in built){
			go.SendMessage("Start") ;
		}
	}
	
	static void BuildMenu () {
		GameObject data = new GameObject("GameData") ;
		data.AddComponent<WillNoDestroy>() ;
		data.AddComponent<AdmobAdManager>() ;
		
		GameObject cam = new GameObject("Main Camera") ;
		cam.AddComponent<MovieClipOverlayCameraBehaviour>() ;
		cam.AddComponent<MainMenuUI>().GameData = data ;
		
		GameObject car = new GameObject("ModelCar") ;
		car.AddComponent<Animation>() ;
		car.AddComponent<AudioSource>() ;
		car.AddComponent<PlaySkidSound>() ;
		car.AddComponent<TestAnimation>() ;
	}
	
	static void BuildLevel () {
		GameObject trig = new GameObject("testTrig") ;
		trig.transform.position = new Vector3(0, 0, 20) ;
		trig.AddComponent<TriggerTest>() ;
		
		GameObject cam = new GameObject("Main Camera") ;
		cam.AddComponent<MovieClipOverlayCameraBehaviour>() ;
		cam.AddComponent<GameUI>().levelTrigger = trig ;
		cam.AddComponent<wheelUI>() ;
		
		GameObject car = new GameObject("Car") ;
		car.transform.position = new Vector3(0, 0.5f, 0) ;
		car.AddComponent<CarUserControl>() ;
		WheelCrash crash = car.AddComponent<WheelCrash>() ;
		crash.crashSound = new AudioClip() ;
		crash.crashSound.name = "crash" ;
		crash.fireSound = new AudioClip() ;
		crash.fireSound.name = "fire" ;
		car.AddComponent<lockYAxis>().yAxis = 0.5f ;
		car.AddComponent<AudioSource>().Play() ;
		
		GameObject arrow = new GameObject("arrow") ;
		arrow.transform.position = new Vector3(0, 3, 0) ;
		arrow.AddComponent<LookTarget>() ;
		
		new GameObject("Sparks").AddComponent<ParticleEmitter>() ;
		new GameObject("Fluffy Smoke Large").AddComponent<ParticleEmitter>() ;
		new GameObject("Small explosion").AddComponent<ParticleEmitter>() ;
		new GameObject("tailLight1").AddComponent<Light>() ;
		new GameObject("tailLight2").AddComponent<Light>() ;
	}
	
	// The pointer to the centre of the stage instance at that path ("lv3", "how2play/okBtn", "wheel").
	static bool PointAt (string path) {
		DisplayObject o = MovieClipOverlayCameraBehaviour.instance.stage ;
		foreach(string name in path.Split('/')){
			DisplayObjectContainer c = o as DisplayObjectContainer ;
			o = c?.getChildByName(name) ;
			for(int i = 0; o == null && c != null && i < c.children.Count; i++){
				o = (c.children[i] as DisplayObjectContainer)?.getChildByName(name) ;
			}
		}
		if(o == null){
			Console.WriteLine("no stage instance " + path) ;
			return false ;
		}
		float x = o.width/2 ;
		float y = o.height/2 ;
		for(DisplayObject d = o; d != null; d = d.parent){
			x += d.x ;
			y += d.y ;
		}
		Input.mousePosition = new Vector3(x, Screen.height - y, 0) ;
		return true ;
	}
	
	static void Show () {
		Console.WriteLine("scene " + Application.loadedLevelName) ;
		ShowStage(MovieClipOverlayCameraBehaviour.instance.stage, "") ;
		foreach(GameObject go in GameObject.all){
			string line = go.name ;
			foreach(Component c in go.components){
				string shown = c.Show() ;
				if(shown != null){
					line += ", " + shown ;
				}
			}
			Console.WriteLine(line) ;
		}
		Console.WriteLine("AudioListener.volume " + AudioListener.volume + ", Time.timeScale " + Time.timeScale) ;
	}
	
	static void ShowStage (DisplayObjectContainer container, string path) {
		foreach(DisplayObject o in container.children){
			if(!o.visible){
				continue ;
			}
			if(o.name == null){
				ShowStage((DisplayObjectContainer)o, "") ;
				continue ;
			}
			string name = path + o.name ;
			string line = "  " + name + " at " + o.x + "," + o.y ;
			MovieClip mc = o as MovieClip ;
			if(mc != null && mc.totalFrames > 1){
				line += " frame " + mc.currentFrame ;
			}
			if(o.scaleX != 1 || o.scaleY != 1){
				line += " scale " + o.scaleX + "," + o.scaleY ;
			}
			if(o.alpha != 1){
				line += " alpha " + o.alpha ;
			}
			if(o.rotation != 0){
				line += " rotation " + o.rotation ;
			}
			if(o is TextField){
				line += " text \"" + ((TextField)o).text + "\"" ;
			}
			Console.WriteLine(line) ;
			if(o is DisplayObjectContainer){
				ShowStage((DisplayObjectContainer)o, name + "/") ;
			}
		}
	}
}
