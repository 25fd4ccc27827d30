/*
 * Scrolls a background piece against the game camera's motion in each LateUpdate. It keeps the
 * piece at or below a set height and destroys it once it is far to the left. The sprite property
 * reads the SpriteRenderer first and then the UI Image, and writes to whichever of them exist.
 */
using UnityEngine;
using UnityEngine.UI;
using Lastbullets.Ingames;

public class TopView : MonoBehaviour
{
	public SpriteRenderer spriteRenderer;
	public Image imageRenderer;
	public Sprite sprite
	{
		get
		{
			if (spriteRenderer != null && spriteRenderer.sprite != null) {
				return spriteRenderer.sprite;
			}
			if (imageRenderer != null && imageRenderer.sprite != null) {
				return imageRenderer.sprite;
			}
			return null;
		}
		set {
			if (spriteRenderer != null && spriteRenderer.sprite != value) {
				spriteRenderer.sprite = value;
			}
			if (imageRenderer != null && imageRenderer.sprite != value) {
				imageRenderer.sprite = value;
			}
		}
	}
	public float moveSpeedScale = -1.1f;
	public Vector3 moveSpeed = Vector3.zero;
	private float delay = 0;
	void Start () {
	
	}

	void LateUpdate () {
		// While paused, a 0.01 s delay is armed, so movement resumes only after a short wait once
		// time runs again.
		if (TimeManager.scale == 0)
		{
			delay = 0.01f;
			return;
		}
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		moveSpeed = new Vector3(InGame.single.gameCamera.xSpeed, InGame.single.gameCamera.ySpeed, 0);
		// The default scale of -1.1 moves the piece opposite to the camera and a little faster.
		// Translate applies the result per frame, not scaled by deltaTime.
		moveSpeed *= moveSpeedScale;
		if (InGame.single.gamestate == InGame.GameState.InGarage || moveSpeed.x < 0) { 
			// In the garage, or when x points left, x is clamped between 0.1 and max(1, |x|). For
			// example, -0.5 becomes 0.1 and 3 stays 3.
			moveSpeed.x = Mathf.Clamp(moveSpeed.x, 0.1f, Mathf.Max(1, Mathf.Abs(moveSpeed.x)));
		}
		transform.Translate(moveSpeed);
		if (transform.localPosition.y > -2.4f)
			transform.localPosition = new Vector3(transform.localPosition.x, -2.4f, transform.localPosition.z);
		// Past a local x of -110, the piece removes itself.
		if (transform.localPosition.x < -110)
		{
			Destroy(gameObject);
		}
	}
}
