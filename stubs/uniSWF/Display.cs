// Stand-in for uniSWF's display list (pumpkin.display, pumpkin.text): built from the placeholder art in Resources/Images, nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using pumpkin.events;

namespace pumpkin.display {

	public class DisplayObject : EventDispatcher {
		public string name ;
		public float x ;
		public float y ;
		public float scaleX = 1 ;
		public float scaleY = 1 ;
		public float alpha = 1 ;
		public float rotation ;
		public bool visible = true ;
		public bool mouseEnabled = true ;
		public DisplayObjectContainer parent ;
		internal float w ;
		internal float h ;
		
		public float width { get { return w*scaleX ; } }
		public float height { get { return h*scaleY ; } }
		
		// The topmost visible, mouse-enabled object whose bounds hold the stage point; ox, oy is the parent's place.
		internal virtual DisplayObject hitTest (float px, float py, float ox, float oy) {
			if(visible && mouseEnabled && px >= ox+x && px < ox+x+width && py >= oy+y && py < oy+y+height){
				return this ;
			}
			return null ;
		}
		
		// The event goes to this object, then up through its parents.
		internal void bubble (string type) {
			CEvent e = new MouseEvent(type) ;
			e.target = this ;
			for(DisplayObject o = this; o != null; o = o.parent){
				e.currentTarget = o ;
				o.dispatchEvent(e) ;
			}
		}
	}
	
	public class DisplayObjectContainer : DisplayObject {
		internal List<DisplayObject> children = new List<DisplayObject>() ;
		public bool mouseChildrenEnabled = true ;
		
		public void addChild (DisplayObject child) {
			child.parent = this ;
			children.Add(child) ;
		}
		
		public void removeChild (DisplayObject child) {
			child.parent = null ;
			children.Remove(child) ;
		}
		
		public DisplayObject getChildByName (string name) {
			return children.Find(c => c.name == name) ;
		}
		
		internal override DisplayObject hitTest (float px, float py, float ox, float oy) {
			if(!visible){
				return null ;
			}
			for(int i = children.Count-1; i >= 0 && mouseChildrenEnabled; i--){
				DisplayObject hit = children[i].hitTest(px, py, ox+x, oy+y) ;
				if(hit != null){
					return hit ;
				}
			}
			return base.hitTest(px, py, ox, oy) ;
		}
	}
	
	public class Stage : DisplayObjectContainer {
	}
	
	public class MovieClip : DisplayObjectContainer {
		public int currentFrame = 1 ;
		internal int totalFrames = 1 ;
		
		MovieClip () {
		}
		
		// "Images/X.swf:Symbol": one child a line of Resources/Images/X.swf.txt,
		// "Symbol path kind x y width height frames"; the clip's size is its children's extent.
		public MovieClip (string symbol) {
			string[] s = symbol.Split(':') ;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", s[0] + ".txt") ;
			foreach(string line in File.ReadAllLines(file)){
				string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries) ;
				if(f.Length < 8 || f[0] != s[1]){
					continue ;
				}
				DisplayObjectContainer owner = this ;
				string[] path = f[1].Split('/') ;
				for(int i = 0; i < path.Length-1; i++){
					owner = (DisplayObjectContainer)owner.getChildByName(path[i]) ;
				}
				DisplayObject child = f[2] == "TextField" ? new pumpkin.text.TextField() : (DisplayObject)new MovieClip() ;
				child.name = path[path.Length-1] ;
				child.x = float.Parse(f[3]) ;
				child.y = float.Parse(f[4]) ;
				child.w = float.Parse(f[5]) ;
				child.h = float.Parse(f[6]) ;
				if(child is MovieClip){
					((MovieClip)child).totalFrames = int.Parse(f[7]) ;
				}
				owner.addChild(child) ;
				if(owner == this){
					w = Math.Max(w, child.x + child.w) ;
					h = Math.Max(h, child.y + child.h) ;
				}
			}
		}
		
		public void gotoAndStop (int frame) {
			currentFrame = Math.Max(1, Math.Min(totalFrames, frame)) ;
		}
		
		/// <summary>
		/// The body is empty because no clip in this stub ever advances frames, so there is no
		/// playhead to halt, unlike uniSWF's stop, which halts a playing clip.
		/// </summary>
		public void stop () {
		}
	}
}

namespace pumpkin.text {

	public class TextField : pumpkin.display.DisplayObject {
		public string text = "" ;
	}
}
