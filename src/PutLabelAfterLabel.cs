using UnityEngine;

/// <summary>
/// Keeps this object's label below the label before it.
/// </summary>
public class PutLabelAfterLabel : MonoBehaviour
{
	public UILabel previousLabel;
	public float spacing = 10f;

	/// <summary>
	/// The previous label's height is its lines at its scale.
	/// </summary>
	public void UpdateLayout()
	{
		Transform previous = previousLabel.transform;
		Vector3 position = transform.localPosition;
		position.y = previous.localPosition.y - previousLabel.relativeSize.y * previous.localScale.y - spacing;
		transform.localPosition = position;
	}
}
