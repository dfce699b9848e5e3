using UnityEngine;
using Xunit;

public class SmokeTests {
	[Fact]
	public void InitSceneShowsTutorial () {
		using (TestHost host = new TestHost("InitScene")) {
			Assert.NotNull(GameObject.Find("TutorialPanel"));
		}
	}
}
