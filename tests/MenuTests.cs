/*
 * Exercises the main menu scene that the Play base loads. It covers the entry animations, the
 * options, store, tutorial and credits panels, quitting with Escape, and the volume sliders whose
 * saved values carry into a run. Timings are checked on both sides of each transition, with one
 * wait just before it and one just after.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MenuOpensOptionsAndPlayLoadsGamePlay()
	{
		Animator play = Get<Animator>("PlayButton");
		// The entry flags are set on the first frames; "Normal" switches somewhere between 1.92 s
		// and 2.12 s.
		Wait(0.02f);
		Assert.True(play.GetBool("playentry") && Get<Animator>("FacebookButton").GetBool("facebookentry"));
		Wait(1.9f);
		Assert.False(play.GetBool("Normal"));
		Wait(0.2f);
		Assert.True(play.GetBool("Normal"));

		Click("MenuManager", "WhenClickedOptions");
		Wait(0.1f);
		// Opening options once sets the saved counter to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("optionscounter"));
		Assert.True(Get<Animator>("OptionsPanel").GetBool("windowentry"));
		Click("BackButton", "WhenClicked");
		Assert.True(Get<Animator>("OptionsPanel").GetBool("windowinverse"));
		// The panel stays until its exit animation ends, between 1.5 s and 1.7 s after Back.
		Wait(1.4f);
		Assert.True(Shown("OptionsPanel"));
		Wait(0.2f);
		Assert.False(Shown("OptionsPanel"));

		Animator plug = Get<Animator>("PlugPlay");
		Click("MenuManager", "WhenClickedPlay");
		Assert.True(plug.GetBool("trigger") && play.GetBool("GoTrigger"));
		// The gameplay scene, level 1, loads between 0.4 s and 0.6 s after Play.
		Wait(0.4f);
		Assert.False(Shown("DummyPlug"));
		Assert.Equal(0, Application.loadedLevel);
		Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("Hero"));
	}

	[Fact]
	public void StoreShowsSavedCountsAndPanelsCloseAfterTheirAnimations()
	{
		PlayerPrefs.SetInt("Atoms", 1200);
		PlayerPrefs.SetInt("BatteriesLeft", 3);
		// Reloads the menu so that the prefs set after the constructor's load are in place when it
		// starts.
		Application.LoadLevel(0);
		Wait(0.1f);
		Click("MenuManager", "Store");
		Wait(0.1f);
		Assert.True(Get<Animator>("StoreScreen").GetBool("storeentry"));
		Assert.Equal("1200", Text("AtomsLeft"));
		Assert.Equal("3", Text("BatteriesLeft"));
		// Magnets have no saved value here, so the default of 5 is shown.
		Assert.Equal("5", Text("MagnetsLeft"));
		Click("MenuManager", "StoreBack");
		Wait(0.4f);
		Assert.True(Shown("StoreScreen"));
		Wait(0.2f);
		Assert.False(Shown("StoreScreen"));

		Click("MenuManager", "TutorialAnimEntry");
		Assert.True(Get<Animator>("TutorialPanel").GetBool("TutorialEntry"));
		Click("MenuManager", "TutorialAnimExit");
		Wait(0.9f);
		Assert.True(Shown("TutorialPanel"));
		Wait(0.2f);
		Assert.False(Shown("TutorialPanel"));

		Click("MenuManager", "WhenClickedCredits");
		Assert.True(Shown("CreditsPanel"));
	}

	[Fact]
	public void EscapeQuitsAfterOneSecondAndSavesPrefs()
	{
		// Quitting waits about one second: it has not happened by 0.9 s and has happened by 1.1 s.
		Host.Press(KeyCode.Escape);
		Wait(0.9f);
		Assert.False(Host.HasQuit);
		Wait(0.2f);
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void SlidersSaveVolumesAndTheGamePlayAppliesThem()
	{
		AudioSource music = Get<AudioSource>("MenuMusic");
		Assert.Equal(1f, music.volume);
		Click("MenuManager", "WhenClickedOptions");
		Wait(0.1f);
		SpriteRenderer icon = Get<SpriteRenderer>("MusicIcon");
		// A volume of 0 turns that slider's icon red; a non-zero volume leaves it white.
		Get<Slider>("MusicSlider").value = 0;
		Get<Slider>("SoundSlider").value = 0.25f;
		Wait(0.1f);
		Assert.Equal(0f, PlayerPrefs.GetFloat("musicvolume"));
		Assert.Equal(0f, music.volume);
		Assert.Equal(Color.red, icon.color);
		Assert.Equal(Color.white, Get<SpriteRenderer>("SoundIcon").color);
		Assert.Equal(0.25f, Get<AudioSource>("ClickSound").volume);
		Get<Slider>("MusicSlider").value = 0.5f;
		Get<Slider>("SoundSlider").value = 0;
		Wait(0.1f);
		Assert.Equal(0.5f, music.volume);
		Assert.Equal(Color.white, icon.color);
		Assert.Equal(Color.red, Get<SpriteRenderer>("SoundIcon").color);

		Click("BackButton", "WhenClicked");
		// Gives the options panel enough time to close before it is reopened.
		Wait(2);
		Click("MenuManager", "WhenClickedOptions");
		Assert.Equal(0.5f, Get<Slider>("MusicSlider").value);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicvolume"));

		// The run reads the saved volumes: music at 0.5, and sound at 0 from the last slider
		// change.
		StartRun();
		Assert.Equal(0.5f, Get<AudioSource>("GameMusic").volume);
		Assert.Equal(0f, Get<AudioSource>("ShootSound").volume);
	}
}
