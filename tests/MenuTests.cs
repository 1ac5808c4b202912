// Start-up, the ride menu, buying a ride and the menu extras (jobs 1 to 4), from the host's start.
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	/// <summary>
	/// Three seconds take a cold start to MainMenu, as the start-up test shows.
	/// </summary>
	static void StartGame() {
		Scenes.Start();
		UnityPlayer.Run(3);
	}

	static RideOverViewController Menu() {
		return Get<RideOverViewController>();
	}

	/// <summary>
	/// These tests treat a scale of one as shown and zero as hidden for buttons and badges.
	/// </summary>
	static Vector3 Scale(string name) {
		return Driver.Find(name).transform.localScale;
	}

	[Fact]
	public void StartUpDownloadsTheExpansionFileOnceAndReachesTheMenu() {
		Scenes.Start();
		UnityPlayer.Step();
		// One frame in, the status text already reports the download starting.
		Assert.Equal("Starting download of OBB expansion file ...", Driver.Find("status").GetComponent<tk2dTextMesh>().text);
		UnityPlayer.Run(3);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The expansion file path now resolves, which is what lets a later start skip the
		// download.
		Assert.NotNull(GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()));

		// A second start finds the file and goes straight on.
		UnityPlayer.LoadLevel(Scenes.First);
		UnityPlayer.Step(2);
		Assert.Equal("InitialLoading", Application.loadedLevelName);
	}

	[Fact]
	public void MenuBrowsesTheRidesAndOpensAFreeOne() {
		StartGame();
		// Two presses of next from ride 0 give 2, and one press of previous gives 1.
		Assert.Equal(0, Menu().currentRide);
		Driver.Click("nextRideButton");
		Driver.Click("nextRideButton");
		Assert.Equal(2, Menu().currentRide);
		Driver.Click("previousRideButton");
		Assert.Equal(1, Menu().currentRide);

		// A tap below the quick-select strip closes it; a logo on it jumps to a locked ride: its price and no ride
		// button, and its demo lifting the gondola.
		Driver.Click("showButton");
		Driver.Tap(512, 300);
		UnityPlayer.Run(1);
		Driver.Click("showButton");
		// The quick-select logo is found by the ride's product id.
		Driver.Click("com.syrolin.frs.outerspace");
		float top = 0;
		// The demo moves the gondola up and down, so the highest of 500 frames is kept instead of
		// one reading that might land at rest.
		for (int i = 0; i < 500; i++) {
			UnityPlayer.Step();
			top = Mathf.Max(top, Driver.Find("gondel").transform.localPosition.y);
		}
		Assert.True(top > 0);
		Assert.Equal(System.Array.IndexOf(Scenes.Rides, "OuterSpace"), Menu().currentRide);
		Assert.Equal("0.99", Driver.Find("buyPrice").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(Vector3.zero, Scale("rideButton"));
		Assert.Equal(Vector3.one, Scale("buyButton"));
		// Driver.Click throws ArgumentException when a control can't be pressed, here because the
		// ride button is scaled to zero.
		Assert.Throws<System.ArgumentException>(() => Driver.Click("rideButton"));

		Driver.Click("showButton");
		// TopSpin needs no purchase, so its ride button opens its scene.
		Driver.Click("topspin");
		UnityPlayer.Run(2);
		Driver.Click("rideButton");
		Assert.Equal("TopSpin", Application.loadedLevelName);

		// The back key opens the settings, whose home button leads back to the menu.
		Driver.Back();
		Driver.Click("homeButton");
		UnityPlayer.Run(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// On the main menu the back key requests quitting instead of opening the settings.
		Driver.Back();
		Assert.True(UnityPlayer.QuitRequested);
	}

	[Fact]
	public void MenuOpensOnEachNewRideNotYetSeenWithItsBadgeThenOnTheRideLastOpened() {
		StartGame();
		// Ride 0, the first shown, carries no new badge.
		Assert.Equal(Vector3.zero, Scale("newBadge"));
		Driver.Click("nextRideButton");
		UnityPlayer.Run(1);
		// Opening ride 1 makes it the last opened ride.
		Driver.Click("rideButton");
		// Each reload lands on the next ride of this list and shows the badge, except TopSpin,
		// where the badge is hidden.
		foreach (string ride in new[] { "Machine", "OuterSpace", "Starship", "Tornado", "Triangle", "TopSpin" }) {
			Load("MainMenu");
			UnityPlayer.Run(2);
			Assert.Equal(System.Array.IndexOf(Scenes.Rides, ride), Menu().currentRide);
			Assert.Equal(ride == "TopSpin" ? Vector3.zero : Vector3.one, Scale("newBadge"));
		}
	}

	[Fact]
	public void UnpaidPurchaseFailsAndPaidOneUnlocksWithFireworksUntilRevoked() {
		StartGame();
		string sku = "com.syrolin.frs.rides.circus";
		// Jumps the menu straight to the circus ride by its product id.
		Menu().showRide(sku, true);
		UnityPlayer.Run(2);
		Driver.Click("buyButton");
		UnityPlayer.Run(2);
		// Without a store answer the purchase fails, and the first entry of the last alert says
		// so.
		Assert.Equal("Purchase failed", EtceteraAndroid.lastAlert[0]);
		Assert.Equal(Vector3.one, Scale("buyButton"));
		Assert.False(FRSShopBackend.Instance.isRideUnlocked(sku));

		// Test-only: the store answers paid.
		FieldInfo e = typeof(GoogleIABManager).GetField("purchaseSucceededEvent", BindingFlags.NonPublic | BindingFlags.Static);
		((System.Action<GooglePurchase>) e.GetValue(null))(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		UnityPlayer.Run(2.5f);
		Assert.True(FRSShopBackend.Instance.isRideUnlocked(sku));
		Assert.Equal("Thanks for your purchase!", EtceteraAndroid.lastAlert[0]);
		Assert.Equal(Vector3.one, Scale("rideButton"));
		// Five firework objects have been moved off the origin, which is how the celebration is
		// detected.
		Assert.Equal(5, System.Linq.Enumerable.Count(UnityPlayer.Objects, g => g.name.StartsWith("firework") && g.transform.position != Vector3.zero));

		AbstractShop shop = FRSShopBackend.Instance.GetComponent<AbstractShop>();
		// fireProductRevoked is non-public, so reflection calls it on the shop component to
		// withdraw the ride.
		typeof(AbstractShop).GetMethod("fireProductRevoked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(shop, new object[] { sku });
		UnityPlayer.Run(2);
		Assert.False(FRSShopBackend.Instance.isRideUnlocked(sku));
		Assert.Equal(Vector3.zero, Scale("rideButton"));
	}

	[Fact]
	public void CreditsWindowOpensAndClosesAndLinksOpenTheirPages() {
		StartGame();
		Assert.False(Driver.Find("CreditsWindow").transform.Find("windowObject").gameObject.activeSelf);
		Driver.Click("creditsButton");
		Assert.True(Driver.Find("windowObject").activeSelf);
		Driver.Click("symetroButton");
		Assert.Contains("facebook.com", UnityPlayer.LastOpenedUrl);
		Driver.Click("closeButton");
		Assert.False(Driver.Find("CreditsWindow").transform.Find("windowObject").gameObject.activeSelf);
		// Once the window is closed, its link button can no longer be pressed.
		Assert.Throws<System.ArgumentException>(() => Driver.Click("symetroButton"));
		Driver.Click("facebookButton");
		Assert.Contains("facebook.com", UnityPlayer.LastOpenedUrl);
		// The advertisement opens a store link with the market scheme.
		Driver.Click("FRS3Advertisement/button");
		Assert.StartsWith("market://", UnityPlayer.LastOpenedUrl);
	}
}
