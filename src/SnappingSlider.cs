/*
 * Wraps a scrollbar so that its value is committed on thumb release, or on every scroll when
 * continuousUpdate is set. Each commit raises OnValueChanged. On release the thumb is tweened back
 * to the scrollbar's position and the bar is hidden again. The bar is visible only while the thumb
 * is held.
 */
using System;
using UnityEngine;

public class SnappingSlider : MonoBehaviour 
{	
	public tk2dUIScrollbar scrollBar;
	public bool continuousUpdate;
	public float initialValue;

	/// <summary>
	/// Starts with an empty handler, so it can be raised without a null check.
	/// </summary>
	public event Action<SnappingSlider> OnValueChanged = delegate{};

	bool _isIdle;
	bool IsIdle {
		get { return _isIdle;}
		set {
			if(_isIdle != value){
				// Passes the value held before the change. Start hides the bar, thumb down shows
				// it and release hides it.
				setVisibilityOfSlider(_isIdle);
				_isIdle = value;
			}
		}
	}

	float _value;
	public float Value {
		get { return _value; }
		set { 
			_value = value;
			// Raised on every assignment, even when the value is unchanged.
			OnValueChanged(this);
		}
	}

	Transform thumBtnTransform;
	Transform sliderTransform;
	
	void Start ()
	{
		IsIdle = true;
		// Assigned to the field, so no event fires at startup.
		_value = initialValue;
		lastSlidingValue = initialValue;
		setComponentReferences();
		registerEvents();
	}

	void setComponentReferences(){
		sliderTransform = scrollBar.transform;
		thumBtnTransform = scrollBar.thumbBtn.transform;
	}

	void registerEvents(){
		scrollBar.thumbBtn.OnRelease += thumbBtnRelease;
		scrollBar.thumbBtn.OnDown += thumBtnDown;
		scrollBar.OnScroll += HandleScrollBarOnScroll;
	}

	void HandleScrollBarOnScroll (tk2dUIScrollbar obj)
	{
		lastSlidingValue = obj.Value;
		if(this.continuousUpdate){
			Value = lastSlidingValue;
		}
	}

	/// <summary>
	/// Latest scrollbar position, kept between scrolling and release so that it can be committed
	/// then.
	/// </summary>
	float lastSlidingValue;
	public void thumbBtnRelease(){
		Vector3 newPosition = thumBtnTransform.position;
		newPosition.x = sliderTransform.position.x;
		newPosition.y = sliderTransform.position.y;
		Go.to(thumBtnTransform, 0.1f, new GoTweenConfig().position(
			      newPosition, false).setEaseType(GoEaseType.ExpoOut));
		IsIdle = true;

		Value = lastSlidingValue;
	}

	public void thumBtnDown(){
		IsIdle = false;
	}

	/// <summary>
	/// Updates the value without raising OnValueChanged, as FRSGUIHelper.overtakeSliderValue does
	/// for linked sliders.
	/// </summary>
	public void setValueWithOutEvent(float val){
		_value = val;
	}

	void setVisibilityOfSlider(bool visible){
		scrollBar.barUIItem.gameObject.SetActive(visible);
	}
}
