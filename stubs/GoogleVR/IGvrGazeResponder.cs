// Stand-in for the Google VR SDK: the gaze responder interface.
public interface IGvrGazeResponder {
	void OnGazeEnter();
	void OnGazeExit();
	void OnGazeTrigger();
}
