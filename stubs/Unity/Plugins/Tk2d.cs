// Stand-in for the 2D Toolkit (tk2d) plug-in: sprites, text meshes, animators, camera, UI widgets and
// buttons, with only the members src uses. Nothing is drawn; the values the game sets are kept so they
// can be read back. Sprite ids come from one global name registry, so the same name always gives the
// same id (named ids start at 1000, away from the small literal ids src assigns).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData
{
	public string name = "";

	public int GetSpriteIdByName(string name)
	{
		return tk2dSpriteCollectionData.IdOf(name);
	}

	static Dictionary<string, int> ids = new Dictionary<string, int>();
	static List<string> names = new List<string>();
	public const int FirstNamedId = 1000;

	// Stable id for a sprite name (global to all collections).
	public static int IdOf(string name)
	{
		if (name == null)
			return -1;
		int id;
		if (!ids.TryGetValue(name, out id)) {
			id = FirstNamedId + names.Count;
			ids[name] = id;
			names.Add(name);
		}
		return id;
	}

	// Name of an id made by IdOf, or "#id" for ids src set as numbers.
	public static string NameOf(int id)
	{
		if (id >= FirstNamedId && id - FirstNamedId < names.Count)
			return names[id - FirstNamedId];
		return "#" + id;
	}
}

public class tk2dFontData
{
	public string name = "";
}

public static class tk2dSystem
{
	public static string CurrentPlatform = "1x";
}

public class tk2dBaseSprite : Behaviour
{
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public tk2dSpriteCollectionData Collection;


	public int GetSpriteIdByName(string name)
	{
		return tk2dSpriteCollectionData.IdOf(name);
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public bool SetSprite(string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
		return true;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		Collection = newCollection;
		spriteId = newSpriteId;
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		Collection = newCollection;
		spriteId = GetSpriteIdByName(spriteName);
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : Behaviour
{
	public string text = "";
	public Color color = Color.white;
	public tk2dFontData font;
	public TextAnchor anchor = TextAnchor.LowerLeft;
	public Vector3 scale = Vector3.one;

	// Text as of the last Commit().
	public string committedText = "";

	public void Commit()
	{
		committedText = text;
	}
}

public class tk2dSpriteAnimator : Behaviour
{
	public string CurrentClipName;
	public bool Playing;

	public void Play(string name)
	{
		CurrentClipName = name;
		Playing = true;
	}

	public void Play()
	{
		Playing = true;
	}

	public void Stop()
	{
		Playing = false;
	}

	public bool IsPlaying(string name)
	{
		return Playing && CurrentClipName == name;
	}
}

public class tk2dCamera : Behaviour
{
	public float ZoomFactor = 1f;
	public float nativeResolutionHeight = 768f;

	// First tk2dCamera on an active object, or null.
	public static tk2dCamera Instance {
		get {
			foreach (GameObject go in Engine.Objects) {
				if (!go.activeInHierarchy)
					continue;
				tk2dCamera[] cams = go.GetComponents<tk2dCamera>();
				if (cams.Length > 0)
					return cams[0];
			}
			return null;
		}
	}
}

public class tk2dUIToggleButton : Behaviour
{
	public bool IsOn;
	public GameObject sendMessageTarget;
	public string SendMessageOnToggleMethodName = "";

	// A click on the toggle: flips IsOn and sends the toggle message, if one is set.
	public void Toggle()
	{
		IsOn = !IsOn;
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnToggleMethodName))
			sendMessageTarget.SendMessage(SendMessageOnToggleMethodName, this);
	}
}

public class tk2dUIScrollableArea : Behaviour
{
	public float Value;
	public float ContentLength;
}

public class tk2dUIScrollbar : Behaviour
{
	public float Value;
}

public class tk2dUITextInput : Behaviour
{
	public string Text = "";
}

// Buttons send messageName to targetObject when pressed; the name and option are set by scenes.
public class tk2dButton : Behaviour
{
	public GameObject targetObject;
	public string messageName = "";
	public int messageOption;
	// Send messageOption even when it is 0.
	public bool sendOption;
	public string SoundChosen = "";
	public bool isPressed;

	// Presses the button: plays SoundChosen and sends messageName to targetObject (with
	// messageOption when it is set). False if the button is disabled, inactive or has nothing to send.
	public virtual bool Press()
	{
		if (!enabled || gameObject == null || !gameObject.activeInHierarchy || targetObject == null || string.IsNullOrEmpty(messageName))
			return false;
		if (!string.IsNullOrEmpty(SoundChosen))
			AudioController.Play(SoundChosen);
		if (sendOption || messageOption != 0)
			targetObject.SendMessage(messageName, messageOption);
		else
			targetObject.SendMessage(messageName);
		return true;
	}
}

public class tk2dButtonOriginal : tk2dButton
{
}

public class tk2dButtonTooltip : tk2dButton
{
}

public class tk2dButtonClassic : tk2dButton
{
}

public class tk2dButtonToggle : tk2dButton
{
	public override bool Press()
	{
		isPressed = !isPressed;
		return base.Press();
	}
}

public class tk2dButtonToggleOff : tk2dButtonToggle
{
}
