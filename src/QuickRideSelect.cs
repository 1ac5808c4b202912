/*
 * A pull-down strip of ride logos for jumping straight to a ride. Start hides it instantly,
 * subscribes to resolution changes, and builds one clickable logo per entry in the overview
 * controller's rideInfos inside a scroll area. Clicking a logo hides the strip and asks the
 * controller to show that ride, moving right when the chosen index is above the current one. The
 * current ride's logo is tinted white and the others black. show and hide tween objectToMove
 * between local y 0 and 115, and showButton is visible only while the strip is hidden.
 */
using UnityEngine;

public class QuickRideSelect : MonoBehaviour {

	public RideOverViewController rideOverviewController;
	public tk2dUIScrollableArea scrollArea;
	public Transform objectToMove;
	public tk2dUIItem showButton;

	private tk2dSprite[] logoSprites;
	private float[] scrollPositions;

	// Use this for initialization
	void Start () {

		hide(true);
		ScreenManager.instance.ResolutionChanged+=HandleResolutionChanged;
		createRideLogos();

		// register events
		showButton.OnClick+=show;
	}

	void HandleResolutionChanged (Resolution obj)
	{
		setScrollAreaVisibleLength();
	}

	void OnDestroy(){
		ScreenManager manager=ScreenManager.instance;
		if(manager!=null) manager.ResolutionChanged-=HandleResolutionChanged;
	}

	void setScrollAreaVisibleLength(){
		// The measured content length is padded by 2 percent.
		scrollArea.ContentLength=scrollArea.MeasureContentLength()*1.02f;
		Debug.Log(Screen.width+" "+Screen.height);
		// Portrait orientations get a visible length of 320 and landscape gets 480.
		if(ScreenManager.instance.currentScreenOrientation==ScreenOrientation.Portrait ||
		   ScreenManager.instance.currentScreenOrientation==ScreenOrientation.PortraitUpsideDown){
			scrollArea.VisibleAreaLength=320;
		}
		else {
			scrollArea.VisibleAreaLength=480;
		}
	}

	void createRideLogos(){
		// Logos are laid out left to right from x 10, each followed by a 20-unit gap. For example,
		// a sprite 400 wide at scale 0.225 is 90 units wide, so the next logo starts at 10 + 90 +
		// 20 = 120.
		float currentX=10;
		float scale=scrollArea.contentContainer.transform.lossyScale.x;
		logoSprites=new tk2dSprite[rideOverviewController.rideInfos.Count];
		scrollPositions=new float[rideOverviewController.rideInfos.Count];
		int index=0;
		foreach(RideInfo info in rideOverviewController.rideInfos){
			GameObject logo=Instantiate(info.logo.gameObject) as GameObject;
			// The sku is stored as the object name because adjustColorsOfLogos reads it back to
			// find the ride index.
			logo.name=info.sku;
			logo.SetActive(true);
			tk2dSprite logoSprite=logoSprites[index]=logo.GetComponent<tk2dSprite>();

			BoxCollider collider=logo.AddComponent<BoxCollider>();
			tk2dUIItem item=logo.AddComponent<tk2dUIItem>();
			item.InternalSetIsChildOfAnotherUIItem(true);
			item.UpdateParent();
			// Copied per iteration so each click delegate keeps its own sku.
			string sku=info.sku;
			item.OnClick+=delegate {
				rideSelected(sku);
			};

			logo.transform.parent=scrollArea.contentContainer.transform;
			logo.transform.localScale=Vector3.one*0.225f;
			// Each logo is raised by half its scaled height.
			logo.transform.localPosition=new Vector3(currentX,logoSprite.GetBounds().size.y*logo.transform.localScale.y/2);
			currentX+=logoSprite.GetBounds().size.x*logo.transform.localScale.x+20;

			index++;
		}
		for(int i=0;i<index-1;i++){
			scrollPositions[i]=i/index;
		}
		setScrollAreaVisibleLength();
		adjustColorsOfLogos();
	}

	void adjustColorsOfLogos(){
		foreach(tk2dSprite t in logoSprites){
			t.color=Color.black;
			string sku=t.gameObject.name;
			int rideIndex=rideOverviewController.rideIndex(sku);
			int currentRide=rideOverviewController.currentRide;
			if(currentRide==rideIndex){
				t.color=Color.white;
			}
		}
	}

	void rideSelected(string sku){
		hide(false);
		bool right=(rideOverviewController.rideIndex(sku)>rideOverviewController.currentRide);
		rideOverviewController.showRide(sku,right,true);
		adjustColorsOfLogos();
	}

	public void show(){
		// Scrolls in proportion to the current ride; for example, ride 2 of 8 gives 0.25.
		scrollArea.SetScrollPercentWithoutEvent((float)rideOverviewController.currentRide/(float)rideOverviewController.rideInfos.Count);
		adjustColorsOfLogos();
		showButton.gameObject.SetActive(false);
		
		Transform t=objectToMove.transform;
		Go.to(t,0.5f,new GoTweenConfig().localPosition(new Vector3(t.transform.localPosition.x,0)).setEaseType(GoEaseType.ElasticInOut));
	}

	public void hide(bool instant=false){
		Transform t=objectToMove.transform;
		Vector3 v=new Vector3(t.transform.localPosition.x,115);
		if(instant){
			t.transform.localPosition=v;
			showButton.gameObject.SetActive(true);
		}
		else {
			// showButton reappears only after the slide-up tween completes.
			Go.to(t,0.5f,new GoTweenConfig().localPosition(new Vector3(t.transform.localPosition.x,115)).setEaseType(GoEaseType.ElasticInOut).onComplete(delegate(AbstractGoTween obj) {
				showButton.gameObject.SetActive(true);
			}));
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Screen.height minus the mouse y is the distance from the top in pixels. A release
		// further down than 100 times this object's vertical world scale counts as outside the
		// strip and hides it, even if the strip is already hidden.
		if(Input.GetMouseButtonUp(0)){
			// relative to screen coordinates
			if(Screen.height-Input.mousePosition.y>transform.lossyScale.y*100){
				hide();
			}
		}	
	}
}
