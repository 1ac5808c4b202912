/*
 * The scenes the game loads by name, each built as its scene file would hold it: the expansion
 * check first, then InitialLoading, MainMenu and one scene per ride (the *Scene classes).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	public const string First = "ExpansionCheck";

	// Ride scene names in the menu's order; the store's skus in FRSShopBackend end in these names.
	public static readonly string[] Rides = { "MerryGoRound", "TopSpin", "PirateBoat", "Riesenrad", "Booster",
			"Freestyle", "Centrifuge", "Circus", "Disco", "Helix", "HullyGully", "Machine", "MythicalBird",
			"OuterSpace", "Springer", "Starship", "TScan", "Techno", "TheClock", "Tornado", "Triangle", "Vortex" };

	public static void Start() {
		Register();
		UnityPlayer.LoadLevel(First);
	}

	public static void Register() {
		UnityPlayer.RegisterScene(First, ExpansionCheck);
		UnityPlayer.RegisterScene("InitialLoading", InitialLoading);
		UnityPlayer.RegisterScene("MainMenu", MainMenu);
		foreach (Type t in typeof(Scenes).Assembly.GetTypes().Where(t => t.Name.EndsWith("Scene") && t != typeof(Scenes))) {
			MethodInfo build = t.GetMethod("Build", BindingFlags.Public | BindingFlags.Static);
			if (build != null) {
				Action builder = (Action) Delegate.CreateDelegate(typeof(Action), build);
				UnityPlayer.RegisterScene(t.Name.Substring(0, t.Name.Length - "Scene".Length), () => {
					builder();
					// Each snapping slider's scrollbar stands at the slider's initial value.
					foreach (SnappingSlider slider in UnityEngine.Object.FindObjectsOfType(typeof(SnappingSlider))) {
						slider.scrollBar.Value = slider.initialValue;
					}
				});
			}
		}
	}

	static void ExpansionCheck() {
		SceneKit.Obj("status").AddComponent<tk2dTextMesh>().gameObject.AddComponent<GPlayExpansionDownloader>();
	}

	static void InitialLoading() {
		SceneKit.Add<LoadLevelAfterSeconds>("LoadLevelAfterSeconds");
		SceneKit.Add<PushService>("PushService");
		AskForReview review = SceneKit.Add<AskForReview>("AskForReview");
		review.AppName = "app_name";
		review.AppNameFallback = "Funfair Ride Simulator";
	}

	static void MainMenu() {
		// The ride models are seen through an orthographic camera above the menu's bottom bar.
		Camera modelCam = SceneKit.Add<Camera>("modelCamera");
		modelCam.gameObject.AddComponent<Camera3DScaling>();
		CameraViewport view = modelCam.gameObject.AddComponent<CameraViewport>();
		view.viewPortY = 0.25f;
		view.viewPortH = 0.75f;
		RideOverViewController menu = SceneKit.Fill(SceneKit.Add<RideOverViewController>("RideOverViewController"));
		// The price shows on the buy button, and hides with it.
		menu.buyPrice.transform.parent = menu.buyButton.transform;
		menu.rideInfos = new List<RideInfo>();
		string[] skus = typeof(FRSShopBackend).GetFields(BindingFlags.NonPublic | BindingFlags.Static)
				.Where(f => f.IsLiteral).Select(f => (string) f.GetRawConstantValue()).ToArray();
		Transform models = SceneKit.Obj("models").transform;
		Dictionary<string, Transform> byName = new Dictionary<string, Transform>();
		foreach (string ride in Rides) {
			RideInfo info = SceneKit.Add<RideInfo>(ride, models);
			info.name = ride;
			info.sceneName = ride;
			info.sku = skus.FirstOrDefault(s => s.EndsWith("." + ride.ToLowerInvariant()));
			info.isFree = info.sku == null;
			if (info.isFree) {
				info.sku = ride.ToLowerInvariant();
			}
			// The newest rides, the last skus the store lists (named without ".rides."), were added later.
			info.markableAsNew = !info.isFree && !info.sku.Contains(".rides.");
			if (info.markableAsNew) {
				info.yearAndMonthAdded = 201406;
			}
			info.logo = SceneKit.Add<tk2dSprite>(ride + "Logo", menu.transform);
			info.logo.gameObject.AddComponent<MeshRenderer>();
			info.model = SceneKit.Obj("model", info.transform).transform;
			menu.rideInfos.Add(info);
			byName[ride] = info.model;
		}

		// The ride models move in the menu as their demos drive them.
		MerryMenuDemo merry = byName["MerryGoRound"].gameObject.AddComponent<MerryMenuDemo>();
		merry.motor = SceneKit.Motor<ParkableMotorController>("dreher", byName["MerryGoRound"], Vector3.up);
		SpringerMenuDemo springer = byName["Springer"].gameObject.AddComponent<SpringerMenuDemo>();
		springer.motor = SceneKit.Motor<ParkableMotorController>("dreher", byName["Springer"], Vector3.up);
		springer.hub = SceneKit.Add<AdjustableHubController>("hub", byName["Springer"]);
		SceneKit.Sound(springer.hub.gameObject);
		springer.hub.rotationUp = 30;
		VerticalGondelShot shot = SceneKit.Add<VerticalGondelShot>("gondel", byName["OuterSpace"]);
		SceneKit.Sound(shot.gameObject);
		shot.target = shot.transform;
		shot.maxHeight = 10;
		shot.maxSpeed = 5;
		shot.speedValue = 1;
		byName["OuterSpace"].gameObject.AddComponent<OuterSpaceRideDemo>().vgs = shot;
		byName["TopSpin"].gameObject.AddComponent<RotateRideABit>();
		byName["PirateBoat"].gameObject.AddComponent<SlideRideUpAndDown>();

		QuickRideSelect quick = SceneKit.Fill(SceneKit.Add<QuickRideSelect>("QuickRideSelect"));
		quick.rideOverviewController = menu;
		quick.scrollArea.scrollAxes = tk2dUIScrollbar.Axes.XAxis;
		// The credits window holds its close button and link.
		CreditsWindow credits = SceneKit.Fill(SceneKit.Add<CreditsWindow>("CreditsWindow"));
		credits.closeButton.transform.parent = credits.windowObject.transform;
		credits.symetroButton.transform.parent = credits.windowObject.transform;
		SceneKit.Fill(SceneKit.Add<FRS3Advertisement>("FRS3Advertisement"));
		SceneKit.Add<ShowFireworkOnBuy>("ShowFireworkOnBuy").fireWorkPrefab = SceneKit.Obj("firework").transform;

		// Glowing sprites behind the menu, and the loading text in the device's language.
		for (int i = 0; i < 3; i++) {
			SceneKit.Add<tk2dSprite>("lightEffect" + i, menu.transform).gameObject.AddComponent<LightEffect>().offset = i;
		}
		tk2dLocalizedTextMesh loading = menu.loadingText.gameObject.AddComponent<tk2dLocalizedTextMesh>();
		loading.localizationKey = "loading";
		loading.defaultString = "Loading...";
	}
}
