using System;
using UnityEngine;
using DG.Tweening;

// Small helpers of the BF menu: set a local x, fade a tk2d sprite's alpha.
public static class Util
{
	public static void SetLocalX(Transform t, float x)
	{
		Vector3 p = t.localPosition;
		p.x = x;
		t.localPosition = p;
	}

	public static void AlphaTo(GameObject go, float from, float to, float time, Action callback)
	{
		tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
		Color c = sprite.color;
		c.a = from;
		sprite.color = c;
		DOTween.ToAlpha(() => sprite.color, x => sprite.color = x, to, time).OnComplete(() => {
			if (callback != null) callback();
		});
	}
}
