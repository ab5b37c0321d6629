/*
 * Prepares the engine state (platform, screen size, store catalogue), builds the menu scene and
 * runs one frame, then maps text commands to object messages, input and frames. Click, send, tap
 * and key each end with one frame. Wait runs as many frames as the seconds cover, and show runs
 * none.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: what Unity does before and while the menu scene runs - the platform, the screen, the
/// app store's catalogue, the scene, then frames - and the commands that drive it.
/// </summary>
public static class MenuStart
{
	public static void Start(ChinaPayMethod payMethod)
	{
		// Set before the scene is built, so components that wake read Android and a 640x960
		// screen.
		Application.platform = RuntimePlatform.Android;
		Screen.width = 640;
		Screen.height = 960;
		// Only paid packs 3 to 6 and one bundle get products; packs 1 and 2 are free.
		foreach (string pack in new[] { "pack3", "pack4", "pack5", "pack6" }) {
			AppStore.AddProduct(pack, "$0.99", "USD");
		}
		AppStore.AddProduct("bundle_345", "$1.99", "USD");
		MenuScene.Build(payMethod);
		EngineLoop.RunFrame();
	}

	/// <summary>
	/// show | click NAME | send NAME METHOD [ARG] | tap | key KEYCODE | wait SECONDS
	/// </summary>
	public static void Execute(string command)
	{
		// Split into at most four parts, so send's last argument keeps its spaces: send Obj Method
		// a b passes "a b".
		string[] words = command.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		switch (words[0]) {
		case "show":
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
				if (go.transform.parent == null) {
					Show(go, go.name);
				}
			}
			EngineLoop.Repaint();
			return;
		case "click":
		case "send":
			GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
			if (target == null) {
				Console.WriteLine("no active object named " + (words.Length > 1 ? words[1] : "(none)"));
				return;
			}
			if (words[0] == "click") {
				target.SendMessage("OnClick");
			} else if (words.Length > 2) {
				// send without a method name sends nothing but still runs a frame.
				target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
			}
			EngineLoop.RunFrame();
			return;
		case "tap":
			Input.PressMouseButton(0);
			EngineLoop.RunFrame();
			return;
		case "key":
			// A missing key name makes the index throw, and an unknown one makes Enum.Parse throw.
			Input.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			EngineLoop.RunFrame();
			return;
		case "wait":
			// Seconds divided by EngineLoop.FrameTime, rounded to the nearest frame count. A quit
			// request stops the loop early.
			int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / EngineLoop.FrameTime);
			for (int i = 0; i < frames && !Application.isQuitRequested; i++) {
				EngineLoop.RunFrame();
			}
			return;
		}
		Console.WriteLine("unknown command: " + command);
	}

	/// <summary>
	/// Prints one line per object: its slash path, any non-default position and scale, and each
	/// enabled widget. It then recurses only into children whose own active flag is set, so
	/// deactivated screens and popups are left out.
	/// </summary>
	static void Show(GameObject go, string path)
	{
		StringBuilder line = new StringBuilder(path);
		if (go.transform.localPosition != Vector3.zero) {
			line.Append(" @" + go.transform.localPosition);
		}
		if (go.transform.localScale != Vector3.one) {
			line.Append(" x" + go.transform.localScale);
		}
		foreach (UIWidget widget in go.GetComponents<UIWidget>()) {
			if (!widget.enabled) {
				continue;
			}
			UILabel label = widget as UILabel;
			UISprite sprite = widget as UISprite;
			if (label != null) {
				line.Append("  label \"" + label.text.Replace("\n", "\\n") + "\"");
			} else if (sprite != null) {
				line.Append("  sprite " + sprite.spriteName);
			}
			if (widget.color != Color.white) {
				line.Append(" " + widget.color);
			}
			if (widget.material.color != Color.white) {
				line.Append(" material " + widget.material.color);
			}
		}
		Console.WriteLine(line);
		foreach (Transform child in go.transform) {
			if (child.gameObject.activeSelf) {
				Show(child.gameObject, path + "/" + child.name);
			}
		}
	}
}
