/*
 * Drives the ad-cube demo scenes through TestHost, which loads a scene, advances simulated time
 * with "wait" commands, issues gaze and click commands, and gathers engine and callback output in
 * a Log string that the assertions search. Each test scopes its own host in a using block. The
 * static helpers read state directly off scene objects: a holder's first child, a panel's main
 * texture, whether the play badge renders, and an object's angle from identity. Time-based steps
 * rely on the ad load completing within the first 0.1 s of waiting.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdCubeTests {
	/// <summary>
	/// Returns the first child of the named holder; if the holder is missing, GameObject.Find gives
	/// null and this throws, and GetChild throws when there are no children.
	/// </summary>
	static GameObject Child (string holder) { return GameObject.Find(holder).transform.GetChild(0).gameObject; }
	static Texture Tex (GameObject panel) { return panel.GetComponent<Renderer>().material.mainTexture; }
	static bool Badge () { return GameObject.Find("PlayBadge").GetComponent<MeshRenderer>().enabled; }
	/// <summary>
	/// Angle in degrees between the object's rotation and identity, so two readings taken over time
	/// show whether it turned further from or back towards its unrotated pose.
	/// </summary>
	static float Turn (Component c) { return Quaternion.Angle(Quaternion.identity, c.transform.rotation); }

	[Fact]
	public void A01_AdLoadShowsAdTexturesAndSetsNotificationMode () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			CubeManager cube = TestHost.Find<CubeManager>("Cube");
			Assert.Same(cube.defaultFrontTexture, Tex(cube.frontPanel));
			Assert.Contains("NativeAdLoader: request /6499/example/native", host.Log);
			Assert.Null(cube.cubeMode);
			host.Run("wait 0.1");
			Assert.Equal(1024, Tex(cube.frontPanel).width);
			Assert.Equal(256, Tex(cube.topPanel).height);
			Assert.IsType<NotificationCubeMode>(cube.cubeMode);
			Assert.IsType<VideoCubeMode>(Child("RewardedCube").GetComponent<CubeManager>().cubeMode);
			Assert.Contains("Callback: Ad loaded", host.Log);
		}
	}

	[Fact]
	public void A02_GazeFacesViewerFillsBarForTwoSecondsThenClicks () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			// Right after load the rewarded holder must already face along (5,0,5), within 0.1
			// degree.
			Assert.True(Quaternion.Angle(Quaternion.LookRotation(new Vector3(5, 0, 5)), GameObject.Find("RewardedCube").transform.rotation) < 0.1f);
			int clicks = 0;
			TestHost.Find<BellemexEventSystem>("Cube").OnGazeClick += delegate { clicks++; };
			// Gaze starts at 0.1 s; 1.8 s of dwell is not yet a click, but 0.3 s more (2.1 s in
			// total) passes the two-second fill and yields exactly one click plus the badge.
			host.Run("wait 0.1", "gaze Cube enter", "wait 1.8");
			Assert.Equal(0, clicks);
			host.Run("wait 0.3");
			Assert.Equal(1, clicks);
			Assert.True(Badge());
		}
	}

	[Fact]
	public void A03_NotificationModeShowsBadgeStopsRotationAndNotifiesExitUndoesIt () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			CubeManager cube = TestHost.Find<CubeManager>("Cube");
			// The trigger command enters the cube's mode without dwell, so the badge and the
			// notification log appear at once.
			host.Run("wait 0.1", "gaze Cube trigger");
			Assert.True(cube.cubeMode.IsActive() && Badge());
			// The animator trigger is logged by its hash, so the expected text is built with
			// Animator.StringToHash and not the trigger name.
			Assert.Contains("Animator Cube: trigger " + Animator.StringToHash("notificationTrigger"), host.Log);
			Assert.Contains("VR Ads: notification for Example Product", host.Log);
			// Rotation is sampled half a second apart: in notification mode the angle from
			// identity shrinks, and after ExitCubeMode it grows again.
			float turned = Turn(cube);
			host.Run("wait 0.5");
			Assert.True(Turn(cube) < turned);
			cube.ExitCubeMode();
			Assert.False(cube.cubeMode.IsActive() || Badge());
			turned = Turn(cube);
			host.Run("wait 0.5");
			Assert.True(Turn(cube) > turned);
		}
	}

	[Fact]
	public void A04_VideoModeAutoStartsOnRewardedCubeAndExitRestoresIt () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			// The rewarded cube enters video mode on load by itself: it moves from (5,0,5) to
			// (5,0,3), hides its scenery and the other top panel, pauses its music and starts
			// playback.
			GameObject cube = Child("RewardedCube");
			Assert.True(cube.GetComponent<VideoCubeMode>().IsActive());
			Assert.True(Vector3.Distance(new Vector3(5, 0, 3), cube.transform.position) < 0.01f);
			Assert.Null(GameObject.Find("RewardedCubeScenery"));
			Assert.False(cube.GetComponent<PlayVideo>().otherTopPanel.activeSelf);
			Assert.Contains("AudioSource RewardedCubeMusic: paused", host.Log);
			Assert.Contains("GvrVideoPlayerTexture: Play", host.Log);
			// watched starts at -1 so the later check proves OnVideoEnded fired, since any
			// reported time is at least 0.
			long watched = -1;
			bool rewarded = false;
			BellemexEventSystem events = cube.GetComponent<BellemexEventSystem>();
			events.OnVideoEnded += delegate (long ms) { watched = ms; };
			events.OnRewardFinished += delegate { rewarded = true; };
			host.Run("wait 0.1");
			// Exiting must report the video end and the reward, move the cube back to (5,0,5),
			// restore the scenery and rewind playback to 0.
			cube.GetComponent<CubeManager>().ExitCubeMode();
			Assert.True(watched >= 0 && rewarded);
			Assert.True(Vector3.Distance(new Vector3(5, 0, 5), cube.transform.position) < 0.01f);
			Assert.NotNull(GameObject.Find("RewardedCubeScenery"));
			Assert.Contains("GvrVideoPlayerTexture: CurrentPosition = 0", host.Log);
			// Unity's overloaded == reports a destroyed object as null; the cube still exists
			// right after exit and is gone one 0.02 s step later, so its destruction is deferred.
			Assert.True(cube != null);
			host.Run("wait 0.02");
			Assert.True(cube == null);
		}
	}

	[Fact]
	public void A05_EventRelayReachesCallbackTestAndToleratesNoHandlers () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			// Each Notify call on the scene cube must reach the callback component, which logs
			// "Callback: " followed by the event text.
			BellemexEventSystem events = TestHost.Find<BellemexEventSystem>("Cube");
			events.NotifySkipClicked(1); events.NotifyRewardCompleted(); events.NotifyGazeStarted(1);
			events.NotifyGazeExit(1); events.NotifyVideoStarted(); events.NotifyAdLoaded();
			foreach (string s in new[] { "Skip clicked", "Reward user", "Gaze started", "Gaze ended", "Video started", "Ad loaded" })
				Assert.Contains("Callback: " + s, host.Log);
			// A new relay with no subscribers must accept all twelve Notify calls below without
			// throwing; the test fails if any of them raises.
			BellemexEventSystem n = new GameObject("Relay").AddComponent<BellemexEventSystem>();
			n.NotifySkipClicked(1); n.NotifyRewardCompleted(); n.NotifyGazeStarted(1); n.NotifyGazeExit(1);
			n.NotifyVideoStarted(); n.NotifyAdLoaded(); n.NotifyPanoAdLoaded("url"); n.NotifyVideoAutoClose();
			n.NotifyGazeClick(); n.NotifyInstallClick(1, 1); n.NotifyVideoEnded(1); n.NotifyAdLoadFailed();
		}
	}

	[Fact]
	public void A06_RotateTurnsSixDegreesASecondAndEasesWhenStopped () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			RotateAd cube = TestHost.Find<RotateAd>("Cube");
			Quaternion start = cube.transform.rotation;
			host.Run("wait 1");
			// One second of waiting should turn the cube about 6 degrees; the 5.9 to 6.2 window
			// allows for frame stepping.
			Assert.InRange(Quaternion.Angle(start, cube.transform.rotation), 5.9f, 6.2f);
			// After stopRotation the cube eases to a new orientation that depends on the camera,
			// which is moved first; three seconds later it must face along (-5,0,0) within half a
			// degree.
			cube.stopRotation();
			Camera.main.transform.position = new Vector3(5, 0, 5);
			host.Run("wait 3");
			Assert.True(Quaternion.Angle(Quaternion.LookRotation(new Vector3(-5, 0, 0)), cube.transform.rotation) < 0.5f);
		}
	}

	[Fact]
	public void A07_TexturesChangeOnePanelAllPanelsOrBackToDefaults () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			CubeManager cube = TestHost.Find<CubeManager>("Cube");
			// Textures of different sizes keep the three inputs distinct; ChangeAllTextures maps
			// front to front and back, side to left and right, and top to top and bottom.
			Texture front = new Texture2D(2, 1), side = new Texture2D(1, 1), top = new Texture2D(2, 2);
			cube.ChangeAllTextures(front, side, top);
			Assert.Equal(new[] { front, front, side, side, top, top }, new[] { cube.frontPanel, cube.backPanel, cube.leftPanel, cube.rightPanel, cube.topPanel, cube.bottomPanel }.Select(Tex));
			// ChangeTexture changes only the given panel, so the right panel keeps the side
			// texture.
			cube.ChangeTexture(cube.leftPanel, top);
			Assert.Same(top, Tex(cube.leftPanel));
			Assert.Same(side, Tex(cube.rightPanel));
			cube.LoadDefaultCube();
			Assert.Same(cube.defaultSideTexture, Tex(cube.leftPanel));
			Assert.Same(cube.defaultTopTexture, Tex(cube.bottomPanel));
		}
	}

	[Fact]
	public void A08_SettingsNameAnalyticsAndDrawVideoPositionGizmo () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			CubeSettings settings = TestHost.Find<CubeSettings>("BellemexCube");
			// Both analytics fields must equal the bundle identifier; the non-empty check stops
			// the test passing on two empty strings.
			string id = Application.bundleIdentifier;
			Assert.NotEqual("", id);
			Assert.Equal(new[] { id, id }, new[] { settings.googleAnalytics.productName, settings.googleAnalytics.bundleIdentifier });
			// OnDrawGizmos is called directly; it must draw a red sphere of radius 0.05 at (0,0,3)
			// and a line to that point from (0,0,5).
			settings.OnDrawGizmos();
			Assert.Contains("Gizmos: sphere (0.00, 0.00, 3.00) r=0.05 RGBA(1, 0, 0, 1)", host.Log);
			Assert.Contains("Gizmos: line (0.00, 0.00, 5.00) to (0.00, 0.00, 3.00)", host.Log);
		}
	}

	[Fact]
	public void A09_InterstitialGazeSwapsTextureAndReturnsAfterFourSeconds () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			// Clicking LoadVideoAd switches to InterstitialScene. After 2.1 s of gaze the bar
			// hides and the button shows its triggered texture at scale 2. It is still there 3.5 s
			// later but back in the demo scene after 0.6 s more, so the return falls roughly four
			// seconds after the trigger.
			host.Run("click Button LoadVideoAd");
			Assert.Equal("InterstitialScene", Application.loadedLevelName);
			ButtonConfig360 button = TestHost.Find<ButtonConfig360>("Button360");
			host.Run("gaze Button360 enter", "wait 2.1");
			Assert.False(button.loadingBar.activeSelf);
			Assert.Contains("VR Ads: notification for Example Product", host.Log);
			Assert.Same(button.buttonTriggeredTexture, Tex(button.gameObject));
			Assert.Equal(2f, button.transform.localScale.x, 3);
			host.Run("wait 3.5");
			Assert.Equal("InterstitialScene", Application.loadedLevelName);
			host.Run("wait 0.6");
			Assert.Equal("InterstitialDemoScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void A10_NativeUtilsCallTheAndroidBridgeOnAndroid () {
		// Under the host's default platform these calls go through the Android bridge, which logs
		// the object construction and each Java call or field read.
		using (TestHost host = new TestHost("HomeScene3D")) {
			NativeUtils.IsPackageInstalled("com.example.app");
			Assert.Contains("Android: new com.zallanor.utils.NativeUtils(", host.Log);
			Assert.Contains("Android: com.zallanor.utils.NativeUtils.isPackageInstalled(com.example.app)", host.Log);
			NativeUtils.SendNotification("Product", "https://example.com");
			Assert.Contains("Android: com.zallanor.utils.NativeUtils.SendNotification(Product, https://example.com)", host.Log);
			NativeUtils.getAndroidSDKInt();
			Assert.Contains("Android: android.os.Build$VERSION.SDK_INT", host.Log);
		}
	}

	[Fact]
	public void A11_SpawnCubesPlacesTwoHundredCopiesOnRadius80 () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			// Searches every GameObject for the spawned clone name; all 200 copies must lie 80
			// units from the origin, give or take 0.1.
			GameObject[] copies = ((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))).Where(go => go.name == "SpawnedCube(Clone)").ToArray();
			Assert.Equal(200, copies.Length);
			Assert.All(copies, c => Assert.InRange(c.transform.position.magnitude, 79.9f, 80.1f));
		}
	}

	[Fact]
	public void GazeReportsFirstViewMsThenMinusOneAndExitReportsMsLookedAt () {
		// Thread.Sleep is used because gaze times are measured in wall-clock milliseconds, not
		// simulated time: 50 ms before the enter and 80 ms of looking set lower bounds for the
		// first enter and exit values.
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			List<long> enters = new List<long>(), exits = new List<long>();
			BellemexEventSystem events = TestHost.Find<BellemexEventSystem>("Cube");
			events.OnCubeGazeEnter += enters.Add;
			events.OnCubeGazeExit += exits.Add;
			host.Run("wait 0.1");
			Thread.Sleep(50);
			host.Run("gaze Cube enter");
			Thread.Sleep(80);
			host.Run("gaze Cube exit");
			Assert.True(enters[0] >= 50 && exits[0] >= 80);
			// A second enter and exit with no sleep reports -1 on enter, since only the first view
			// carries a time, and a shorter look time on exit than the first.
			int seen = enters.Count;
			host.Run("gaze Cube enter", "gaze Cube exit");
			Assert.Equal(new long[] { -1 }, enters.Skip(seen));
			Assert.True(exits[1] < exits[0]);
		}
	}

	[Fact]
	public void GazeBeforeTheAdLoadsIsReplayedWhenItLoads () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			// Gaze begins before the 0.1 s load; the enter is held and replayed after the load, so
			// by 2.3 s the dwell click has shown the badge with no error logged.
			host.Run("gaze Cube enter", "wait 2.3");
			Assert.True(Badge());
			Assert.DoesNotContain("Error:", host.Log);
		}
	}

	[Fact]
	public void MalformedAdUnitIdFailsLoadAndGazeLogsConfigError () {
		using (TestHost host = new TestHost("HomeScene3D")) {
			// The demo scene is loaded from HomeScene3D and stepped once so its objects exist,
			// then the ad unit id is replaced before the load runs; the malformed id must fail the
			// load exactly once and leave no mode.
			SceneManager.LoadScene("InterstitialDemoScene");
			host.Run("wait 0.02");
			TestHost.Find<CubeSettings>("BellemexCube").NativeAdUnitId = "6499-example";
			int failed = 0;
			TestHost.Find<BellemexEventSystem>("Cube").OnAdFailed += delegate { failed++; };
			host.Run("wait 0.1");
			Assert.Equal(1, failed);
			Assert.Null(TestHost.Find<CubeManager>("Cube").cubeMode);
			// Every gaze command on the unloaded cube only logs the configuration message and
			// raises no error.
			host.Run("gaze Cube enter", "gaze Cube exit", "gaze Cube trigger");
			Assert.Contains("VR Ads: Configuration error. Please check your Native Ad Unit ID.", host.Log);
			Assert.DoesNotContain("Error:", host.Log);
		}
	}

	[Fact]
	public void TriggerDoesNothingOnARewardCube () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			int clicks = 0;
			TestHost.Find<BellemexEventSystem>("Cube").OnGazeClick += delegate { clicks++; };
			host.Run("wait 0.1");
			// isReward is set after the load, so a trigger on a reward cube neither raises a click
			// nor activates the mode.
			TestHost.Find<CubeSettings>("BellemexCube").isReward = true;
			host.Run("gaze Cube trigger");
			Assert.Equal(0, clicks);
			Assert.False(TestHost.Find<CubeManager>("Cube").cubeMode.IsActive());
		}
	}

	[Fact]
	public void RewardCubeEntersNotificationModeOnLoadAndIsDestroyedAfterReward () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			GameObject cube = Child("RewardedCube");
			// Setting the rewarded holder to Notification before load makes its child show the
			// badge instead of playing video; exiting grants the reward and the child is destroyed
			// one step later, leaving the holder with no children.
			GameObject.Find("RewardedCube").GetComponent<CubeSettings>().cubeMode = CubeSettings.CubeMode.Notification;
			bool rewarded = false;
			cube.GetComponent<BellemexEventSystem>().OnRewardFinished += delegate { rewarded = true; };
			host.Run("wait 0.1");
			Assert.True(Badge());
			cube.GetComponent<CubeManager>().ExitCubeMode();
			Assert.True(rewarded && cube != null);
			host.Run("wait 0.02");
			Assert.True(cube == null);
			Assert.Equal(0, GameObject.Find("RewardedCube").transform.childCount);
		}
	}

	[Fact]
	public void VideoCubeClickedByGazeStartsVideoAndStaysAfterExit () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			// A non-reward cube in video mode starts video on trigger; exiting neither rewards the
			// user nor destroys the cube.
			TestHost.Find<CubeSettings>("BellemexCube").cubeMode = CubeSettings.CubeMode.Video;
			CubeManager cube = TestHost.Find<CubeManager>("Cube");
			host.Run("wait 0.1", "gaze Cube trigger");
			Assert.Contains("Callback: Video started", host.Log);
			cube.ExitCubeMode();
			host.Run("wait 0.02");
			Assert.DoesNotContain("Callback: Reward user", host.Log);
			Assert.True(cube != null);
		}
	}

	[Fact]
	public void DemoModeHandsOverFromVideoToNotificationAndBack () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			// Demo mode starts in video; entering notification makes it the current mode, and
			// exiting it hands control back to video.
			TestHost.Find<CubeSettings>("BellemexCube").cubeMode = CubeSettings.CubeMode.Demo;
			CubeManager cube = TestHost.Find<CubeManager>("Cube");
			NotificationCubeMode notification = cube.GetComponent<NotificationCubeMode>();
			host.Run("wait 0.1");
			Assert.IsType<VideoCubeMode>(cube.cubeMode);
			notification.Enter();
			Assert.Same(notification, cube.cubeMode);
			notification.Exit();
			Assert.IsType<VideoCubeMode>(cube.cubeMode);
		}
	}

	[Theory]
	[InlineData("bad-id", 2, 11, true)]
	[InlineData("/6499/example/native", 1, 10, false)]
	public void DebugAdsVRWarnsAboutAdUnitIdAndPluginFiles (string id, int supportV4, int playServices, bool warned) {
		// Builds a temporary project folder with one exoplayer AAR, a .meta file and the given
		// numbers of support-v4 and play-services AARs, then runs debug with the working directory
		// switched there. The finally block restores the directory and deletes the folder even
		// when debug throws. The .meta file is not counted: with 2 and 11 the AAR total is
		// 1+2+11=14. The first row expects all three warnings and the second row none.
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), cwd = Directory.GetCurrentDirectory();
		string plugins = Path.Combine(dir, "Assets/Plugins/Android");
		Directory.CreateDirectory(plugins);
		List<string> files = new List<string> { "exoplayer-r.1.5.8.aar", "x.aar.meta" };
		for (int i = 0; i < supportV4; i++) files.Add("support-v4-2" + i + ".aar");
		for (int i = 0; i < playServices; i++) files.Add("play-services-" + i + ".aar");
		foreach (string f in files) File.WriteAllText(Path.Combine(plugins, f), "");
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			TestHost.Find<CubeSettings>("BellemexCube").NativeAdUnitId = id;
			try { Directory.SetCurrentDirectory(dir); host.Run("debug"); }
			finally { Directory.SetCurrentDirectory(cwd); Directory.Delete(dir, true); }
			Assert.Contains("Please delete: Assets/Plugins/Android/exoplayer-r.1.5.8.aar", host.Log);
			Assert.Contains("AAR files:" + (1 + supportV4 + playServices) + "\n", host.Log);
			Assert.Contains("Play services files: " + playServices + "\n", host.Log);
			Assert.Equal(warned, host.Log.Contains("Native Ad Unit ID properly"));
			Assert.Equal(warned, host.Log.Contains("Multiple support-v4"));
			Assert.Equal(warned, host.Log.Contains("duplicate play-services"));
		}
	}

	[Fact]
	public void NativeUtilsUseNoBridgeOffAndroid () {
		using (TestHost host = new TestHost("HomeScene3D")) {
			// On a non-Android player IsPackageInstalled returns false and neither call goes
			// through the bridge, so nothing prefixed "Android:" is logged.
			Application.platform = RuntimePlatform.LinuxPlayer;
			Assert.False(NativeUtils.IsPackageInstalled("com.example.app"));
			NativeUtils.SendNotification("Product", "https://example.com");
			Assert.DoesNotContain("Android:", host.Log);
		}
	}

	[Fact]
	public void CubeSettingsGetCachesTheFirstFoundUntilItIsGone () {
		using (TestHost host = new TestHost("InterstitialDemoScene")) {
			CubeSettings first = TestHost.Find<CubeSettings>("BellemexCube");
			// Get returns the first settings object it found and keeps returning it after that
			// object is deactivated; in a scene without settings it returns null.
			Assert.Same(first, CubeSettings.Get());
			first.gameObject.SetActive(false);
			Assert.Same(first, CubeSettings.Get());
		}
		using (TestHost host = new TestHost("HomeScene3D")) Assert.Null(CubeSettings.Get());
	}
}
