// Stand-in for Unity's sound, animation, light, particle and collision components: they hold their state, nothing plays or draws.
using System;

namespace UnityEngine {

	public class Animation : Behaviour {
		string clip ;
		
		public void Play (string animation) {
			clip = animation ;
		}
		
		internal override string Show () {
			return clip == null ? "animation stopped" : "animation " + clip ;
		}
	}
	
	public class AudioClip : Object {
	}
	
	public class AudioSource : Behaviour {
		public float volume = 1 ;
		public bool isPlaying ;
		
		public void Play () {
			isPlaying = true ;
		}
		
		public void Stop () {
			isPlaying = false ;
		}
		
		/// <summary>
		/// Unity's PlayClipAtPoint plays the clip through a temporary audio source, while this stub
		/// only prints the clip's name and position.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) {
			Console.WriteLine("play clip " + clip.name + " at " + position) ;
		}
		
		internal override string Show () {
			return (isPlaying ? "sound playing" : "sound stopped") + " volume " + volume ;
		}
	}
	
	public class AudioListener {
		public static float volume = 1 ;
	}
	
	public class Light : Behaviour {
		internal override string Show () {
			return enabled ? "light on" : "light off" ;
		}
	}
	
	public class ParticleEmitter : Component {
		public bool emit ;
		public float minSize ;
		public float maxSize ;
		
		internal override string Show () {
			return "particles" + (emit ? " emitting" : "") + " size " + minSize + ".." + maxSize ;
		}
	}
	
	public class Collider : Component {
	}
	
	public struct ContactPoint {
		public Vector3 point ;
	}
	
	public class Collision {
		public Vector3 relativeVelocity ;
		public ContactPoint[] contacts ;
	}
}
