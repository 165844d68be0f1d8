// Stands in for UnityEngine's Component, Behaviour and MonoBehaviour (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform => go.transform;
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		internal override bool IsAlive => !destroyed && go != null;

		// Called on every copy that Instantiate makes, before Awake: rebuild per-instance state here.
		protected internal virtual void OnCloned() { }
		// Engine state that a copy must not inherit.
		internal virtual void ResetState() { }

		public bool CompareTag(string tag) => go.CompareTag(tag);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && mb.awoken && !destroyed && go != null && go.activeInHierarchy)
				{
					if (value) Engine.Wake(mb); else Engine.Disable(mb);
				}
			}
		}
		public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		// Awake has run; Start has run; OnEnable has run without an OnDisable since.
		internal bool awoken, started, live;

		internal override void ResetState() { awoken = started = live = false; }

		// ---- coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (go == null || destroyed || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Advance();
			return co;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in Engine.coroutines)
				if (co.owner == this && co.root == routine) co.done = true;
		}
		// By name: StopCoroutine(name) ends every run that StartCoroutine(name) began.
		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine co = StartCoroutine((IEnumerator)Messages.Find(GetType(), methodName).Invoke(this, null));
			if (co != null) co.methodName = methodName;
			return co;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Engine.coroutines)
				if (co.owner == this && co.methodName == methodName) co.done = true;
		}

		// ---- Invoke (fires even while the object is inactive) ----
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timer(this, methodName, Time.time + time)); }
	}
}
