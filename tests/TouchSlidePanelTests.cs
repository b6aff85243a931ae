/*
 * Tests the slide panel behind the options' control choice: keys, the wheel, swipes, clicks and
 * direct calls each move the active item, which stays within the three items, Wheel being item 2
 * and Buttons item 1.
 */
using System;
using UnityEngine;
using Xunit;

// The touch slide panel as a control, through the options' control choice panel.
public class TouchSlidePanelTests : MenuTest
{
	private const string Panel = "touchSlide-Controls";

	private TouchSlidePanel Slide
	{
		get { return Control(Panel).GetComponent<TouchSlidePanel>(); }
	}

	[Fact]
	public void TheActiveItemIsLaidOutAtTheCentre()
	{
		Start();
		Run("key " + Panel + " End");

		dfControl wheel = Control(Panel + "/Wheel");
		Assert.Equal(2, Slide.activeItem);
		// The active item sits within half a unit of the panel's centre and takes the 200 by 200
		// size.
		Assert.True(Math.Abs(wheel.transform.position.x - Control(Panel).transform.position.x) < 0.5f);
		Assert.Equal(new Vector2(200, 200), wheel.Size);
	}

	[Fact]
	public void ASwipeStepsOneItemOrSelectsTheItemNearestTheCentre()
	{
		Start();
		Run("swipe " + Panel + " -100");
		Assert.Equal(1, Slide.activeItem);
		Run("swipe " + Panel + " 100");
		Assert.Equal(0, Slide.activeItem);
		// A long swipe selects the item nearest the centre, here the last one, and a further swipe
		// stays clamped there.
		Run("swipe " + Panel + " -400");
		Assert.Equal(2, Slide.activeItem);
		Run("swipe " + Panel + " -100");
		Assert.Equal(2, Slide.activeItem);
	}

	[Fact]
	public void KeysWheelAndSetSelectedItemMoveTheSelectionWithinTheItems()
	{
		Start();
		Run("key " + Panel + " RightArrow");
		Assert.Equal(1, Slide.activeItem);
		Run("wheel " + Panel + " 1");
		Assert.Equal(0, Slide.activeItem);
		Run("key " + Panel + " LeftArrow");
		Assert.Equal(0, Slide.activeItem);
		Slide.SetSelectedItem(7);
		// Index 7 is past the end, so after Game.Run(1) the active item ends clamped at 2.
		Game.Run(1);
		Assert.Equal(2, Slide.activeItem);
		Run("key " + Panel + " Home");
		Assert.Equal(0, Slide.activeItem);
	}

	[Fact]
	public void AClickSelectsTheItemAndChangesItsBackground()
	{
		Start();
		Run("click " + Panel + "/Buttons");

		Assert.Equal(1, Slide.activeItem);
		Assert.Equal("slot-selected", ((dfPanel)Control(Panel + "/Buttons")).BackgroundSprite);
		Assert.Equal("slot", ((dfPanel)Control(Panel + "/Tilt")).BackgroundSprite);
	}
}
