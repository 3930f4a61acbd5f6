// Stand-in for uniSWF's events (pumpkin.events): listeners by event type, called in the order they were added.
using System;
using System.Collections.Generic;

namespace pumpkin.events {

	public class CEvent {
		public string type ;
		public object target ;
		public object currentTarget ;
		
		public CEvent (string type) {
			this.type = type ;
		}
	}
	
	public class MouseEvent : CEvent {
		public const string MOUSE_DOWN = "mouseDown" ;
		public const string MOUSE_UP = "mouseUp" ;
		public const string MOUSE_ENTER = "mouseEnter" ;
		public const string MOUSE_LEAVE = "mouseLeave" ;
		
		public MouseEvent (string type) : base(type) {
		}
	}
	
	public class EventDispatcher {
		List<KeyValuePair<string, Action<CEvent>>> listeners = new List<KeyValuePair<string, Action<CEvent>>>() ;
		
		public void addEventListener (string type, Action<CEvent> listener) {
			listeners.Add(new KeyValuePair<string, Action<CEvent>>(type, listener)) ;
		}
		
		public void removeEventListener (string type, Action<CEvent> listener) {
			listeners.Remove(new KeyValuePair<string, Action<CEvent>>(type, listener)) ;
		}
		
		public void dispatchEvent (CEvent e) {
			foreach(KeyValuePair<string, Action<CEvent>> l in listeners.ToArray()){
				if(l.Key == e.type){
					l.Value(e) ;
				}
			}
		}
	}
}
