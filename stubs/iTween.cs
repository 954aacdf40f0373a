// A small working replacement for iTween, written from its callers in src/: each tween is a component that eases a value over "time" seconds of the engine's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public Hashtable args;

	public Action<float> apply;

	public float time = 1;

	public float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (var i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	static void Tween(GameObject target, Hashtable args, Action<float> apply)
	{
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.apply = apply;
		if (args.ContainsKey("time"))
		{
			tween.time = Convert.ToSingle(args["time"]);
		}
	}

	static void Move(Transform transform, Hashtable args, Vector3 to)
	{
		var from = transform.position;
		Tween(transform.gameObject, args, k => transform.position = from + (to - from) * k);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Move(target.transform, args, (Vector3)args["position"]);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		var by = new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), Convert.ToSingle(args["z"]));
		Move(target.transform, args, target.transform.position + by);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		var transform = target.transform;
		var to = transform.localScale;
		transform.localScale = scale;
		Tween(target, Hash("time", time), k => transform.localScale = scale + (to - scale) * k);
	}

	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		var transform = target.transform;
		transform.position += (position - transform.position) * Math.Min(1, Time.deltaTime / time);
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		var source = (AudioSource)args["audiosource"];
		var from = source.volume;
		var to = Convert.ToSingle(args["volume"]);
		Tween(target, args, k => source.volume = from + (to - from) * k);
	}

	// The camera fade is a black GUITexture of the current level; its alpha is the fade's amount.
	public static void CameraFadeAdd()
	{
		new GameObject("fade").AddComponent<GUITexture>().color = new Color(0, 0, 0, 0);
	}

	public static void CameraFadeDepth(int depth)
	{
		GameObject.Find("fade").transform.position = new Vector3(0, 0, depth);
	}

	public static void CameraFadeTo(float amount, float time)
	{
		CameraFadeTo(Hash("amount", amount, "time", time));
	}

	public static void CameraFadeTo(Hashtable args)
	{
		var fade = GameObject.Find("fade");
		if (fade == null)
		{
			return;
		}
		var texture = (GUITexture)fade.GetComponent(typeof(GUITexture));
		var from = texture.color.a;
		var to = Convert.ToSingle(args["amount"]);
		Tween(fade, args, k => texture.color = new Color(0, 0, 0, from + (to - from) * k));
	}

	public virtual void Update()
	{
		elapsed += Time.deltaTime;
		var k = Math.Min(1, elapsed / time);
		apply(Ease(k));
		if (k < 1)
		{
			return;
		}
		Destroy(this);
		// The message goes only to oncompletetarget, which must be in args. iTween falls back to
		// the tweened object when that key is absent.
		if (args.ContainsKey("oncomplete"))
		{
			((GameObject)args["oncompletetarget"]).SendMessage((string)args["oncomplete"]);
		}
	}

	public virtual float Ease(float k)
	{
		// A missing or unknown easetype is linear in this stub, while iTween's default is
		// easeOutExpo.
		switch ((string)args["easetype"])
		{
			case "easeInBack":
				return k * k * (2.70158f * k - 1.70158f);
			case "easeOutBounce":
				if (k < 1 / 2.75f)
				{
					return 7.5625f * k * k;
				}
				if (k < 2 / 2.75f)
				{
					return 7.5625f * (k -= 1.5f / 2.75f) * k + 0.75f;
				}
				if (k < 2.5f / 2.75f)
				{
					return 7.5625f * (k -= 2.25f / 2.75f) * k + 0.9375f;
				}
				return 7.5625f * (k -= 2.625f / 2.75f) * k + 0.984375f;
		}
		return k;
	}
}
