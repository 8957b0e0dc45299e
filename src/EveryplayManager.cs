/*
 * Drives gameplay video recording through the Everyplay plugin from game events: play starts
 * recording when Record is set, a knockout captures a short burst of thumbnails, and game over
 * stops recording and opens the sharing modal. Static wrappers let other code pause, resume and
 * query recording without a reference to this component.
 */
using System.Collections;
using Crystal;

using UnityEngine;

public class EveryplayManager : MonoBehaviour {
	private void Start() {
		ScreenMin = Mathf.Min (Screen.width, Screen.height);
		// Smaller side of the canvas reference resolution, truncated to int, cached once at Start
		// beside ScreenMin.
		RefResMin = Mathf.Min ((int)MainCanvas.RefRes.x, (int)MainCanvas.RefRes.y);
	}

	private void OnEnable() {
		// Subscribing here and removing in OnDisable stops the static events from calling a
		// disabled instance.
		EventManager.OnPlay += StartRecording;
		EventManager.OnKnockout += CreateThumbnails;
		EventManager.OnGameOver += StopRecording;
	}

	private void OnDisable() {
		EventManager.OnPlay -= StartRecording;
		EventManager.OnKnockout -= CreateThumbnails;
		EventManager.OnGameOver -= StopRecording;
	}

	private void StartRecording() {
		if(Record)
			Everyplay.StartRecording();
	}

	public static void PauseRecording() {
		Everyplay.PauseRecording();
	}

	public static void ResumeRecording() {
		Everyplay.ResumeRecording();
	}

	public static bool IsRecording() {
		return Everyplay.IsRecording();
	}

	public static bool IsPaused() {
		return Everyplay.IsPaused();
	}

	private void CreateThumbnails() {
		StartCoroutine(CaptureThumbnails());
	}

	private IEnumerator CaptureThumbnails() {
		int captures = 0;
		// At most four thumbnails, half a second apart, ending early once recording stops; four
		// shots land at roughly 0, 0.5, 1.0 and 1.5 seconds after the knockout.
		while(captures < 4 && Everyplay.IsRecording()) {
			Everyplay.TakeThumbnail();
			captures++;
			LogWrap.Log(LogCat.Game, "Everyplay captured a thumbnail");
			yield return new WaitForSeconds(0.5f);
		}
	}

	private void StopRecording() {
		if(Record)
			if(Everyplay.IsRecording()) {
				//Recording can stop before a GameOver event occurs, so...
				Everyplay.StopRecording();
				Everyplay.ShowSharingModal();
			}
	}

	public static void ShowSharingModal() {
		Everyplay.ShowSharingModal();
	}

	public static bool IsSupported() {
		return Everyplay.IsSupported() && !Settings.Xiaomi;
	}

	public static bool IsRecSupported() {
		return Everyplay.IsRecordingSupported();
	}

	public static bool Record;
	private static bool FaceCamCoordsSet = false;
	public static int ScreenMin { get; private set; }
	public static int RefResMin { get; private set; }
	public static bool FaceCam { get; private set; }
}
