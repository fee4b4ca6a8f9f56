// Stand-in for 2D Toolkit (tk2d): sprites on one shared sprite collection, sprite animator, camera settings, UI item clicks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition { public string name; }
public class tk2dSpriteAnimationClip { public string name; }

public class tk2dBaseSprite : MonoBehaviour
{
	// The art is missing: a name the collection does not hold yet is added, so ids and names match both ways.
	static readonly List<string> names = new List<string> { "" };
	static readonly Dictionary<string, int> ids = new Dictionary<string, int> { { "", 0 } };
	public Color color = Color.white;
	public int spriteId;
	public tk2dSpriteDefinition CurrentSprite => new tk2dSpriteDefinition { name = names[spriteId] };

	public int GetSpriteIdByName(string name)
	{
		if (!ids.TryGetValue(name, out int id)) { ids[name] = id = names.Count; names.Add(name); }
		return id;
	}

	public void SetSprite(string name) => spriteId = GetSpriteIdByName(name);
}

public class tk2dSprite : tk2dBaseSprite { }
public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip CurrentClip;
	public bool Playing;

	public void Play(string clip)
	{
		if (CurrentClip == null || CurrentClip.name != clip) CurrentClip = new tk2dSpriteAnimationClip { name = clip };
		Playing = true;
	}

	public void Stop() => Playing = false;
}

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { None, StretchToFit, FitWidth, FitHeight, Fill, PixelPerfect, ClosestMultipleOfTwo }
	public AutoScaleMode autoScaleMode;
}

public class tk2dCamera : MonoBehaviour
{
	public tk2dCameraResolutionOverride[] resolutionOverride = { new tk2dCameraResolutionOverride() };
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	// A click the host delivers; ignored while the item is disabled or its object inactive.
	public void SimulateClick()
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		OnClick?.Invoke();
		OnClickUIItem?.Invoke(this);
	}
}
