/*
 * Drives script fields on child objects from AnimationCurves, in step with a named clip on this
 * object's legacy Animation component. Each ScriptPropertyAnimationData entry stores a type name,
 * a curve, a field name and a child path. Start resolves each entry once into a target component,
 * a FieldInfo and an optional UIWidget. The Animate coroutine then runs each fixed-update step
 * while the clip plays, evaluating every curve at the clip's normalized time. It writes the result
 * into the field or, for an mColor.a entry with no field, into the widget alpha.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Reflection;

[Serializable]

// Property animations
public class ScriptPropertyAnimation : MonoBehaviour 
{
	public string animationName = string.Empty;
	public List<ScriptPropertyAnimationData> animations;
	private Animation animator;
	public float animationLength;
	
	public void AddPropertyAnimation(System.Type type, AnimationCurve curve, string propertyName, string path)
	{
		EnsureAnimationsAreCreated();
		
		ScriptPropertyAnimationData animationData = new ScriptPropertyAnimationData();
		// The assembly-qualified name lets Type.GetType in Start resolve the type even when it
		// lives in another assembly.
		animationData.typeName = type.AssemblyQualifiedName;
		animationData.curve = curve;
		animationData.propertyName = propertyName;
		animationData.path = path;
		animations.Add(animationData);
		
	}

	void OnEnable()
	{
		EnsureAnimationsAreCreated();
	}
	
	/// <summary>
	/// Creates the list on demand so that AddPropertyAnimation works even if it is called before
	/// OnEnable.
	/// </summary>
	void EnsureAnimationsAreCreated()
	{
		if(animations == null)
		{
			animations = new List<ScriptPropertyAnimationData>();
		}
	}

	// Use this for initialization
	void Start () {
		
		animator = animation;	 
		// find child objects corresponding to script animation data elements 
		// and create shortcuts for the properties we will need to modify
		
		foreach(ScriptPropertyAnimationData anim in animations)
		{
			// An entry whose path matches no child keeps a null target, field and widget, so
			// Animate writes nothing for it.
			Transform target = ChildAtPath(anim.path, transform);
			if(target != null)
			{
				Type aType = Type.GetType(anim.typeName);
					
				anim.target = target.GetComponent(aType);
				// The widget serves as the alpha fallback; GetField below matches only public or
				// non-public instance fields, so a property name or a dotted name such as mColor.a
				// leaves field null.
				anim.widget = target.GetComponent<UIWidget>();
				// speed up shortcut to FieldInfo.SetValue()
				anim.field = aType.GetField(anim.propertyName, BindingFlags.Public
			                |BindingFlags.NonPublic
			                |BindingFlags.Instance
			                |BindingFlags.FlattenHierarchy);
			}
		} 
		
		StartCoroutine(Animate());
	}
	
	IEnumerator Animate()
	{
		while(true)
		{
			// While the clip is not playing, nothing is written and the loop only waits for the
			// next fixed step.
			if(!animator.IsPlaying(animationName)){
				yield return new WaitForFixedUpdate();
				continue;
			}
			
			AnimationState currentState = animator[animationName];
			
			foreach(ScriptPropertyAnimationData anim in animations)
			{
				// normalizedTime runs from 0 at the clip's start to 1 at its end, so the curves
				// use clip fractions on their time axis: a key at 0.5 applies halfway through.
				float animatedValue = anim.curve.Evaluate( 
					currentState.normalizedTime
					);
			
				// Animate Property
				if ( anim.field != null ) {
					// SetValue receives a boxed float, so the target field must be a float or the
					// call throws.
					anim.field.SetValue(anim.target, animatedValue);
				}
				// Animate Alpha
				else if ( anim.propertyName == "mColor.a" && anim.widget != null ) {
					// Reached only when the field lookup failed, which is always the case for the
					// dotted name mColor.a.
					anim.widget.alpha = animatedValue;
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}
	
	/// <summary>
	/// Walks a slash-separated path one segment at a time, taking the first child whose name
	/// matches. For example, Panel/Icon finds the child Panel, then recurses with Icon and returns
	/// Panel's child Icon. An empty segment (an empty path, a leading slash, or the empty remainder
	/// after a trailing slash) returns the current object, and no match returns null.
	/// </summary>
	static Transform ChildAtPath(string path, Transform currentObject)
	{
		int separatorIndex = path.IndexOf("/");
		bool isLastPath = separatorIndex == -1;
		string pathSegment = isLastPath ? path : path.Substring(0, separatorIndex); 
		if(string.IsNullOrEmpty(pathSegment)) {
			return currentObject;
		}

		foreach ( Transform child in currentObject ) {
			if ( child.name == pathSegment ){
				if ( isLastPath ){
					return child;
				} else {
					return ChildAtPath(path.Substring(separatorIndex+1), child);
				}
			}
		}
		return null;
	}
}

/// <summary>
/// Serialized description of one animated field; the NonSerialized members are a runtime cache
/// filled in Start and stay null until then.
/// </summary>
[Serializable]
public class ScriptPropertyAnimationData
{
	public string typeName;
	public AnimationCurve curve;
	public string propertyName;
	public string path;
	
	[NonSerialized]
	public Component target;
	
	[NonSerialized]
	public FieldInfo field;
	
	[NonSerialized]
	public UIWidget widget;
}
