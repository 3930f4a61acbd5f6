// Stand-in for the Unity engine's objects and components: a plain object registry, no rendering or physics.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name ;
		
		public static Object[] FindObjectsOfType (Type type) {
			List<Object> found = new List<Object>() ;
			foreach(GameObject go in GameObject.all){
				foreach(Component c in go.components){
					if(type.IsInstanceOfType(c)){
						found.Add(c) ;
					}
				}
			}
			Object[] objects = (Object[])Array.CreateInstance(type, found.Count) ;
			found.CopyTo(objects) ;
			return objects ;
		}
		
		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).keep = true ;
		}
	}
	
	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>() ;
		internal List<Component> components = new List<Component>() ;
		internal bool keep ;
		
		public GameObject (string name) {
			this.name = name ;
			AddComponent<Transform>() ;
			all.Add(this) ;
		}
		
		public static GameObject Find (string name) {
			return all.Find(go => go.name == name) ;
		}
		
		/// <summary>
		/// Unity's AddComponent runs the new component's Awake at once; this stub does not, so
		/// Awake comes only from a later SendMessage.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T() ;
			c.gameObject = this ;
			components.Add(c) ;
			return c ;
		}
		
		public T GetComponent<T> () where T : Component {
			return components.Find(c => c is T) as T ;
		}
		
		public Component GetComponent (string type) {
			return components.Find(c => c.GetType().Name == type) ;
		}
		
		public Transform transform { get { return GetComponent<Transform>() ; } }
		public Animation animation { get { return GetComponent<Animation>() ; } }
		public Light light { get { return GetComponent<Light>() ; } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>() ; } }
		
		// Calls the method of that name on every component that has one, private ones too, as Unity does.
		public void SendMessage (string methodName, object value = null) {
			// A method name that no component has is silently skipped here, while Unity's default
			// options log an error for a message with no receiver.
			foreach(Component c in components.ToArray()){
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ;
				if(m != null){
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value }) ;
				}
			}
		}
	}
	
	public class Component : Object {
		public GameObject gameObject ;
		public Transform transform { get { return gameObject.transform ; } }
		
		// What the player's show prints of this component; nothing by default.
		internal virtual string Show () {
			return null ;
		}
	}
	
	public class Behaviour : Component {
		public bool enabled = true ;
	}
	
	public class MonoBehaviour : Behaviour {
	}
	
	public class Transform : Component {
		public Vector3 position ;
		public Vector3 forward = new Vector3(0, 0, 1) ;
		
		public void LookAt (Transform target) {
			forward = (target.position - position).normalized ;
		}
		
		internal override string Show () {
			return "at " + position + (forward.z == 1 ? "" : " facing " + forward) ;
		}
	}
}
