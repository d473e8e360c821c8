/*
 * Moves or resizes one letter GameObject in steps: each Animate call advances by Time.deltaTime,
 * so it is meant to run once per frame until IsAnimating turns false. The constructor chosen sets
 * the mode: a fall to a target local y, a linear scale toward a target scale, or an instant jump
 * to a position followed by that scale. The scale modes can destroy the GameObject once the target
 * is reached. Two infos for the same GameObject compare equal.
 */
using UnityEngine;

public class LetterAnimationInfo {
	/// <summary>
	/// Scale change per second of animation, added to or taken from x, y and z alike.
	/// </summary>
	public static readonly float SCALE_STEP = 1F;
	/// <summary>
	/// Fall acceleration in local units per second squared.
	/// </summary>
	public static readonly float GRAVITY_ACCELERATION = 1F;
	public enum AnimationType {ANIMATION_FINISHED, ANIMATE_SCALE, ANIMATE_HEIGHT, ANIMATE_SCALE_AND_CHANGE_POSITION};
	
	private GameObject gameObject;
	private bool destroyOnAnimationFinish;
	private AnimationType animationType;
	private float targetScale;
	private Vector3 immediateTargetPosition;
	private float timeElapsed;
	private float targetY;

	public LetterAnimationInfo(GameObject gameObject, float targetY) {
		this.gameObject = gameObject;
		this.timeElapsed = 0;
		this.targetY = targetY;
		// destroyOnAnimationFinish keeps its default false here, so a fallen letter is never
		// destroyed.
		this.animationType = AnimationType.ANIMATE_HEIGHT;
	}
	
	public LetterAnimationInfo(GameObject gameObject, float targetScale, bool destroyOnAnimationFinish) {
		this.gameObject = gameObject;
		this.targetScale = targetScale;
		this.targetY = float.MinValue;
		this.destroyOnAnimationFinish = destroyOnAnimationFinish;
		this.animationType = AnimationType.ANIMATE_SCALE;
	}

	public LetterAnimationInfo(GameObject gameObject, float targetScale, Vector3 immediateTargetPosition, bool destroyOnAnimationFinish) : this(gameObject, targetScale, destroyOnAnimationFinish) {
		this.immediateTargetPosition = immediateTargetPosition;
		this.animationType = AnimationType.ANIMATE_SCALE_AND_CHANGE_POSITION;
	}
	
	public void Animate() {
		if (this.animationType == AnimationType.ANIMATE_SCALE || this.animationType == AnimationType.ANIMATE_SCALE_AND_CHANGE_POSITION) {
			if (this.animationType == AnimationType.ANIMATE_SCALE_AND_CHANGE_POSITION) {
				// The jump happens on the first call only, because the mode then drops to a plain
				// scale.
				this.gameObject.transform.localPosition = this.immediateTargetPosition;
				this.animationType = AnimationType.ANIMATE_SCALE;
			}
			Vector3 localScale = this.gameObject.transform.localScale;
			// Only x is checked, since every step changes x, y and z by the same amount.
			float difference = this.targetScale - localScale.x;
			float increment = SCALE_STEP * Time.deltaTime;

			if (difference > 0) {
				// Snaps instead of overshooting: with target 1, scale 0.99 and deltaTime 0.02, the
				// difference 0.01 is below the increment 0.02, so the scale is set to exactly 1
				// and the animation ends.
				if (difference < increment) {
					this.gameObject.transform.localScale = new Vector3(this.targetScale, this.targetScale, this.targetScale);
					this.animationType = AnimationType.ANIMATION_FINISHED;
					if (this.destroyOnAnimationFinish) {
						Object.Destroy(this.gameObject);
					}
				}
				else {
					this.gameObject.transform.localScale = new Vector3(localScale.x + increment, localScale.y + increment, localScale.z + increment);
				}
			}
			else {
				if (-difference < increment) {
					this.gameObject.transform.localScale = new Vector3(this.targetScale, this.targetScale, this.targetScale);
					this.animationType = AnimationType.ANIMATION_FINISHED;
					if (this.destroyOnAnimationFinish) {
						Object.Destroy(this.gameObject);
					}
				}
				else {
					this.gameObject.transform.localScale = new Vector3(localScale.x - increment, localScale.y - increment, localScale.z - increment);
				}
			}
		}
		else if (this.animationType == AnimationType.ANIMATE_HEIGHT) {
			Vector3 localPosition = this.gameObject.transform.localPosition;

			this.timeElapsed += Time.deltaTime;
			// The drop is taken from the current position, with t as the total time fallen, so
			// later frames take larger steps: at t = 0.5 s one frame lowers y by 0.125.
			float newY = localPosition.y - (0.5F*GRAVITY_ACCELERATION*Mathf.Pow(this.timeElapsed, 2));
			if (newY <= this.targetY) {
				this.gameObject.transform.localPosition = new Vector3(localPosition.x, this.targetY, localPosition.z);
				this.animationType = AnimationType.ANIMATION_FINISHED;
			}
			else {
				this.gameObject.transform.localPosition = new Vector3(localPosition.x, newY, localPosition.z);
			}
		}
	}

	public bool IsAnimating() {
		return this.animationType != AnimationType.ANIMATION_FINISHED;
	}
	
	public override bool Equals(object obj) {
		if (null == obj) {
			return false;
		}
		// Objects of another type fall back to reference equality.
		if (this.GetType() != obj.GetType()) {
			return base.Equals(obj);
		}
		LetterAnimationInfo info = obj as LetterAnimationInfo;
		return this.gameObject == info.gameObject;
	}
}
