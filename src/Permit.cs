/*
 * Requests Android runtime permissions through a native plugin component added in Awake, then
 * stores each answer in static flags and fires a permit event.
 */
using Crystal;

using UnityEngine;

public class Permit : MonoBehaviour {
	private void Awake() {
		gameObject.AddComponent<NoodlePermissionGranter>(); //Add native permission plugin script
	}

	private void OnEnable() {
		NoodlePermissionGranter.PermissionRequestCallback += Result;
	}

	private void OnDisable() {
		NoodlePermissionGranter.PermissionRequestCallback -= Result;
	}

	public static bool IsRequired() {
		return Application.platform == RuntimePlatform.Android;
	}

	//Call before using plugin
	public static void Request(Permission p) {
		// Only the latest request is remembered, so the plugin's bool callback is applied to
		// whichever permission was requested last.
		LastRequest = p;
		NoodlePermissionGranter.GrantPermission(p);
	}

	//Plugin returns a bool, Called when user has chosen a permission
	private void Result(bool granted) {
		switch(LastRequest) {
			case Permission.CAMERA: Camera = granted; break;
			case Permission.RECORD_AUDIO: RecordAudio = granted; break;
			// Other permission kinds are logged as errors but still reported through the event,
			// just not stored.
			default: LogWrap.LogError("Unknown permission type granted: " + LastRequest); break;
		}
		LogWrap.LogFormat(LogCat.Game, "Granted permission ID {0}={1}", LastRequest, granted);
		//Notify
		EventManager.FirePermit(new PermitEventArgs(LastRequest, granted));
	}

	private static Permission LastRequest = Permission.RECORD_AUDIO;
	public static bool Camera;
	public static bool RecordAudio;
}
