using UnityEngine;

/// <summary>What a dead enemy leaves behind, thrown the way it last moved.</summary>
public class Corpse : MonoBehaviour {
	public Vector3 hurtDir;
}
