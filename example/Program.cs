// Plays Unity's part: loads a scene, then runs frames on the commands read from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
// The first argument picks the scene index, and with no argument scene 0 loads; a non-numeric
// argument makes int.Parse throw.
Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
string line;
while ((line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	switch (w.FirstOrDefault()) {
		case "wait":
			// "wait n" runs n frames with no key and no touch.
			for (int i = 0; i < int.Parse(w[1]); i++) Engine.Step();
			break;
		case "touch":
			// "touch n x,y ..." reads each later word as one finger's comma-separated position, so
			// "touch 3 1,2 -1,0" passes two fingers on three frames and then steps one frame with
			// none.
			Vector2[] fingers = w.Skip(2).Select(p => p.Split(',')).Select(p => new Vector2(float.Parse(p[0]), float.Parse(p[1]))).ToArray();
			for (int i = 0; i < int.Parse(w[1]); i++) Engine.Step(KeyCode.None, fingers);
			Engine.Step();
			break;
		case "key":
			// "key K" presses the named KeyCode on a single frame, and a name that is not a
			// KeyCode makes Enum.Parse throw.
			Engine.Step(Enum.Parse<KeyCode>(w[1]));
			break;
		case "click":
			GameObject target = GameObject.Find(w[1]);
			// "click NAME METHOD" finds an object by name and sends it the named message.
			if (target) target.SendMessage(w[2]);
			else Console.WriteLine("no object " + w[1]);
			break;
		case "show":
			// Only active objects are listed, with the position to two decimals and only the x
			// part of the scale.
			foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)) {
				Vector3 p = g.transform.position;
				string s = $"{g.name} ({p.x:0.00}, {p.y:0.00}) scale {g.transform.localScale.x:0.00}";
				if (g.GetComponent<Text>()) s += " text " + g.GetComponent<Text>().text;
				if (g.GetComponent<EnergyBar>()) s += $" bar {g.GetComponent<EnergyBar>().valueCurrent}/{g.GetComponent<EnergyBar>().valueMax}";
				Console.WriteLine(s);
			}
			break;
		// A blank line splits into no words, so FirstOrDefault gives null and nothing runs.
		case null:
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
	}
}
