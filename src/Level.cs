using UnityEngine;

/// <summary>
/// The level marker that RoadMaker places on the road; its 3D text shows the new level.
/// </summary>
public class Level : MonoBehaviour {
	public TextMesh TextMesh3D;
}
