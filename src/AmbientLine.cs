/*
 * Draws a two-point line from its parent to an end point and tints its material by the active
 * composition's background total.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class AmbientLine : MonoBehaviour {

	public LineRenderer line;
	[SerializeField] private Material lineMat;

	public void Init(Vector3 end){

		// Point 0 reads the parent's position, so the object must be parented before Init runs.
		line.SetPosition(0, transform.parent.position );
		line.SetPosition (1, end);
		line.SetWidth (0.3f, 0.3f);
	}

	public void SetComplimentaryColor(Color bgColor){

		Color startColor = Color.cyan;
		Color endColor = Color.black;

		line.SetColors (startColor, endColor);

		float bgTotal = GameController.Instance.GetActiveComp().bgTotal;

		if (bgTotal < 100) {
			lineMat.color = Color.cyan;
		} else {
						lineMat.color = Color.blue;
				}

	}
}
