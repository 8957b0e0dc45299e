/*
 * Keeps a DebugInput component out of the way while feedback is open: its enabled state is cached
 * in Awake, turned off on Open and restored to that cached value on Close, all only when the
 * serialized Enable flag was set at Awake.
 */
using Crystal;

using UnityEngine;

public class FeedbackManager : MonoBehaviour {
	private void Awake() {
		IsEnabled = Enable;
		//Cache DebugInput
		GameObject input = GameObject.FindWithTag("DebugInput");
		if(input != null) {
			DbgInput = input.GetComponent<DebugInput>();
			if(DbgInput != null)
				DbgInputInit = DbgInput.enabled;
		}
	}

	private void OnEnable() {
		EventManager.OnFeedback += OnFeedback;
	}

	private void OnDisable() {
		EventManager.OnFeedback -= OnFeedback;
	}

	private void OnFeedback(FeedbackEventArgs e) {
		if(IsEnabled)
			if(e.State == FeedbackState.Open) {
				if(DbgInput != null)
					DbgInput.enabled = false; //Override DebugInput which sets its own Feedback event
			}
			else if(e.State == FeedbackState.Close) {
				if(DbgInput != null)
					DbgInput.enabled = DbgInputInit;
			}
	}

	[SerializeField] private bool Enable;
	public static bool IsEnabled { get; private set; }
	private DebugInput DbgInput;
	private bool DbgInputInit = false; //Init Debug Input variable
}
