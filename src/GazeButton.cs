using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the loading bar while gazed at; a full bar or a trigger fires the click callback and
/// OnGazeFinished.
/// </summary>
public class GazeButton : MonoBehaviour, IGvrGazeResponder {

	public GameObject loadingBar;
	public float gazeTime = 2f;

	public event System.Action OnGazeFinished;

	System.Action clickCallback;
	bool isFilling = false;
	float fill = 0f;

	// Update is called once per frame
	void Update () {
		if(isFilling)
		{
			fill += Time.deltaTime / gazeTime;
			ShowFill();
			if(fill >= 1f)
			{
				Finish();
			}
		}
	}

	public void SetClickCallback(System.Action callback)
	{
		clickCallback = callback;
	}

	public void OnGazeEnter()
	{
		isFilling = true;
	}

	public void OnGazeExit()
	{
		isFilling = false;
	}

	public void OnGazeTrigger()
	{
		Finish();
	}

	public void SetLoadingBar(bool visible)
	{
		if(loadingBar != null)
		{
			loadingBar.SetActive(visible);
		}
	}

	public void ResetLoadingBar()
	{
		fill = 0f;
		ShowFill();
	}

	void Finish()
	{
		isFilling = false;
		if(clickCallback != null)
		{
			clickCallback();
		}
		if(OnGazeFinished != null)
		{
			OnGazeFinished();
		}
	}

	void ShowFill()
	{
		if(loadingBar == null)
		{
			return;
		}
		Image image = loadingBar.GetComponent<Image>();
		if(image != null)
		{
			image.fillAmount = fill;
		}
	}
}
