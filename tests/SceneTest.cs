using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using AndroidStandIns;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean scene, cleared PlayerPrefs, the store stand-ins answering unpaid
/// and English; the log is captured, and a test fails on any exception the engine caught.
/// </summary>
public abstract class SceneTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	StringWriter output = new StringWriter();

	protected SceneTest()
	{
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
		NewProcess();
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		EngineLoop.Reset();
		Assert.DoesNotContain("[Exception]", Log);
	}

	// What a new process would start with.
	static void NewProcess()
	{
		AppStore.Reset();
		PaymentSdk.answerPaid = false;
		MenuManager.TitleScreenInputEnabled = false;
		Events.TrackingVersion = string.Empty;
		Type metrics = typeof(ScreenViewMetricEvent);
		FieldInfo firstBoot = metrics.GetField("isFirstBoot", BindingFlags.NonPublic | BindingFlags.Static);
		firstBoot.SetValue(null, Enum.ToObject(firstBoot.FieldType, 0));
		metrics.GetField("totalEventCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 8);
	}

	protected string Log {
		get { return output.ToString(); }
	}

	protected int Count(string line)
	{
		return Regex.Matches(Log, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
	}

	protected string TakeLog()
	{
		string log = Log;
		output = new StringWriter();
		Console.SetOut(output);
		return log;
	}

	protected static void Chinese()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
	}

	protected static void Start(ChinaPayMethod payMethod = ChinaPayMethod.trial)
	{
		MenuStart.Start(payMethod);
	}

	/// <summary>
	/// Saves, ends the scene and starts it again, as a second run of the program would.
	/// </summary>
	protected static void Restart(ChinaPayMethod payMethod = ChinaPayMethod.trial)
	{
		PlayerPrefs.Save();
		EngineLoop.Reset();
		NewProcess();
		Start(payMethod);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) {
			MenuStart.Execute(command);
		}
	}

	/// <summary>
	/// The object at a path of names, from an active object named first.
	/// </summary>
	protected static GameObject At(string path)
	{
		string[] names = path.Split('/');
		Transform found = GameObject.Find(names[0]) ? GameObject.Find(names[0]).transform : null;
		foreach (string name in names.Skip(1)) {
			found = found == null ? null : found.Cast<Transform>().FirstOrDefault(t => t.name == name);
		}
		return found == null ? null : found.gameObject;
	}

	protected static T Get<T>(string path) where T : Component
	{
		return At(path).GetComponent<T>();
	}

	protected static string Text(string path)
	{
		return Get<UILabel>(path).text;
	}

	protected static string[] Children(string path)
	{
		return At(path).transform.Cast<Transform>().Select(t => t.name).ToArray();
	}

	/// <summary>
	/// A new object with the component, set up before it wakes, as a scene would hold it.
	/// </summary>
	protected static T Spawn<T>(Action<T> setUp) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T component = go.AddComponent<T>();
		setUp(component);
		go.SetActive(true);
		return component;
	}
}
