/*
 * Swaps the scene's baked lightmaps between a day set and a night set. Awake sorts four texture
 * arrays by name and pairs the near and far textures at each index into LightmapData. It also
 * stores one instance for the static methods to use. SetToDay and SetToNight then install a set,
 * toggle the lights object and camera background, and point the renderers under AtlasCity at one
 * shared slot, scale and offset.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Orders strings so that digit runs compare as numbers. Spaces are removed, each string is split
/// around its digit runs, and the splits are cached per string in table. For "map2" and "map10" the
/// parts are ["map","2",""] and ["map","10",""], and since 2 &lt; 10, "map2" comes first.
/// </summary>
public class NaturalSortComparer<T> : IComparer<string>, IDisposable
{
	private Dictionary<string, string[]> table = new Dictionary<string, string[]>();

	private readonly bool isAscending;

	public NaturalSortComparer(bool inAscendingOrder = true)
	{
		this.isAscending = inAscendingOrder;
	}

	#region IComparer<string> Members

	int IComparer<string>.Compare(string x, string y)
	{
		if (x == y) { return 0; }

		string[] xParts;
		if (!table.TryGetValue(x, out xParts))
		{
			xParts = Regex.Split(x.Replace(" ", string.Empty), "([0-9]+)");
			table.Add(x, xParts);
		}

		string[] yParts;
		if (!table.TryGetValue(y, out yParts))
		{
			yParts = Regex.Split(y.Replace(" ", string.Empty), "([0-9]+)");
			table.Add(y, yParts);
		}
        
		int returnVal;

		for (int i = 0; i < xParts.Length && i < yParts.Length; i++)
		{
			if (xParts[i] != yParts[i])
			{
				returnVal = PartCompare(xParts[i], yParts[i]);
				return isAscending ? returnVal : -returnVal;
			}
		}

		// When every shared part matches, the string with fewer parts compares greater, so it
		// sorts later in ascending order.
		if (yParts.Length > xParts.Length)
		{
			returnVal = 1;
		}
		else if (xParts.Length > yParts.Length)
		{
			returnVal = -1;
		}
		else
		{
			returnVal = 0;
		}
        
		return isAscending ? returnVal : -returnVal;
	}

	/// <summary>
	/// If either part does not parse as an int, including digit runs too long for int, the
	/// comparison falls back to ordinary string comparison.
	/// </summary>
	private static int PartCompare(string left, string right)
	{
		int x, y;
		if (!int.TryParse(left, out x))
		{ return left.CompareTo(right); }

		if (!int.TryParse(right, out y))
		{ return left.CompareTo(right); }

		return x.CompareTo(y);
	}

	#endregion

	public void Dispose()
	{
		table.Clear();
		table = null;
	}
}

public class LightMapSwitcher : MonoBehaviour {
	private static LightMapSwitcher self;
	public Texture2D[] DayNear, DayFar, NightNear, NightFar;
	public Renderer[] renderers;
	private LightmapData[] dayLightMaps, nightLightMaps;
	private static GameObject lights;
	[HideInInspector]
	private float u = -.0016f, v = -.0016f, xScale = 1.003501f, yScale = 1.003501f;
	// Use this for initialization
	void Awake () {
		self = this;
		renderers = GameObject.Find("AtlasCity").GetComponentsInChildren<Renderer>();
		lights = GameObject.Find("AtlasCity/Lights");
		lights.SetActive(false);
		// With mismatched near and far counts the method stops here, and the lightmap arrays stay
		// unassigned.
		if (DayNear.Length != DayFar.Length || NightNear.Length != NightFar.Length)
			return;
		// Sorting each array by name is what pairs DayNear[i] with DayFar[i], so both lists need
		// matching name numbering.
		DayNear = DayNear.OrderBy(t2d => t2d.name, new NaturalSortComparer<string>()).ToArray();
		DayFar = DayFar.OrderBy(t2d => t2d.name, new NaturalSortComparer<string>()).ToArray();
		NightNear = NightNear.OrderBy(t2d => t2d.name, new NaturalSortComparer<string>()).ToArray();
		NightFar = NightFar.OrderBy(t2d => t2d.name, new NaturalSortComparer<string>()).ToArray();
		dayLightMaps = new LightmapData[DayNear.Length];
		for (int i = 0; i < DayNear.Length; i++) {
			dayLightMaps[i] = new LightmapData();
			dayLightMaps[i].lightmapDir = DayNear[i];
			dayLightMaps[i].lightmapLight = DayFar[i];
		}
		nightLightMaps = new LightmapData[NightNear.Length];
		for (int i = 0; i < NightNear.Length; i++) {
			nightLightMaps[i] = new LightmapData();
			nightLightMaps[i].lightmapDir = NightNear[i];
			nightLightMaps[i].lightmapLight = NightFar[i];
		}
	}
	public static void SetToDay() {
		// Does nothing until Awake has found the lights object.
		if (lights) {
			Camera.main.backgroundColor = Color.white;
			lights.SetActive(false);
			LightmapSettings.lightmaps = self.dayLightMaps;
			setRenderersIndecies();
		}
	}
	public static void SetToNight() {
		Camera.main.backgroundColor = Color.black;
		lights.SetActive(true);
		LightmapSettings.lightmaps = self.nightLightMaps;
		setRenderersIndecies();
	}
	/// <summary>
	/// Every renderer shares lightmap index 0, scale (xScale, yScale) and offset (u, v).
	/// </summary>
	private static void setRenderersIndecies() {
		foreach (Renderer r in self.renderers) {
			r.lightmapIndex = 0;
			r.lightmapScaleOffset = new Vector4(self.xScale, self.yScale, self.u, self.v);
		}
	}
	/// <summary>
	/// Each setter adds its argument to the stored value rather than replacing it, then reapplies
	/// the result to all renderers.
	/// </summary>
	public static void setU(float f) {
		self.u += f;
		setRenderersIndecies();
	}
	public static void setV(float f) {
		self.v += f;
		setRenderersIndecies();
	}
	public static void setX(float f) {
		self.xScale += f;
		setRenderersIndecies();
	}
	public static void setY(float f) {
		self.yScale += f;
		setRenderersIndecies();
	}
}
