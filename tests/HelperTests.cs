/*
 * Checks the helper classes and the message dialog directly against the stubbed engine, each test
 * on a scene reset by Engine.Reset and built by hand through Make. Coroutine tests start their
 * coroutines on a Host and then run Engine.Frame, so what a coroutine sets shows only after that
 * frame.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : GameTest {
	private class Host : MonoBehaviour {
	}

	public HelperTests() {
		Engine.Reset();
	}

	/// <summary>
	/// Adds a component of type T to a new GameObject of that name, placed under parent when one is
	/// given, and returns the component.
	/// </summary>
	private static T Make<T>(string name, GameObject parent = null) where T : Component, new() {
		GameObject gameObject = new GameObject(name);
		if (parent != null) {
			gameObject.transform.SetParent(parent.transform);
		}
		return gameObject.AddComponent<T>();
	}

	[Fact]
	public void UtilsDataComparesRoundsConcatenatesListsAndInverts() {
		// Taking MaxValue from MinValue would overflow, so these extremes check that the result
		// keeps the right sign there.
		Assert.Equal(-1, UtilsData.CompareTo(long.MinValue, long.MaxValue));
		Assert.Equal(1, UtilsData.CompareTo(long.MaxValue, long.MinValue));
		Assert.Equal(0, UtilsData.CompareTo(7, 7));
		// 2.5 must give 3, so halves round up here rather than to the even 2 that Math.Round gives
		// by default.
		Assert.Equal(3, UtilsData.FloatToInt(2.5f));
		Assert.Equal(2, UtilsData.FloatToInt(2.49f));
		object[][] arrays = { new object[] { 1, 2 }, new object[] { 3 } };
		// The result array is sized by CalculateSumArraysLength, here 2 + 1 = 3, and Concat fills
		// it in array order.
		object[] all = UtilsData.Concat(new object[UtilsData.CalculateSumArraysLength(arrays)], arrays);
		Assert.Equal(new object[] { 1, 2, 3 }, all);
		Assert.Equal(all, UtilsData.ToList(all).ToArray());
		Assert.Equal(new object[] { 3, 2, 1 }, UtilsData.Invert(all));
		Assert.Equal(new object[] { 4, 3, 2, 1 }, UtilsData.Invert(new object[] { 1, 2, 3, 4 }));
		Assert.Equal("γβα", UtilsData.Invert("αβγ"));
		Assert.Equal("δγβα", UtilsData.Invert("αβγδ"));
	}

	[Fact]
	public void SetParentKeepsTheLocalTransformUnderAMovedParent() {
		Transform parent = Make<Host>("parent").transform;
		parent.localPosition = new Vector3(5, 5, 0);
		Transform child = Make<Host>("child").transform;
		child.localPosition = new Vector3(1, 2, 3);
		child.Rotate(new Vector3(0, 0, 45));
		child.localScale = new Vector3(2, 2, 2);
		Quaternion rotation = child.localRotation;
		UtilsUnity.SetParent(child.gameObject, parent.gameObject);
		Assert.Same(parent, child.parent);
		Assert.Equal(new Vector3(1, 2, 3), child.localPosition);
		// The parent's (5, 5, 0) plus the child's kept local (1, 2, 3) gives the world position
		// (6, 7, 3).
		Assert.Equal(new Vector3(6, 7, 3), child.position);
		Assert.Equal(rotation, child.localRotation);
		Assert.Equal(new Vector3(2, 2, 2), child.localScale);
	}

	[Fact]
	public void ASpriteFromATextureScalesToTheWantedSize() {
		SpriteRenderer renderer = Make<SpriteRenderer>("sprite");
		renderer.sprite = UtilsUnity.CreateSpriteFromTexture(new Texture2D(200, 100));
		Assert.Equal(200, renderer.sprite.rect.width);
		UtilsUnity.ScaleSpriteRenderer(renderer, new Vector2(1, 1));
		// The texture is twice as wide as it is tall, so fitting the sprite into 1 by 1 gives half
		// the x scale of the y scale.
		Assert.Equal(new Vector3(0.5f, 1, 1), renderer.transform.localScale);
	}

	[Fact]
	public void ResourceCoroutinesSetTheirSpriteOrTextureAFrameLater() {
		Host host = Make<Host>("host");
		Image image = Make<Image>("image");
		Renderer renderer = Make<Renderer>("cube");
		renderer.material = new Material();
		SpriteRenderer spriteRenderer = Make<SpriteRenderer>("sprite");
		host.StartCoroutine(UtilsUnity.AddSpriteToImage(image, "icons/music"));
		host.StartCoroutine(UtilsUnity.AddTextureToImage(renderer.gameObject, "textures/wood"));
		host.StartCoroutine(UtilsUnity.SetSprite(spriteRenderer, "icons/sound", new Vector2(2, 2)));
		Assert.Null(image.overrideSprite);
		Engine.Frame(0.1f);
		Assert.Equal("icons/music", image.overrideSprite.texture.name);
		Assert.Equal("textures/wood", renderer.material.mainTexture.name);
		Assert.Equal("icons/sound", spriteRenderer.sprite.texture.name);
		// The blank resource texture is square, so the wanted 2 by 2 size scales x and y alike,
		// and z stays 1.
		Assert.Equal(new Vector3(2, 2, 1), spriteRenderer.transform.localScale);
	}

	[Fact]
	public void LoadFromCacheOrDownloadHandsTheTextureOrLogsTheError() {
		string file = Path.GetTempFileName();
		string url = new Uri(file).AbsoluteUri;
		UnityEngine.Object loaded = null;
		Host host = Make<Host>("host");
		// The first URL is an existing temp file, read through the WWW stub; the second names no
		// file, and the test expects its error, with the URL, in the log.
		host.StartCoroutine(UtilsUnity.LoadFromCacheOrDownload(url, texture => loaded = texture));
		host.StartCoroutine(UtilsUnity.LoadFromCacheOrDownload(url + "-missing", texture => loaded = null));
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);
		Assert.Equal(url, loaded.name);
		Assert.IsType<Texture2D>(loaded);
		Assert.Contains("-missing", log.ToString());
		File.Delete(file);
	}

	[Fact]
	public void ReCalcCubeTextureSetsTheUVsFromTheCubesScale() {
		MeshFilter cube = Make<MeshFilter>("cube");
		cube.mesh = new Mesh { uv = new Vector2[24] };
		cube.transform.localScale = new Vector3(2, 3, 4);
		UtilsUnity.ReCalcCubeTexture(cube.gameObject);
		// With scale (2, 3, 4) each face's UVs stretch to two of the sizes, so the texture repeats
		// once a unit: index 3 takes x and y, 17 takes z and y, 5 takes x and z, and 12 is a
		// corner at 0.
		Assert.Equal(new Vector2(2, 3), cube.mesh.uv[3]);
		Assert.Equal(new Vector2(4, 3), cube.mesh.uv[17]);
		Assert.Equal(new Vector2(2, 4), cube.mesh.uv[5]);
		Assert.Equal(new Vector2(0, 0), cube.mesh.uv[12]);
		Assert.Equal("Cube Instance", cube.mesh.name);
	}

	[Fact]
	public void EnglishDateTimeTextParsesBackWithEnUsAndLeavesTheCultureAsItWas() {
		CultureInfo before = Thread.CurrentThread.CurrentCulture;
		try {
			// A Greek culture makes a culture-dependent format fail to parse as en-US; the finally
			// block restores the culture for later tests.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("el-GR");
			DateTime dateTime = new DateTime(2026, 12, 13, 20, 5, 7);
			string text = UtilsVarious.GetEnglishDateTimeString(dateTime);
			Assert.Equal(dateTime, DateTime.Parse(text, new CultureInfo("en-US")));
			Assert.Equal("el-GR", Thread.CurrentThread.CurrentCulture.Name);
		}
		finally {
			Thread.CurrentThread.CurrentCulture = before;
		}
	}

	[Fact]
	public void ShowSimpleMessageDialogShowsACopyOfTheTemplateWithTheMessage() {
		GameObject canvas = new GameObject("canvas");
		GameObject template = new GameObject("message");
		template.transform.SetParent(canvas.transform);
		template.transform.localPosition = new Vector3(0, 1, 0);
		GameObject panel = Make<Host>("panel", template).gameObject;
		Make<Text>("title", panel);
		Make<Text>("body", panel).text = "template";
		template.SetActive(false);
		// The dialog must come out as a second, active child of canvas at the template's local
		// position, with the message in its body while the template's body keeps its text.
		ApplicationController.ShowSimpleMessageDialog(template, "Γεια σου");
		Assert.Equal(2, canvas.transform.childCount);
		GameObject dialog = canvas.transform.GetChild(1).gameObject;
		Assert.True(dialog.activeInHierarchy);
		Assert.Equal(new Vector3(0, 1, 0), dialog.transform.localPosition);
		Assert.Equal("Γεια σου", dialog.transform.GetChild(0).GetChild(1).GetComponent<Text>().text);
		Assert.Equal("template", panel.transform.GetChild(1).GetComponent<Text>().text);
	}
}
