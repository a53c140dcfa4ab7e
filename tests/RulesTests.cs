using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests {
	static void RegisterClips(Type kind) {
		foreach (object t in Enum.GetValues(kind))
			Host.RegisterAsset("Audio/" + t, new AudioClip { name = t.ToString() });
	}

	[Fact]
	public void MusicOffStopsAndHoldsTheMusicAndOnAgainPlaysTheLastAsked() {
		GameStart.Run();
		RegisterClips(typeof(MusicType));
		AudioManager am = AudioManager.Instance;
		AudioSource music = Home.Music();
		am.PlayMusic(MusicType.bgmusic1home1);
		Assert.True(music.isPlaying);
		// Turning music off stops playback. A track asked for while off does not start, but it is
		// the one played when music comes back on.
		am.MusicStatus = false;
		Assert.False(music.isPlaying);
		am.PlayMusic(MusicType.bgmusic3victory);
		Assert.False(music.isPlaying);
		am.MusicStatus = true;
		Assert.True(music.isPlaying);
		Assert.Equal("bgmusic3victory", music.clip.name);
		// After StopMusic there is nothing to resume, so switching off and on again stays silent.
		am.StopMusic();
		am.MusicStatus = false;
		am.MusicStatus = true;
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void ARandomToneStaysInItsRunAndSoundOffPlaysNone() {
		GameStart.Run();
		RegisterClips(typeof(ToneType));
		// The first non-looping source carries the tones.
		AudioSource tones = AudioManager.Instance.GetComponentsInChildren<AudioSource>().First(s => !s.loop);
		var picked = new HashSet<string>();
		// 200 draws from a run of 4 starting at bottleshot1 must hit exactly
		// bottleshot1..bottleshot4 and nothing outside them.
		for (int i = 0; i < 200; i++) {
			AudioManager.Instance.PlayRandomTone(ToneType.bottleshot1, 4);
			picked.Add(tones.oneShotClip.name);
		}
		Assert.Equal(new[] { "bottleshot1", "bottleshot2", "bottleshot3", "bottleshot4" }, picked.OrderBy(n => n).ToArray());
		// The clip is cleared so a stale one can't pass the check: with sound off, neither call
		// plays anything.
		tones.oneShotClip = null;
		AudioManager.Instance.SoundStatus = false;
		AudioManager.Instance.PlayTone(ToneType.ButtonClick);
		AudioManager.Instance.PlayRandomTone(ToneType.bottleshot1, 4);
		Assert.Null(tones.oneShotClip);
	}

	[Fact]
	public void EveryTextIdTheCodeAsksForHasItsOwnText() {
		var ids = new List<int> { 1, 5, 36, 51, 52, 53, 73, 82, 98, 118, 119, 120, 153 };
		// Range(22, 28) adds 22..49, Range(85, 5) adds 85..89 and Range(122, 6) adds 122..127; the
		// fight tips' text ids are checked as well.
		ids.AddRange(Enumerable.Range(22, 28));
		ids.AddRange(Enumerable.Range(85, 5));
		ids.AddRange(Enumerable.Range(122, 6));
		GameData gd = (GameData)Resources.Load("Data/GameData");
		foreach (string id in ids.Select(i => i + "").Concat(gd.fightTipsArray.Select(t => t.textTips)))
			Assert.False(string.IsNullOrEmpty(LTLocalization.GetText(id)), id);
		Assert.NotEqual(LTLocalization.GetText("119"), LTLocalization.GetText("120"));
	}

	[Fact]
	public void PlayerPrefsXKeepsAVector3AndAStringArrayAndReadsZeroWhenTheKeyIsMissingOrShort() {
		GameStart.Run();
		Vector3 v = new Vector3(1, 0.92156863f, -0.015686275f);
		Assert.True(PlayerPrefsX.SetVector3("v", v));
		Vector3 back = PlayerPrefsX.GetVector3("v");
		Assert.True(Mathf.Abs(back.x - v.x) + Mathf.Abs(back.y - v.y) + Mathf.Abs(back.z - v.z) < 1e-6f);
		Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("missing"));
		// Two floats are too few for a Vector3, so the key reads as zero, just like a missing one.
		PlayerPrefsX.SetFloatArray("short", 1f, 2f);
		Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("short"));
		Assert.True(PlayerPrefsX.SetStringArray("names", "Dan", "Nina"));
		Assert.Equal(new[] { "Dan", "Nina" }, PlayerPrefsX.GetStringArray("names"));
	}

	[Fact]
	public void GetFormatTimePadsEachFieldToTwoDigitsAndLetsHoursGrowPastADay() {
		Assert.Equal("00:00:00", Utility.GetFormatTime(0));
		Assert.Equal("01:01:01", Utility.GetFormatTime(3661));
		Assert.Equal("10:20:30", Utility.GetFormatTime(37230));
		// 90059 s = 25 h 0 min 59 s, so hours go past 24 instead of wrapping.
		Assert.Equal("25:00:59", Utility.GetFormatTime(90059));
	}

	[Fact]
	public void ShuffleListKeepsTheItemsAndReachesEveryOrder() {
		var empty = new List<int>();
		Utility.ShuffleList(empty);
		Assert.Empty(empty);
		var seen = new HashSet<string>();
		// Each of 300 shuffles of three items must keep the items, and together they must reach
		// all 3! = 6 orders.
		for (int i = 0; i < 300; i++) {
			var list = new List<int> { 1, 2, 3 };
			Utility.ShuffleList(list);
			Assert.Equal(new[] { 1, 2, 3 }, list.OrderBy(x => x).ToArray());
			seen.Add(string.Join(",", list));
		}
		Assert.Equal(6, seen.Count);
	}
}
