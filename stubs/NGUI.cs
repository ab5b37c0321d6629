// Stand-in for NGUI, the UI library the menus are built with: widgets, labels, sprites, panels,
// atlases, fonts, button messages, the table and the draggable panel. Nothing is drawn; the
// start's "show" prints the labels' texts and the sprites' names.
using System;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] Material mMaterial;
	bool mChanged = true;

	public Color color {
		get { return mColor; }
		set {
			if (mColor != value) {
				mColor = value;
				mChanged = true;
			}
		}
	}

	public float alpha {
		get { return mColor.a; }
		set {
			Color c = mColor;
			c.a = value;
			color = c;
		}
	}

	public Material material {
		get {
			if (mMaterial == null) {
				mMaterial = new Material();
			}
			return mMaterial;
		}
		set { mMaterial = value; }
	}

	/// <summary>
	/// True from a change until MakePixelPerfect settles the widget.
	/// </summary>
	public bool Changed {
		get { return mChanged; }
	}

	public void MarkAsChanged()
	{
		mChanged = true;
	}

	public void MakePixelPerfect()
	{
		mChanged = false;
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;

	public string text {
		get { return mText; }
		set {
			if (mText != value) {
				mText = value ?? string.Empty;
				MarkAsChanged();
			}
		}
	}

	/// <summary>
	/// The printed size in font-size units: half a unit a character across, one a line down.
	/// </summary>
	public Vector2 relativeSize {
		get {
			string[] lines = mText.Split('\n');
			return new Vector2(lines.Max(l => l.Length) * 0.5f, lines.Length);
		}
	}
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = string.Empty;

	public UIAtlas atlas {
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName {
		get { return mSpriteName; }
		set {
			if (mSpriteName != value) {
				mSpriteName = value;
				MarkAsChanged();
			}
		}
	}
}

public class UIPanel : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
}

/// <summary>
/// A button wired in the scene: when clicked, it sends its function to the target object.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		target.SendMessage(functionName);
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// True while the user drags the panel's contents.
	/// </summary>
	public bool dragStarted;
}

public class UIDragPanelContents : MonoBehaviour
{
	[SerializeField] UIDraggablePanel mPanel;

	/// <summary>
	/// The draggable panel given, else the nearest one above this object.
	/// </summary>
	public UIDraggablePanel draggablePanel {
		get {
			for (Transform t = transform; mPanel == null && t != null; t = t.parent) {
				mPanel = t.GetComponent<UIDraggablePanel>();
			}
			return mPanel;
		}
		set { mPanel = value; }
	}
}

public class UITable : MonoBehaviour
{
	public float cellHeight = 196f;

	/// <summary>
	/// Sorts the active children by name and lays them out top to bottom, one cell each.
	/// </summary>
	public void Reposition()
	{
		Transform[] children = transform.children
			.Where(t => t.gameObject.activeSelf && !EngineLoop.IsDestroyPending(t.gameObject))
			.OrderBy(t => t.name, StringComparer.Ordinal).ToArray();
		for (int i = 0; i < children.Length; i++) {
			transform.children.Remove(children[i]);
			transform.children.Add(children[i]);
			children[i].localPosition = new Vector3(0f, -i * cellHeight, children[i].localPosition.z);
		}
	}
}
