/*
 * Two tests drive a level through the shared Game helpers (ToLevel, Click, Wait) and then check
 * the rocket: which planet it is parented to, its score, its height against top, and whether Tap
 * answers.
 */
using UnityEngine;
using Xunit;

// The rules the jobs rest on.
public class RuleTests : Game
{
	[Fact]
	public void A_point_comes_only_from_the_other_planet_than_last_time_the_first_from_Big1()
	{
		ToLevel();
		var rocket = Rocket;
		// Aiming the rocket at the second planet makes the first tap land it there.
		rocket.transform.rotation = Quaternion.LookRotation(Vector3.forward, rocket.SecondPlanet.transform.position);
		Click("Tap");
		Wait(2);
		Assert.Same(rocket.SecondPlanet.transform, rocket.transform.parent);
		// That first landing gives no point; the point only comes on returning to the first
		// planet.
		Assert.Equal(0, rocket.score);
		Click("Tap");
		Wait(4);
		Assert.Same(rocket.FirstPlanet.transform, rocket.transform.parent);
		Assert.Equal(1, rocket.score);
	}

	[Fact]
	public void Tap_is_off_while_riding_past_the_top_and_on_again_when_the_planet_turns_back()
	{
		ToLevel();
		var rocket = Rocket;
		Click("Tap");
		Wait(2);
		Wait(6.5f);
		Assert.True(rocket.transform.position.y > rocket.top);
		// Clicking Tap above top is expected to return this message instead of tapping.
		Assert.Equal("Tap is off now", Scenes.Click("Tap"));
		float y = rocket.FirstPlanet.transform.position.y;
		Wait(1.5f);
		// A lower planet y shows it turning back.
		Assert.True(rocket.FirstPlanet.transform.position.y < y);
		Assert.True(rocket.transform.position.y < rocket.top);
		Assert.True(rocket.TapButton.active);
	}
}
