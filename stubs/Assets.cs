// Stand-ins for two Unity assets: Full Inspector's BaseBehavior (a MonoBehaviour whose Awake subclasses
// override) and Energy Bar Toolkit's EnergyBar (a bar that shows valueCurrent out of valueMax; no renderer here).
using UnityEngine;

namespace FullInspector {
	public class BaseBehavior : MonoBehaviour {
		public virtual void Awake() { }
	}
}

public class EnergyBar : MonoBehaviour {
	public int valueCurrent;
	public int valueMax = 100;

	public void SetValueMax(int max) {
		valueMax = max;
	}
}
