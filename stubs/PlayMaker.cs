// Stand-in for PlayMaker (the visual scripting plug-in): the FSM component that the scripts send events to and read variables from.
// The graphs themselves are scene data and are not written: an event is printed and kept, and a variable is made on first use.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : Behaviour
{
	public Fsm Fsm;
	public FsmVariables FsmVariables = new FsmVariables();

	public PlayMakerFSM() { Fsm = new Fsm(this); }
}

public class Fsm
{
	PlayMakerFSM owner;
	public List<string> events = new List<string>();

	public Fsm(PlayMakerFSM owner) { this.owner = owner; }

	public void Event(string name)
	{
		events.Add(name);
		Debug.Log("FSM " + owner.gameObject.name + ": " + name);
	}

	public override string ToString() { return "events [" + string.Join(", ", events) + "]"; }
}

public class FsmVariables
{
	Dictionary<string, object> variables = new Dictionary<string, object>();

	T Get<T>(string name) where T : new()
	{
		object v;
		if (!variables.TryGetValue(name, out v)) variables[name] = v = new T();
		return (T)v;
	}

	public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
	public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
	public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }

	// The host's part: a variable of any kind by its name, or null.
	public object Find(string name) { object v; return variables.TryGetValue(name, out v) ? v : null; }

	public override string ToString()
	{
		List<string> all = new List<string>();
		foreach (KeyValuePair<string, object> v in variables) all.Add(v.Key + "=" + v.Value);
		return "variables [" + string.Join(", ", all) + "]";
	}
}

public class FsmInt { public int Value; public override string ToString() { return Value.ToString(); } }
public class FsmBool { public bool Value; public override string ToString() { return Value ? "true" : "false"; } }
public class FsmGameObject { public GameObject Value; public override string ToString() { return Value ? Value.name : "none"; } }
