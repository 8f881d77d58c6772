// Stand-in for NGUI (Tasharen's UI kit): widgets with their text, colour and fill, the position and alpha tweens,
// and the chosen language. Nothing is drawn: the host prints the labels.
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public float fillAmount = 1f;
}

public static class Localization {
	public static string language;
}

// moves its value from `from` (factor 0) to `to` (factor 1) over its duration, frame by frame, in its direction
public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public float tweenFactor;
	public Direction direction = Direction.Forward;

	public void PlayForward(){ Play(Direction.Forward); }
	public void PlayReverse(){ Play(Direction.Reverse); }

	void Play(Direction dir){
		direction = dir;
		enabled = true;
	}

	void Update(){
		tweenFactor = Mathf.Clamp01(tweenFactor + (int)direction * Time.unscaledDeltaTime / duration);
		Sample(tweenFactor);
		if(tweenFactor == (direction == Direction.Forward ? 1f : 0f)){
			enabled = false;
		}
	}

	public abstract void Sample(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	public override void Sample(float factor){
		transform.localPosition = from + (to - from) * factor;
	}
}

// fades the widgets on its object
public class TweenAlpha : UITweener {
	public float from, to = 1f;

	public override void Sample(float factor){
		foreach(UIWidget w in gameObject.GetComponents<UIWidget>()){
			w.alpha = from + (to - from) * factor;
		}
	}
}
