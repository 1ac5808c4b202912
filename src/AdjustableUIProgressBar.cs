using UnityEngine;

/// <summary>
/// Shows a value as a progress bar in one of three ways, tried in this order: clipping a clipped
/// sprite, scaling a transform along x, or resizing a sliced sprite between its border-only width
/// and its full width. The value can be set directly or taken from a scrollbar, which Start
/// subscribes to and reads once.
/// </summary>
public class AdjustableUIProgressBar : MonoBehaviour {
	
	private Vector2 emptySlicedSpriteDimensions = Vector2.zero;
	private Vector2 fullSlicedSpriteDimensions = Vector2.zero;
	private Vector2 currentDimensions = Vector2.zero;
	
	public Transform scalableBar;
	
	public tk2dClippedSprite clippedSpriteBar;
	public tk2dSlicedSprite slicedSpriteBar;
	
	private float percent;
	
	public float minValue;
	
	public float maxValue = 1;
	
	public tk2dUIScrollbar scrollbarToTakeValueFrom;
	
	private bool isProgressComplete;
	
	void Start() {
		if (slicedSpriteBar != null) 	{
			tk2dSpriteDefinition currentDefinition = slicedSpriteBar.CurrentSprite;
			
			// Start must run before any Value is set on a sliced bar; until then, both widths are
			// zero and the bar collapses.
			Vector3 scaleFactor = currentDefinition.boundsData[1];
			
			fullSlicedSpriteDimensions = slicedSpriteBar.dimensions;
			// The empty width covers only the left and right borders, converted from texels to
			// sprite units by the definition's bounds scale and texel size, so an empty bar still
			// shows its end caps.
			emptySlicedSpriteDimensions.Set(
				(slicedSpriteBar.borderLeft + slicedSpriteBar.borderRight) * 
				scaleFactor.x / currentDefinition.texelSize.x, 
				fullSlicedSpriteDimensions.y);
			
		}
		
		if (scrollbarToTakeValueFrom != null) {
			scrollbarToTakeValueFrom.OnScroll += HandleScrollbarToTakeValueFromOnScroll;
			HandleScrollbarToTakeValueFromOnScroll (scrollbarToTakeValueFrom);
		}
	}

	void HandleScrollbarToTakeValueFromOnScroll (tk2dUIScrollbar obj) 
	{
		// Maps the scrollbar's 0 to 1 position onto minValue to maxValue; with 0 and 200, a
		// position of 0.3 gives 60.
		Value = minValue + obj.Value * (maxValue - minValue);
	}	
	
	public float Value {
		get {
			return percent;
		}
		set {
			
			// normalize to [0,1]
			percent = (Mathf.Clamp(value, minValue, maxValue) - minValue) 
					/ Mathf.Abs(maxValue - minValue);
			
			if (clippedSpriteBar != null)  {
				clippedSpriteBar.clipTopRight = new Vector2(Value, 1);
			} else if (scalableBar != null){
				scalableBar.localScale = new Vector3(Value, scalableBar.localScale.y, scalableBar.localScale.z);
			} else if (slicedSpriteBar != null) {
				// With an empty width of 20, a full width of 200 and a fraction of 0.5, the bar
				// becomes 110 wide.
				float x = Mathf.Lerp(
					emptySlicedSpriteDimensions.x, 	
					fullSlicedSpriteDimensions.x, 
					Value);
				
				currentDimensions.Set(
					x,
					fullSlicedSpriteDimensions.y);
				
				slicedSpriteBar.dimensions = currentDimensions;
			}
			
			// Tracks whether the fraction has reached exactly 1, and clears the flag once it drops
			// again.
			if (! isProgressComplete && Value == 1) {
				isProgressComplete = true;
			} else if (isProgressComplete && Value < 1) {
				isProgressComplete = false;
			}
			
		}
	}
}
