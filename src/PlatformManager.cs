using UnityEngine;

//Runtime platform management
public class PlatformManager : MonoBehaviour {
	private void Awake() {
	}
}
