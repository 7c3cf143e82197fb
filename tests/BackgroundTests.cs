// The background of each stage.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class BackgroundTests : Game
{
	static T[] All<T>() where T : Object { return (T[])Object.FindObjectsOfType(typeof(T)); }
	static void Stage(int i) { _Data._Instance._SetSkinIndex_Stage(i); Player.Wait(0.05f); }

	[Fact]
	public void EachStageAnimatesItsObjects_AndChangingStageClearsTheLastOnes()
	{
		for (int i = 1; i < 5; i++) PlayerPrefs.SetString("HaveSkin_Stage" + i, "HaveSkin_Stage" + i);
		Launch();
		Home();
		Random.InitState(1);

		// 0: the boat goes to point 1 (turned round) and back to point 0 (facing ahead).
		Transform boat = Find("Prefab_0_Dock(Clone)").transform;
		float x = boat.position.x;
		Assert.Equal(180f, boat.eulerAngles.y, 1);
		Player.Wait(6);
		Assert.Equal(0f, boat.eulerAngles.y, 1);
		Assert.InRange(boat.position.x, x, 3.5f);

		// 1: each fish shows its pictures one at a time, in turn.
		Stage(1);
		Assert.Null(Find("Prefab_0_Dock(Clone)"));
		var shown = new List<string>();
		for (int f = 0; f < 280; f++)
		{
			Player.Wait(1 / 60f);
			Transform fish = Find("Prefab_1_Fish_0(Clone)").transform;
			var on = Enumerable.Range(0, 4).Where(c => fish.GetChild(c).gameObject.activeSelf).Select(c => fish.GetChild(c).name).ToList();
			Assert.True(on.Count <= 1);
			if (on.Count == 1 && (shown.Count == 0 || shown[shown.Count - 1] != on[0])) shown.Add(on[0]);
		}
		Assert.Equal(new[] { "Fish_0", "Fish_1", "Fish_2", "Fish_3" }, shown);

		// 2: a flock of five birds flies by every 4 s.
		Stage(2);
		Assert.Empty(All<_Main_bgObj_1_Fish>());
		Player.Wait(4);
		_Main_bgObj_0_Bird[] birds = All<_Main_bgObj_0_Bird>();
		Assert.Equal(5, birds.Length);
		float bx = birds[0].transform.position.x;
		Player.Wait(1);
		Assert.True(birds[0].transform.position.x < bx - 5);

		// 3: the penguin slides to the diving point, rocks, dives; the water shows while it crosses.
		Stage(3);
		Assert.Empty(All<_Main_bgObj_0_Bird>());
		Assert.NotNull(Find("Hierarchy_Penguin_Mask"));
		Transform penguin = Find("Prefab_3_Penguin(Clone)").transform;
		float up = 0, down = 0, lowest = 0, water = 0;
		for (int f = 0; f < 400; f++)
		{
			Player.Wait(1 / 60f);
			float z = penguin.eulerAngles.z, a = z > 180 ? z - 360 : z;
			if (penguin.position == new Vector3(1.5f, -4f, 0)) { up = Mathf.Max(up, a); down = Mathf.Min(down, a); }
			lowest = Mathf.Min(lowest, penguin.position.y);
			if (Find("Hierarchy_Penguin_Water") != null) water++;
		}
		Assert.Equal(45f, up, 1);
		Assert.Equal(-15f, down, 1);
		Assert.Equal(-7f, lowest, 1);
		Assert.InRange(water, 1, 30);

		// 4: the lights blink at spots near their points.
		Stage(4);
		Assert.Null(Find("Prefab_3_Penguin(Clone)"));
		Assert.Null(Find("Hierarchy_Penguin_Mask"));
		_Main_bgObj_4_Light[] lights = All<_Main_bgObj_4_Light>();
		Assert.Equal(4, lights.Length);
		float biggest = 0;
		for (int f = 0; f < 120; f++) { Player.Wait(1 / 60f); biggest = Mathf.Max(biggest, lights[0].transform.localScale.x); }
		Assert.Equal(1f, biggest, 1);
		Assert.InRange(lights[0].transform.localPosition.magnitude, 0.01f, 1f);
		Stage(0);
		Assert.Empty(All<_Main_bgObj_4_Light>());
		Assert.NotNull(Find("Prefab_0_Dock(Clone)"));
	}
}
