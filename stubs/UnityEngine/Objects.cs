// Stand-in for the Unity engine (UnityEngine.dll): scene objects and their components, with only the members
// that the game's scripts and the host in example/ use. Nothing is drawn and no sound is heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.SetActive(false);
			foreach(Component c in source.components){
				if(c is Transform){
					continue;
				}
				Component clone = c.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Collider col in copy.GetComponents<Collider>()){
				col.last = position;
				col.placed = true;
			}
			copy.SetActive(source.activeSelf);
			return copy;
		}

		// removed at the end of the frame, as Unity does
		public static void Destroy(Object obj){
			EngineLoop.destroyed.Add((GameObject)obj);
		}

		// the active objects' components of that type in the scene
		public static T[] FindObjectsOfType<T>() where T : Component {
			return EngineLoop.objects.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			EngineLoop.objects.Add(this);
			inScene = true;
		}

		public bool activeSelf { get { return active; } }

		public void SetActive(bool value){
			active = value;
			EngineLoop.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			EngineLoop.Wake(this);
			return c;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>(){
			return components.OfType<T>().ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy(){
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		internal override Component Copy(){
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = false;
			copy.started = false;
			return copy;
		}
	}

	// no parents here: local and world values are the same
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public void Rotate(Vector3 eulers){
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		// moves along the object's own axes
		public void Translate(Vector3 translation){
			position += rotation * translation;
		}
	}

	public class Renderer : Behaviour {}
	public class MeshRenderer : Renderer {}
	public class SkinnedMeshRenderer : Renderer {}

	public class Animator : Behaviour {
		public float speed = 1f;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	// a trigger box around the object's position, of this size
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		internal Vector3 last, min, max;
		internal bool placed;

		// the box swept since the last physics step, so that nothing fast passes through; a jump is not swept
		internal void Sweep(){
			Vector3 p = transform.position;
			if(!placed || (p - last).magnitude > 20f){
				last = p;
				placed = true;
			}
			Vector3 h = size * 0.5f;
			min = new Vector3(Math.Min(p.x, last.x) - h.x, Math.Min(p.y, last.y) - h.y, Math.Min(p.z, last.z) - h.z);
			max = new Vector3(Math.Max(p.x, last.x) + h.x, Math.Max(p.y, last.y) + h.y, Math.Max(p.z, last.z) + h.z);
			last = p;
		}

		internal bool Overlaps(Collider o){
			return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
		}
	}

	public class Camera : Behaviour {
		public Color backgroundColor;

		public static Camera main {
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color){
			colors[propertyName] = color;
		}

		public Color GetColor(string propertyName){
			return colors[propertyName];
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name){
			this.name = name;
		}
	}

	public class AudioSource : Behaviour {
		// every clip played once since the host last read it: what a speaker would have sounded
		public static List<AudioClip> played = new List<AudioClip>();
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play(){
			isPlaying = true;
		}

		public void Stop(){
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot){
			played.Add(oneShot);
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}
}
