// Stand-in for the iTween tweening plug-in: MoveTo, ScaleTo, RotateTo, ValueTo and Stop with the
// hashtable keys the game passes. Each tween is an iTween component on the target whose Update
// advances it frame by frame (after its delay) along the named ease curve.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, linear, easeInOutSine, easeInBack, easeOutBounce, easeInOutBounce }
	public enum LoopType { none, pingPong }

	#region STATE
	private string type;
	private Hashtable args;
	private bool isLocal, isFloat, tweenStarted, running, reverse, stopped;
	private float time = 1f, delayLeft, runningTime, percentage;
	private EaseType easeType = EaseType.easeOutExpo;
	private LoopType loopType = LoopType.none;
	private Vector3 from, to, current;
	#endregion

	#region STATIC CALLS
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

	/// <summary>
	/// Removes every tween running or waiting on the target.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Dispose();
	}

	private static void Launch(GameObject target, Hashtable args, string type)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delayLeft = Convert.ToSingle(args["delay"]);
		if (args.Contains("islocal")) tween.isLocal = (bool)args["islocal"];
		if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
		if (args.Contains("looptype")) tween.loopType = (LoopType)args["looptype"];
		// "ignoretimescale" is accepted: the game never changes the time scale, so frame time is real time.
	}
	#endregion

	#region TWEEN
	void Update()
	{
		if (!running)
		{
			if (stopped)
				return;
			delayLeft -= Time.deltaTime;
			if (delayLeft > 0f)
				return;
			if (!tweenStarted)
				Begin();
			running = true;
		}

		if (reverse ? percentage > 0f : percentage < 1f)
		{
			Apply();
			SendUpdate();
			runningTime += Time.deltaTime;
			percentage = reverse ? 1f - runningTime / time : runningTime / time;
		}
		else
			Complete();
	}

	/// <summary>
	/// Reads the start values when the delay is over; a newer move, scale or rotate replaces a
	/// running one of the same kind on this object.
	/// </summary>
	private void Begin()
	{
		tweenStarted = true;
		Transform t = transform;
		if (type == "value")
		{
			isFloat = !(args["from"] is Vector3);
			from = isFloat ? new Vector3(Convert.ToSingle(args["from"]), 0, 0) : (Vector3)args["from"];
			to = isFloat ? new Vector3(Convert.ToSingle(args["to"]), 0, 0) : (Vector3)args["to"];
			return;
		}

		string key = type == "move" ? "position" : type == "scale" ? "scale" : "rotation";
		if (type == "move") from = isLocal ? t.localPosition : t.position;
		else if (type == "scale") from = t.localScale;
		else from = isLocal ? t.localEulerAngles : t.eulerAngles;

		to = args.Contains(key) ? (Vector3)args[key] : from;
		if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
		if (type == "rotate")
			to = new Vector3(ShortestAngle(from.x, to.x), ShortestAngle(from.y, to.y), ShortestAngle(from.z, to.z));

		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.type == type && other.tweenStarted && !other.stopped)
				other.Dispose();
	}

	private void Apply()
	{
		float f = Ease(easeType, percentage);
		current = percentage == 1f ? to : new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
		Transform t = transform;
		if (type == "move")
		{
			if (isLocal) t.localPosition = current; else t.position = current;
		}
		else if (type == "scale")
			t.localScale = current;
		else if (type == "rotate")
		{
			if (isLocal) t.localEulerAngles = current; else t.eulerAngles = current;
		}
	}

	private void SendUpdate()
	{
		if (type != "value" || !args.Contains("onupdate"))
			return;
		GameObject target = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
		if (isFloat) target.SendMessage((string)args["onupdate"], current.x);
		else target.SendMessage((string)args["onupdate"], current);
	}

	/// <summary>
	/// Snaps to the nearer end, then ends the tween or turns it round (pingPong); oncomplete is
	/// sent at every end.
	/// </summary>
	private void Complete()
	{
		running = false;
		percentage = percentage > 0.5f ? 1f : 0f;
		Apply();
		SendUpdate();
		if (loopType == LoopType.none)
			Dispose();
		else
		{
			reverse = !reverse;
			runningTime = 0f;
			delayLeft = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		}
		if (args.Contains("oncomplete"))
		{
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"]);
		}
	}

	private void Dispose()
	{
		if (stopped)
			return;
		stopped = true;
		running = false;
		Destroy(this);
	}
	#endregion

	#region CURVES
	/// <summary>
	/// Target angle moved by whole turns so the rotation takes the short way from start.
	/// </summary>
	private static float ShortestAngle(float start, float end)
	{
		if (end - start < -180f) return start + (360f - start + end);
		if (end - start > 180f) return start - (360f - end + start);
		return end;
	}

	/// <summary>
	/// Penner's ease curves as the share of the way done at time share t (0..1).
	/// </summary>
	private static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
			case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) * 0.5f : Bounce(2f * t - 1f) * 0.5f + 0.5f;
			default: return 1f - (float)Math.Pow(2, -10 * t);
		}
	}

	private static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
	#endregion
}
