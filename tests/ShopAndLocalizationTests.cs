// The device-language texts and the store's answers as the menu gets them (unpaid billing).
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShopAndLocalizationTests : System.IDisposable
{
	/// <summary>
	/// Saves the real resources path once, because each constructor points it into a temporary
	/// directory and Dispose restores it.
	/// </summary>
	static readonly string resources = UnityPlayer.ResourcesPath;
	readonly string dir = Path.Combine(Path.GetTempPath(), "frs-shop-" + Path.GetRandomFileName());

	/// <summary>
	/// Unlike SceneTest, this sets up a fresh engine without registering scenes. It writes a German
	/// table where Localization looks for it.
	/// </summary>
	public ShopAndLocalizationTests()
	{
		UnityPlayer.DataPath = dir;
		UnityPlayer.Reset();
		UnityPlayer.ResourcesPath = Path.Combine(dir, "Resources");
		Directory.CreateDirectory(Path.Combine(UnityPlayer.ResourcesPath, "Localization"));
		// The table holds a "#" line and key=value pairs. "reason = Grund" is expected to come
		// back as "Grund", with the spaces around "=" dropped.
		File.WriteAllText(Path.Combine(UnityPlayer.ResourcesPath, "Localization", "German.txt"), "# menu\nclose=Schließen\nreason = Grund\n");
	}

	public void Dispose()
	{
		UnityPlayer.ResourcesPath = resources;
		// The store's product list is static, so it is emptied to keep the SKUs from reaching
		// later tests.
		SYMETRO.WP8Store.Store.ProductIds = new string[0];
	}

	[Fact]
	public void TextsComeFromTheDeviceLanguageTable()
	{
		UnityPlayer.Language = SystemLanguage.German;
		Assert.Equal("Schließen", Localization.Instance.getString("close", "Close"));
		Assert.Equal("Grund", Localization.Instance.s("reason", "Reason"));
		// A key missing from the table gives the fallback text.
		Assert.Equal("Purchase failed", Localization.Instance.s("purchasefailed", "Purchase failed"));
	}

	[Fact]
	public void MissingLanguageTableGivesTheFallback()
	{
		UnityPlayer.Language = SystemLanguage.French;
		// No French.txt is written, so every key falls back.
		Assert.Equal("Close", Localization.Instance.getString("close", "Close"));
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.WP8Player)]
	public void StoreListsTheRideSkusAndNothingIsBought(RuntimePlatform platform)
	{
		// Reads the backend's private rideSkus field by reflection, so the store stub offers
		// exactly the SKUs the backend asks for.
		string[] skus = (string[])typeof(FRSShopBackend).GetField("rideSkus", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		UnityPlayer.Platform = platform;
		SYMETRO.WP8Store.Store.ProductIds = skus;
		Product[] ready = null;
		FRSShopBackend shop = FRSShopBackend.Instance;
		// The handler is attached before stepping, so the ready event raised in those frames is
		// caught.
		shop.shopReady += p => ready = p;
		UnityPlayer.Step(3);
		Assert.True(shop.isShopAlreadyReady());
		Assert.Equal(skus, ready.Select(p => p.ProductIdentifier));
		Assert.All(ready, p => Assert.False(string.IsNullOrEmpty(p.Price)));

		// Cleared first so that the next check sees only the alert from this purchase. The check
		// reads EtceteraAndroid even on WP8Player.
		EtceteraAndroid.lastAlert = null;
		shop.buyRide(skus[0]);
		UnityPlayer.Step(3);
		Assert.Equal("Purchase failed", EtceteraAndroid.lastAlert[0]);
		Assert.All(skus, s => Assert.False(shop.isRideUnlocked(s)));
	}
}
