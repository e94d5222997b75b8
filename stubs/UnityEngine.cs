// Stand-in for the Unity engine, which cannot be had here: a plain in-memory object tree with only
// the members that the store, its scene stand-in, the example and the tests call. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// Copies the whole object tree with its components; the copy is a root of the scene.
		public static Object Instantiate(Object original,Vector3 position,Quaternion rotation)
		{
			GameObject copy=((GameObject)original).Copy();
			copy.transform.localPosition=position;
			copy.transform.localRotation=rotation;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string name { get { return gameObject.name; } set { gameObject.name=value; } }

		internal Component CopyTo(GameObject copy)
		{
			Component component=(Component)MemberwiseClone();
			component.gameObject=copy;
			return component;
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class GameObject : Object
	{
		// The roots of the loaded scene. An object outside them, such as a prefab given to
		// Resources, is not part of the scene.
		internal static List<GameObject> roots=new List<GameObject>();

		public string name;
		public bool activeSelf=true;
		public readonly Transform transform=new Transform();
		List<Component> components=new List<Component>();

		public GameObject(string name)
		{
			this.name=name;
			transform.gameObject=this;
			roots.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf=value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component=new T();
			component.gameObject=this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found=new List<T>();
			AddComponentsInChildren(found);
			return found.ToArray();
		}

		void AddComponentsInChildren<T>(List<T> found)
		{
			found.AddRange(components.OfType<T>());
			foreach(Transform child in transform)
				child.gameObject.AddComponentsInChildren(found);
		}

		// Calls the method, private ones too, on every component; a method without parameters is
		// called without the value.
		public void SendMessage(string methodName,object value=null)
		{
			foreach(Component component in components.ToArray())
			{
				MethodInfo method=component.GetType().GetMethod(methodName,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
				if(method!=null)
					method.Invoke(component,method.GetParameters().Length==0 ? null : new object[] {value});
			}
		}

		// Only active objects under active parents are found. A name with '/' matches the end of
		// an object's path.
		public static GameObject Find(string name)
		{
			foreach(GameObject root in roots)
			{
				GameObject found=root.FindActive("/"+name,"");
				if(found!=null)
					return found;
			}
			return null;
		}

		GameObject FindActive(string pathEnd,string path)
		{
			if(!activeSelf)
				return null;
			path=path+"/"+name;
			if(path.EndsWith(pathEnd))
				return this;
			foreach(Transform child in transform)
			{
				GameObject found=child.gameObject.FindActive(pathEnd,path);
				if(found!=null)
					return found;
			}
			return null;
		}

		internal GameObject Copy()
		{
			GameObject copy=new GameObject(name);
			copy.activeSelf=activeSelf;
			copy.transform.localPosition=transform.localPosition;
			copy.transform.localRotation=transform.localRotation;
			copy.transform.localScale=transform.localScale;
			foreach(Component component in components)
				copy.components.Add(component.CopyTo(copy));
			foreach(Transform child in transform)
				child.gameObject.Copy().transform.parent=copy.transform;
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children=new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation=Quaternion.identity;
		public Vector3 localScale=Vector3.one;

		// Setting the parent moves the object under it; no parent makes it a root of the scene.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform!=null)
					parentTransform.children.Remove(this);
				else
					GameObject.roots.Remove(gameObject);
				parentTransform=value;
				if(value!=null)
					value.children.Add(this);
				else
					GameObject.roots.Add(gameObject);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public struct Vector3
	{
		public float x,y,z;

		public static readonly Vector3 zero=new Vector3(0,0,0);
		public static readonly Vector3 one=new Vector3(1,1,1);

		public Vector3(float x,float y,float z)
		{
			this.x=x;
			this.y=y;
			this.z=z;
		}
	}

	public struct Quaternion
	{
		public float x,y,z,w;

		public static readonly Quaternion identity=new Quaternion {w=1};
	}

	public static class Resources
	{
		static Dictionary<string,Object> assets=new Dictionary<string,Object>();

		// Gives an object to Resources as an asset under path; it leaves the scene.
		public static void Add(string path,GameObject asset)
		{
			GameObject.roots.Remove(asset);
			assets[path]=asset;
		}

		public static Object Load(string path)
		{
			Object asset;
			assets.TryGetValue(path,out asset);
			return asset;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string,int> ints=new Dictionary<string,int>();

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			ints.TryGetValue(key,out value);
			return value;
		}

		public static void SetInt(string key,int value)
		{
			ints[key]=value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
